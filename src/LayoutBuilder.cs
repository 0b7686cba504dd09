using System.Collections;

/// <summary>
/// Turns the exception clauses of a method body (node index ranges, FlowGraphBuilder.AddRanges)
/// into a tree of LayoutGroups: try blocks and their handlers nested as the clauses nest, with
/// plain groups filling the gaps, so that the children of every group cover it without holes.
/// Steps, in the order FlowGraphBuilder calls them: AddRange/AddHandler/AddFilter, Sort, Merge,
/// Nest, Link, Close, Build.
/// </summary>
internal class LayoutBuilder
{
	// Handler kinds kept in LayoutGroup.Flags.
	internal const ushort CatchHandler = 0;
	internal const ushort FilterHandler = 1;
	internal const ushort FinallyHandler = 2;
	internal const ushort FilterBlock = 16;

	private ArrayList blocks = new ArrayList();
	private ArrayList topGroups = new ArrayList();
	private LayoutBuilder.Block current;
	private FlowGraphBuilder owner;
	private static LayoutGroupSorter sorter = new LayoutGroupSorter();

	internal LayoutBuilder()
	{
	}

	/// <summary>
	/// Starts a clause: its protected range as node indexes (inclusive) and as IL offsets. Every
	/// clause adds its range once per loop; Merge joins the entries with the same range.
	/// </summary>
	internal void AddRange(int start, int end, int startOffset, int endOffset)
	{
		current = new LayoutBuilder.Block(start, end, startOffset, endOffset);
		blocks.Add(current);
	}

	/// <summary>
	/// A catch (catchType is its type token) or, with a zero token, a finally or fault handler of
	/// the range added last.
	/// </summary>
	internal void AddHandler(int tryStart, int tryEnd, int start, int end, int startOffset, int endOffset, uint catchType)
	{
		ushort kind = catchType == 0 ? FinallyHandler : CatchHandler;
		current.Handlers.Add(new LayoutGroup(RangeOwner.Handler, catchType, start, end));
		(current.Handlers[current.Handlers.Count - 1] as LayoutGroup).Flags = kind;
	}

	/// <summary>
	/// A filtered handler of the range added last. The filter code runs from the node after the
	/// protected range up to the handler.
	/// </summary>
	internal void AddFilter(FlowGraphBuilder builder, int tryStart, int tryEnd, int start, int end, int startOffset, int endOffset)
	{
		owner = builder;
		if (start > tryEnd + 1)
		{
			LayoutGroup filter = new LayoutGroup(RangeOwner.Handler, 0u, tryEnd + 1, start - 1);
			filter.Flags = FilterBlock;
			current.Handlers.Add(filter);
		}
		LayoutGroup handler = new LayoutGroup(RangeOwner.Handler, 0u, start, end);
		handler.Flags = FilterHandler;
		current.Handlers.Add(handler);
	}

	internal void Attach(FlowGraphBuilder builder)
	{
		owner = builder;
	}

	/// <summary>
	/// Outer ranges first: by start, then the longer range first.
	/// </summary>
	internal void Sort()
	{
		for (int i = 1; i < blocks.Count; i++)
		{
			LayoutBuilder.Block block = blocks[i] as LayoutBuilder.Block;
			int j = i - 1;
			while (j >= 0 && (blocks[j] as LayoutBuilder.Block).After(block))
			{
				blocks[j + 1] = blocks[j];
				j--;
			}
			blocks[j + 1] = block;
		}
	}

	/// <summary>
	/// Joins the entries of one protected range (a try with several handlers, and the second entry
	/// every clause adds) and drops the ones left without handlers.
	/// </summary>
	internal void Merge()
	{
		ArrayList merged = new ArrayList();
		for (int i = 0; i < blocks.Count; i++)
		{
			LayoutBuilder.Block block = blocks[i] as LayoutBuilder.Block;
			LayoutBuilder.Block last = merged.Count > 0 ? merged[merged.Count - 1] as LayoutBuilder.Block : null;
			if (last != null && last.Start == block.Start && last.End == block.End)
			{
				last.Handlers.AddRange(block.Handlers);
			}
			else
			{
				merged.Add(block);
			}
		}
		blocks.Clear();
		for (int i = 0; i < merged.Count; i++)
		{
			LayoutBuilder.Block block = merged[i] as LayoutBuilder.Block;
			if (block.Handlers.Count > 0)
			{
				sorter.SortItems(block.Handlers);
				blocks.Add(block);
			}
		}
	}

	/// <summary>
	/// Makes the groups (the try, then its handlers) and nests each in the innermost group that
	/// holds it.
	/// </summary>
	internal void Nest()
	{
		ArrayList groups = new ArrayList();
		for (int i = 0; i < blocks.Count; i++)
		{
			LayoutBuilder.Block block = blocks[i] as LayoutBuilder.Block;
			groups.Add(new LayoutGroup(RangeOwner.Try, (uint)block.StartOffset, block.Start, block.End));
			groups.AddRange(block.Handlers);
		}
		// Outer groups first: by start, then the longer group first.
		for (int i = 1; i < groups.Count; i++)
		{
			LayoutGroup group = groups[i] as LayoutGroup;
			int j = i - 1;
			while (j >= 0 && ((groups[j] as LayoutGroup).Start > group.Start || ((groups[j] as LayoutGroup).Start == group.Start && (groups[j] as LayoutGroup).End < group.End)))
			{
				groups[j + 1] = groups[j];
				j--;
			}
			groups[j + 1] = group;
		}
		Stack open = new Stack();
		for (int i = 0; i < groups.Count; i++)
		{
			LayoutGroup group = groups[i] as LayoutGroup;
			while (open.Count > 0 && (open.Peek() as LayoutGroup).End < group.Start)
			{
				open.Pop();
			}
			if (open.Count > 0)
			{
				(open.Peek() as LayoutGroup).Add(group);
			}
			else
			{
				topGroups.Add(group);
			}
			open.Push(group);
		}
	}

	/// <summary>
	/// Puts the children of every group in order.
	/// </summary>
	internal void Link()
	{
		for (int i = 0; i < topGroups.Count; i++)
		{
			SortTree(topGroups[i] as LayoutGroup);
		}
		sorter.SortItems(topGroups);
	}

	/// <summary>
	/// Fills the gaps inside every group with plain groups.
	/// </summary>
	internal void Close()
	{
		for (int i = 0; i < topGroups.Count; i++)
		{
			FillGaps(topGroups[i] as LayoutGroup);
		}
	}

	/// <summary>
	/// Hangs the groups under the root, which spans nodes 0 to last.
	/// </summary>
	internal void Build(LayoutGroup root, int last)
	{
		root.Start = 0;
		root.End = last;
		for (int i = 0; i < topGroups.Count; i++)
		{
			root.Add(topGroups[i] as LayoutGroup);
		}
		FillGaps(root);
	}

	private static void SortTree(LayoutGroup group)
	{
		if (group.Segments != null)
		{
			sorter.SortItems(group.Segments);
			for (int i = 0; i < group.Segments.Count; i++)
			{
				SortTree(group.Segments[i] as LayoutGroup);
			}
		}
	}

	private static void FillGaps(LayoutGroup group)
	{
		if (group.Segments == null)
		{
			return;
		}
		ArrayList filled = new ArrayList();
		int next = group.Start;
		for (int i = 0; i < group.Segments.Count; i++)
		{
			LayoutGroup child = group.Segments[i] as LayoutGroup;
			if (child.Start > next)
			{
				filled.Add(new LayoutGroup(next, child.Start - 1));
			}
			filled.Add(child);
			FillGaps(child);
			if (child.End + 1 > next)
			{
				next = child.End + 1;
			}
		}
		if (next <= group.End)
		{
			filled.Add(new LayoutGroup(next, group.End));
		}
		group.Segments = filled;
	}

	/// <summary>
	/// One protected range and its handler groups.
	/// </summary>
	private class Block
	{
		internal int Start;
		internal int End;
		internal int StartOffset;
		internal int EndOffset;
		internal ArrayList Handlers = new ArrayList();

		internal Block(int start, int end, int startOffset, int endOffset)
		{
			Start = start;
			End = end;
			StartOffset = startOffset;
			EndOffset = endOffset;
		}

		internal bool After(LayoutBuilder.Block other)
		{
			return Start > other.Start || (Start == other.Start && End < other.End);
		}
	}
}
