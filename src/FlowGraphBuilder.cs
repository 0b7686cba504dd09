using System.Collections;

internal partial class FlowGraphBuilder
{
	private EntryTable.EntryRecord entry;

	internal ArrayList Nodes;

	internal Hashtable NodeByOffset;

	internal Hashtable IndexByNode;

	internal LayoutGroup RootGroup;

	private int codeLength;

	private CodeWriter writer;

	private FlowGraphBuilder.StateKey builtState;

	private FlowGraphBuilder.StateKey groupState;

	/// <summary>
	/// Builds a labelled listing of one method body; any failure is recorded on the entry as its
	/// load error instead of being thrown.
	/// </summary>
	internal FlowGraphBuilder(EntryTable.EntryRecord x)
	{
		Nodes = new ArrayList();
		NodeByOffset = new Hashtable();
		IndexByNode = new Hashtable();
		builtState = new FlowGraphBuilder.StateKey();
		groupState = new FlowGraphBuilder.StateKey();
		entry = x;
		AppGlobals.CurrentEntry = x;
		try
		{
			// Order matters: branches need every node parsed, layout needs offsets mapped, and
			// label numbering must follow jump removal so skipped jumps take no label.
			ParseInstructions(x.Payload);
			LinkBranches();
			BuildLayout();
			RemoveRedundantJumps();
			NumberLabels();
		}
		catch (LoadException ex)
		{
			x.SetSource(ex.Error);
		}
		catch
		{
			x.SetSource(LoadError.Unexpected);
		}
	}

	internal void Write(CodeWriter x)
	{
		writer = x;
		WriteHandlers(x);
		// The dirty flag is set only while the body is being written.
		SessionState.isDirty = true;
		if (RootGroup == null)
		{
			WriteRange(0, Nodes.Count - 1);
		}
		else
		{
			WriteGroup(RootGroup);
		}
		SessionState.isDirty = false;
	}

	private void WriteHandlers(CodeWriter x)
	{
		// Weight is the count of handler entries beginning at Extent in the tags table.
		if (entry.Weight > 0)
		{
			x.WriteLine(new LiteralText(headerText));
			x.Indent++;
			ArrayList entries = ResourceTable.TagsTable.entries;
			int start = entry.Extent;
			for (int i = 0; i < entry.Weight; i++)
			{
				AttributeTable.AttributeEntry x2 = entries[start + i] as AttributeTable.AttributeEntry;
				x.WriteLine(LabelInstruction.Create(i));
				IlWriter.WriteEntry(x, x2.Target, x2.Offset, (int)x2.Level);
			}
			x.Indent--;
			x.WriteBlankLine();
		}
	}

	/// <summary>
	/// First pass finds the widest label so jumps can be aligned; the +2 gap means labels of
	/// lengths 3 and 5 put every jump at column 7.
	/// </summary>
	private void WriteRange(int x, int y)
	{
		int num = 0;
		int num2;
		for (int i = x; i <= y; i++)
		{
			BranchBase node = Nodes[i] as BranchBase;
			IEmitItem label = BranchBase.FormatLabel(node.Label);
			num2 = label.Length;
			num = ((num2 > num) ? num2 : num);
		}
		num += 2;
		for (int j = x; j <= y; j++)
		{
			BranchBase node2 = Nodes[j] as BranchBase;
			// Numbered nodes get a heading written one indent level out.
			if (node2.slot > 0)
			{
				writer.Indent--;
				writer.WriteLine(KnownNames.ToolName);
				writer.Write(LiteralInstruction.FromNumber(node2.slot));
				writer.Write(SyntaxTokens.SyntaxToken16);
				writer.Indent++;
			}
			if (node2.CanBreak)
			{
				IEmitItem label2 = BranchBase.FormatLabel(node2.Label);
				writer.WriteLine(label2);
				if (node2.CanFallThrough)
				{
					num2 = label2.Length;
					writer.Write(IndentInstruction.Create(num - num2));
					node2.EmitJump(writer);
				}
			}
		}
	}

	/// <summary>
	/// Resolves each jump and switch target to its node and records the reverse link and reference
	/// count. A target offset with no node would make the cast fail and abort the build.
	/// </summary>
	private void LinkBranches()
	{
		for (int i = 0; i < Nodes.Count; i++)
		{
			LinkedNode x = Nodes[i] as LinkedNode;
			if (x != null)
			{
				int key = x.offset + x.JumpOffset;
				BranchBase target = (BranchBase)NodeByOffset[key];
				x.Target = target;
				if (target.sources == null)
				{
					target.sources = new ArrayList();
				}
				target.sources.Add(x);
				target.refCount++;
				continue;
			}
			SwitchOperand switchNode = Nodes[i] as SwitchOperand;
			if (switchNode == null)
			{
				continue;
			}
			for (int j = 0; j < switchNode.Offsets.Length; j++)
			{
				int key2 = switchNode.offset + switchNode.Offsets[j];
				BranchBase target2 = (BranchBase)NodeByOffset[key2];
				switchNode.Cases.Add(target2);
				if (target2.sources == null)
				{
					target2.sources = new ArrayList();
				}
				target2.sources.Add(switchNode);
				target2.refCount++;
			}
		}
	}

	private void BuildLayout()
	{
		if (entry.Rank > 0)
		{
			LayoutBuilder builder = new LayoutBuilder();
			AddRanges(builder);
			builder.Sort();
			builder.Merge();
			builder.Nest();
			builder.Link();
			builder.Close();
			RootGroup = new LayoutGroup(0, Nodes.Count - 1);
			builder.Build(RootGroup, Nodes.Count - 1);
		}
	}

	private void AddRanges(LayoutBuilder x)
	{
		ArrayList ranges = ResourceTable.ScopesTable.entries;
		int start = entry.Limit;
		for (int i = 0; i < entry.Rank; i++)
		{
			RangeTable.RangeEntry range = ranges[start + i] as RangeTable.RangeEntry;
			// Ranges are inclusive node indexes, so the end is the node at the end offset minus
			// one.
			int num = (int)IndexByNode[NodeByOffset[range.TryStart]];
			int num2 = (int)IndexByNode[NodeByOffset[range.TryStart + range.TryLength]] - 1;
			x.AddRange(num, num2, range.TryStart, range.TryStart + range.TryLength);
			if (range.IsFilter())
			{
				continue;
			}
			// A handler that ends past the code length is clamped to the last node, and its end
			// offset is set to 16777215.
			if (range.HandlerStart + range.HandlerLength <= codeLength)
			{
				x.AddHandler(num, num2, (int)IndexByNode[NodeByOffset[range.HandlerStart]], (int)IndexByNode[NodeByOffset[range.HandlerStart + range.HandlerLength]] - 1, range.HandlerStart, range.HandlerStart + range.HandlerLength, range.CatchType);
			}
			else
			{
				x.AddHandler(num, num2, (int)IndexByNode[NodeByOffset[range.HandlerStart]], Nodes.Count - 1, range.HandlerStart, 16777215, range.CatchType);
			}
		}
		// Ordinary handlers are added before Attach and filters after, so the two loops must stay
		// in order.
		x.Attach(this);
		for (int j = 0; j < entry.Rank; j++)
		{
			RangeTable.RangeEntry range2 = ranges[start + j] as RangeTable.RangeEntry;
			int num3 = (int)IndexByNode[NodeByOffset[range2.TryStart]];
			int num4 = (int)IndexByNode[NodeByOffset[range2.TryStart + range2.TryLength]] - 1;
			x.AddRange(num3, num4, range2.TryStart, range2.TryStart + range2.TryLength);
			if (!range2.IsFilter())
			{
				continue;
			}
			if (range2.HandlerStart + range2.HandlerLength <= codeLength)
			{
				x.AddFilter(this, num3, num4, (int)IndexByNode[NodeByOffset[range2.HandlerStart]], (int)IndexByNode[NodeByOffset[range2.HandlerStart + range2.HandlerLength]] - 1, range2.HandlerStart, range2.HandlerStart + range2.HandlerLength);
			}
			else
			{
				x.AddFilter(this, num3, num4, (int)IndexByNode[NodeByOffset[range2.HandlerStart]], Nodes.Count - 1, range2.HandlerStart, 16777215);
			}
		}
	}

	private void BuildOutline()
	{
		if (entry.Rank > 0)
		{
			TreeWriter tree = new TreeWriter();
			AddOutlineRanges(tree);
			// Merge mode is tried first; if the resulting group shape differs from the tree's,
			// groups are rebuilt without merging.
			LayoutGroup.MergeMode = true;
			BuildGroups(tree);
			builtState.Reset();
			tree.Fill(builtState);
			groupState.Reset();
			RootGroup.Fill(groupState);
			if (!builtState.IsSameAs(groupState))
			{
				LayoutGroup.MergeMode = false;
				BuildGroups(tree);
			}
			tree.Apply(Nodes, IndexByNode);
		}
	}

	private void AddOutlineRanges(TreeWriter x)
	{
		ArrayList ranges = ResourceTable.ScopesTable.entries;
		int start = entry.Limit;
		for (int i = 0; i < entry.Rank; i++)
		{
			RangeTable.RangeEntry range = ranges[start + i] as RangeTable.RangeEntry;
			if (!range.IsFilter())
			{
				int num = (int)IndexByNode[NodeByOffset[range.TryStart]];
				int num2 = (int)IndexByNode[NodeByOffset[range.TryStart + range.TryLength]] - 1;
				x.AddTry(num, num2);
				if (range.HandlerStart + range.HandlerLength <= codeLength)
				{
					x.AddHandler(num, num2, (int)IndexByNode[NodeByOffset[range.HandlerStart]], (int)IndexByNode[NodeByOffset[range.HandlerStart + range.HandlerLength]] - 1, range.CatchType);
				}
				else
				{
					x.AddHandler(num, num2, (int)IndexByNode[NodeByOffset[range.HandlerStart]], Nodes.Count - 1, range.CatchType);
				}
			}
		}
		for (int j = 0; j < entry.Rank; j++)
		{
			RangeTable.RangeEntry range2 = ranges[start + j] as RangeTable.RangeEntry;
			if (range2.IsFilter())
			{
				if (range2.HandlerStart + range2.HandlerLength <= codeLength)
				{
					x.AddFilter((int)IndexByNode[NodeByOffset[range2.TryStart]], (int)IndexByNode[NodeByOffset[range2.TryStart + range2.TryLength]] - 1, (int)IndexByNode[NodeByOffset[range2.HandlerStart]], (int)IndexByNode[NodeByOffset[range2.HandlerStart + range2.HandlerLength]] - 1);
				}
				else
				{
					x.AddFilter((int)IndexByNode[NodeByOffset[range2.TryStart]], (int)IndexByNode[NodeByOffset[range2.TryStart + range2.TryLength]] - 1, (int)IndexByNode[NodeByOffset[range2.HandlerStart]], Nodes.Count - 1);
				}
			}
		}
	}

	private void BuildGroups(TreeWriter x)
	{
		// Levels used: 1 for try, 2 for handler, 3 for finally.
		RootGroup = new LayoutGroup(0, Nodes.Count - 1);
		for (int i = 0; i < x.Count(); i++)
		{
			OutlineEntry outline = x.GetEntry(i);
			RootGroup.Add(new LayoutGroup(1, outline.Start, outline.End), true);
			ArrayList children = outline.Children;
			if (children != null)
			{
				for (int j = 0; j < children.Count; j++)
				{
					OutlineChild child = children[j] as OutlineChild;
					RootGroup.Add(new LayoutGroup(2, child.Kind, child.Start, child.End), false);
				}
			}
			if (outline.HasFinally)
			{
				RootGroup.Add(new LayoutGroup(3, outline.FinallyStart, outline.FinallyEnd), false);
			}
		}
	}

	private void RemoveRedundantJumps()
	{
		int num = Nodes.Count - 1;
		for (int i = 0; i < Nodes.Count; i++)
		{
			FlaggedNode node = Nodes[i] as FlaggedNode;
			// An unreferenced jump that targets the next node adds nothing and is marked
			// redundant; the last node is skipped.
			if (node != null && node.refCount == 0 && i < num)
			{
				BranchBase target = (BranchBase)NodeByOffset[node.offset + ((LinkedNode)node).JumpOffset];
				if ((int)IndexByNode[target] == i + 1)
				{
					node.IsRedundant = true;
					target.Unlink(node);
				}
			}
		}
	}

	private void NumberLabels()
	{
		// Labels are numbered from 1 in node order; 0 means no label.
		short num = 0;
		for (int i = 0; i < Nodes.Count; i++)
		{
			BranchBase node = Nodes[i] as BranchBase;
			if (node.IsReferenced())
			{
				num += 1;
				node.slot = num;
			}
		}
	}

	private static string headerText = Strings.HandlersHeader();

	internal class StateKey
	{
		internal int Level;

		internal int Line;

		internal int Column;

		internal void Reset()
		{
			Level = 0;
			Line = 0;
			Column = 0;
		}

		internal bool IsSameAs(StateKey x)
		{
			return Level == x.Level && Line == x.Line && Column == x.Column;
		}
	}
}
