using System.Collections;

/// <summary>
/// Driver half of the node factory: decompiles one method entry (FlowGraphBuilder, then the passes
/// of StartupRunner) and writes its body. The reading half is in NodeFactory.cs.
/// </summary>
internal partial class NodeFactory
{
	/// <summary>
	/// View mode of the method views: 0 decompiled, 1 raw statements (Ctrl+F6), 2 IL listing
	/// (Alt+F5). Commands set it around one emit and put it back to 0.
	/// </summary>
	internal static int Mode;

	/// <summary>
	/// The same choice made by the export: 1 raw, 2 IL listing.
	/// </summary>
	internal static int OutputMode;

	/// <summary>
	/// Raw class view (Ctrl+F5): 1 while it is written.
	/// </summary>
	internal static int ClassViewMode;

	/// <summary>
	/// Background decompiling (PendingWorkPump): decompiles an entry that has not been decompiled
	/// or failed yet.
	/// </summary>
	internal static void Process(EntryTable.EntryRecord entry)
	{
		if (entry.Tail == null && !entry.HasLoadFailure())
		{
			Decompile(entry);
		}
	}

	/// <summary>
	/// Decompiles the entry: parses its IL, builds and rewrites the statements, and leaves them in
	/// CacheRegistry.Pending. The raw statements are kept in entry.Tail (StartupRunner writes it
	/// once). A failure is recorded on the entry as its load status instead of being thrown.
	/// Returns false when the entry has no usable result.
	/// </summary>
	internal static bool Decompile(EntryTable.EntryRecord entry)
	{
		CacheRegistry.Reset();
		if (entry.Payload == null || entry.HasLoadFailure())
		{
			return false;
		}
		FlowGraphBuilder builder = new FlowGraphBuilder(entry);
		// The builder records its own failures on the entry.
		if (builder.Failed)
		{
			return false;
		}
		try
		{
			Constants.Prepare(entry);
			StartupRunner.Run(builder);
		}
		catch
		{
			CacheRegistry.Reset();
			// A failure after the raw statements were kept still leaves them to show.
			if (entry.Tail == null)
			{
				entry.SetSource(LoadStatus.DecodeFailed);
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Decompiles the entry and returns its statements (the top-level list), or null when it cannot
	/// be decompiled.
	/// </summary>
	internal static ArrayList DecompileStatements(EntryTable.EntryRecord entry)
	{
		if (!Decompile(entry))
		{
			return null;
		}
		return CacheRegistry.Pending;
	}

	/// <summary>
	/// Writes the body of a method entry. The IL listing is written for IL mode and for entries that
	/// cannot be decompiled; raw mode reads the kept raw statements back from entry.Tail.
	/// listing asks for the IL listing when no mode is set (a method's Alt+F6 view).
	/// </summary>
	internal static void WriteEntryBody(EntryTable.EntryRecord entry, CodeWriter writer, bool listing)
	{
		int mode = Mode != 0 ? Mode : (OutputMode != 0 ? OutputMode : ClassViewMode);
		if (listing && mode == 0)
		{
			mode = 2;
		}
		if (mode == 2)
		{
			WriteListing(entry, writer);
			return;
		}
		if (mode == 0 && Decompile(entry))
		{
			Constants.EmitPendingRenames(writer);
			StatementSerializer.EmitAll(writer);
			return;
		}
		// The raw statements come from the first decompile of the entry; they also stand in for
		// a decompile that failed after keeping them.
		if (mode == 1 && entry.Tail == null)
		{
			Decompile(entry);
		}
		if (entry.Tail != null)
		{
			ReadTail(entry, writer);
		}
		else
		{
			WriteListing(entry, writer);
		}
	}

	/// <summary>
	/// Reads the local names and the statements kept in entry.Tail and writes them.
	/// </summary>
	private static void ReadTail(EntryTable.EntryRecord entry, CodeWriter writer)
	{
		// The arguments are written by the names of this entry's parameters (UShortLiteral).
		AppGlobals.CurrentMethod = entry;
		ByteReader reader = new ByteReader(entry.Tail);
		Constants.LoadNameTable(writer, reader, entry);
		StatementSerializer.ReadAll(writer, reader);
	}

	/// <summary>
	/// Writes the labelled IL listing of the entry; an entry whose IL cannot be parsed writes
	/// nothing.
	/// </summary>
	private static void WriteListing(EntryTable.EntryRecord entry, CodeWriter writer)
	{
		if (entry.Payload == null)
		{
			return;
		}
		FlowGraphBuilder builder = new FlowGraphBuilder(entry);
		if (!builder.Failed)
		{
			builder.Write(writer);
		}
	}
}
