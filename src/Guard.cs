internal class Guard
{
	/// <summary>
	/// Only the public and static bits are checked. Private and family bits are ignored here.
	/// </summary>
	internal static void WriteFieldModifiers(CodeWriter x, TableBuilder.MethodEntry y)
	{
		if (y.IsPublic())
			x._1(Keywords.Public);
		if (y.IsStatic())
			x._1(Keywords.Internal);
	}

	internal static void WriteMemberModifiers(CodeWriter x, TableBuilder.MethodEntry y)
	{
		if (y.IsPublic())
			x._1(Keywords.Public);
		if (y.IsPrivate())
			x._1(Keywords.Private);
		if (y.IsFamily())
			x._1(Keywords.Protected);
		if (y.IsStatic())
			x._1(Keywords.Internal);
	}

	internal static void WriteAccessFlags(CodeWriter x, TableBuilder.MethodEntry y)
	{
		if (y.IsInitOnly())
			x._1(Keywords._2);
		if (y.IsLiteral())
			x._1(Keywords._104);
	}

	/// <summary>
	/// Keywords come out in this fixed bit order, whatever order the flags were set in.
	/// </summary>
	internal static void WriteEntryModifiers(CodeWriter x, EntryTable.EntryRecord y)
	{
		if (y.IsPublic())
			x._1(Keywords.Public);
		if (y.IsPrivate())
			x._1(Keywords.Private);
		if (y.IsFamily())
			x._1(Keywords.Protected);
		if (y.IsAssembly())
			x._1(Keywords.Internal);
		if (y.IsStatic())
			x._1(Keywords.Static);
		if (y.IsPInvoke())
			x._1(Keywords._41);
		if (y.IsFinal())
			x._1(Keywords._104);
		// Flag256 suppresses the Flag64 branch. With Flag64 set, Flag128 chooses between two
		// keywords.
		if (y.IsAbstract())
			x._1(Keywords._2);
		else if (y.IsVirtual())
		{
			if (y.IsOverride())
				x._1(Keywords._85);
			else
				x._1(Keywords._137);
		}

		if (y.HasFlag1024())
			x._1(Keywords._131);
	}

	/// <summary>
	/// The finally block restores the indent and writes the closing token even if NodeFactory
	/// throws, so the opening and closing tokens stay paired.
	/// </summary>
	internal static void WriteGuardedBody(CodeWriter x, EntryTable.EntryRecord y)
	{
		x._2(SyntaxTokens.BlockOpen);
		int i = x.IndentLevel;
		x.IndentLevel++;

		try
		{
			// The body is skipped when flag 524288 is set or OptionFlag19 is on. The checked
			// variant ignores OptionFlag19 and passes true.
			if (false == y.IsInternalCall() && false == DisplayOptions.SkipMethodBodies)
				NodeFactory.WriteEntryBody(y, x, false);
		}
		finally
		{
			x.IndentLevel = i;
			x._2(SyntaxTokens.BlockClose);
		}
	}

	internal static void WriteGuardedBodyChecked(CodeWriter x, EntryTable.EntryRecord y)
	{
		x._2(SyntaxTokens.BlockOpen);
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
			x._2(SyntaxTokens.BlockClose);
		}
	}
}
