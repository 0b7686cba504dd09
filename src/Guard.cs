internal class Guard
{
	/// <summary>
	/// Only the public and assembly bits are checked. Private and family bits are ignored here.
	/// </summary>
	internal static void WriteFieldModifiers(CodeWriter writer, TableBuilder.MethodEntry type)
	{
		if (type.IsPublic())
			writer.Add(Keywords.Public);
		if (type.IsAssembly())
			writer.Add(Keywords.Internal);
	}

	internal static void WriteMemberModifiers(CodeWriter writer, TableBuilder.MethodEntry type)
	{
		if (type.IsPublic())
			writer.Add(Keywords.Public);
		if (type.IsPrivate())
			writer.Add(Keywords.Private);
		if (type.IsFamily())
			writer.Add(Keywords.Protected);
		if (type.IsAssembly())
			writer.Add(Keywords.Internal);
	}

	internal static void WriteAccessFlags(CodeWriter writer, TableBuilder.MethodEntry type)
	{
		if (type.IsAbstract())
			writer.Add(Keywords._2);
		if (type.IsSealed())
			writer.Add(Keywords._104);
	}

	/// <summary>
	/// Keywords come out in this fixed bit order, whatever order the flags were set in.
	/// </summary>
	internal static void WriteEntryModifiers(CodeWriter writer, EntryTable.EntryRecord method)
	{
		if (method.IsPublic())
			writer.Add(Keywords.Public);
		if (method.IsPrivate())
			writer.Add(Keywords.Private);
		if (method.IsFamily())
			writer.Add(Keywords.Protected);
		if (method.IsAssembly())
			writer.Add(Keywords.Internal);
		if (method.IsStatic())
			writer.Add(Keywords.Static);
		if (method.IsPInvoke())
			writer.Add(Keywords._41);
		if (method.IsFinal())
			writer.Add(Keywords._104);
		// IsAbstract suppresses the IsVirtual branch. With IsVirtual set, IsOverride chooses between two
		// keywords.
		if (method.IsAbstract())
			writer.Add(Keywords._2);
		else if (method.IsVirtual())
		{
			if (method.IsOverride())
				writer.Add(Keywords._85);
			else
				writer.Add(Keywords._137);
		}

		if (method.HasFlag1024())
			writer.Add(Keywords._131);
	}

	/// <summary>
	/// The finally block restores the indent and writes the closing token even if NodeFactory
	/// throws, so the opening and closing tokens stay paired.
	/// </summary>
	internal static void WriteGuardedBody(CodeWriter writer, EntryTable.EntryRecord method)
	{
		writer.BeginLine(SyntaxTokens.BlockOpen);
		int i = writer.IndentLevel;
		writer.IndentLevel++;

		try
		{
			// The body is skipped when flag 524288 is set or SkipMethodBodies is on. The checked
			// variant ignores SkipMethodBodies and passes true.
			if (false == method.IsInternalCall() && false == DisplayOptions.SkipMethodBodies)
				NodeFactory.WriteEntryBody(method, writer, false);
		}
		finally
		{
			writer.IndentLevel = i;
			writer.BeginLine(SyntaxTokens.BlockClose);
		}
	}

	internal static void WriteGuardedBodyChecked(CodeWriter writer, EntryTable.EntryRecord method)
	{
		writer.BeginLine(SyntaxTokens.BlockOpen);
		int i = writer.IndentLevel;
		writer.IndentLevel++;

		try
		{
			if (false == method.IsInternalCall())
				NodeFactory.WriteEntryBody(method, writer, true);
		}
		finally
		{
			writer.IndentLevel = i;
			writer.BeginLine(SyntaxTokens.BlockClose);
		}
	}
}
