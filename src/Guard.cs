internal class Guard
{
	/// <summary>
	/// Only the public and assembly bits are checked. Private and family bits are ignored here.
	/// </summary>
	internal static void WriteFieldModifiers(CodeWriter x, TableBuilder.MethodEntry y)
	{
		if (y.IsPublic())
			x.Add(Keywords.Public);
		if (y.IsAssembly())
			x.Add(Keywords.Internal);
	}

	internal static void WriteMemberModifiers(CodeWriter x, TableBuilder.MethodEntry y)
	{
		if (y.IsPublic())
			x.Add(Keywords.Public);
		if (y.IsPrivate())
			x.Add(Keywords.Private);
		if (y.IsFamily())
			x.Add(Keywords.Protected);
		if (y.IsAssembly())
			x.Add(Keywords.Internal);
	}

	internal static void WriteAccessFlags(CodeWriter x, TableBuilder.MethodEntry y)
	{
		if (y.IsAbstract())
			x.Add(Keywords._2);
		if (y.IsSealed())
			x.Add(Keywords._104);
	}

	/// <summary>
	/// Keywords come out in this fixed bit order, whatever order the flags were set in.
	/// </summary>
	internal static void WriteEntryModifiers(CodeWriter x, EntryTable.EntryRecord y)
	{
		if (y.IsPublic())
			x.Add(Keywords.Public);
		if (y.IsPrivate())
			x.Add(Keywords.Private);
		if (y.IsFamily())
			x.Add(Keywords.Protected);
		if (y.IsAssembly())
			x.Add(Keywords.Internal);
		if (y.IsStatic())
			x.Add(Keywords.Static);
		if (y.IsPInvoke())
			x.Add(Keywords._41);
		if (y.IsFinal())
			x.Add(Keywords._104);
		// IsAbstract suppresses the IsVirtual branch. With IsVirtual set, IsOverride chooses between two
		// keywords.
		if (y.IsAbstract())
			x.Add(Keywords._2);
		else if (y.IsVirtual())
		{
			if (y.IsOverride())
				x.Add(Keywords._85);
			else
				x.Add(Keywords._137);
		}

		if (y.HasFlag1024())
			x.Add(Keywords._131);
	}

	/// <summary>
	/// The finally block restores the indent and writes the closing token even if NodeFactory
	/// throws, so the opening and closing tokens stay paired.
	/// </summary>
	internal static void WriteGuardedBody(CodeWriter x, EntryTable.EntryRecord y)
	{
		x.BeginLine(SyntaxTokens.BlockOpen);
		int i = x.IndentLevel;
		x.IndentLevel++;

		try
		{
			// The body is skipped when flag 524288 is set or SkipMethodBodies is on. The checked
			// variant ignores SkipMethodBodies and passes true.
			if (false == y.IsInternalCall() && false == DisplayOptions.SkipMethodBodies)
				NodeFactory.WriteEntryBody(y, x, false);
		}
		finally
		{
			x.IndentLevel = i;
			x.BeginLine(SyntaxTokens.BlockClose);
		}
	}

	internal static void WriteGuardedBodyChecked(CodeWriter x, EntryTable.EntryRecord y)
	{
		x.BeginLine(SyntaxTokens.BlockOpen);
		int i = x.IndentLevel;
		x.IndentLevel++;

		try
		{
			if (false == y.IsInternalCall())
				NodeFactory.WriteEntryBody(y, x, true);
		}
		finally
		{
			x.IndentLevel = i;
			x.BeginLine(SyntaxTokens.BlockClose);
		}
	}
}
