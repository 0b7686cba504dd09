/*
 * Turns one method's IL bytes into a list of instruction nodes and prints them as a labelled
 * listing with try, catch and finally blocks. The constructor parses the bytes, links branch and
 * switch targets, builds an exception-block layout when the method has clause rows, suppresses
 * jumps to the next instruction and numbers the labels. If any step throws, Failed is set and the
 * status is recorded on the entry. Write then prints the handler rows, followed by either one flat
 * range or the group tree.
 */
using System.Collections;

internal partial class FlowGraphBuilder
{
	private EntryTable.EntryRecord entry;

	/// <summary>
	/// Nodes holds one node per instruction in code order, plus the end node. NodeByOffset maps an
	/// IL offset to its node, and IndexByNode maps a node back to its list index. AddNode keeps all
	/// three in step.
	/// </summary>
	internal ArrayList Nodes;

	internal Hashtable NodeByOffset;

	internal Hashtable IndexByNode;

	/// <summary>
	/// Null when the entry has no clause rows (Rank 0); Write then prints the nodes as one flat
	/// range.
	/// </summary>
	internal LayoutGroup RootGroup;

	/// <summary>
	/// Compared with each handler's end to tell whether the handler ends inside the code or runs
	/// past it.
	/// </summary>
	private int codeLength;

	/// <summary>
	/// Set by Write and used by WriteRange and WriteGroup, so those two run correctly only during a
	/// Write call.
	/// </summary>
	private CodeWriter writer;

	private FlowGraphBuilder.StateKey builtState;

	private FlowGraphBuilder.StateKey groupState;

	// Set when the body could not be parsed; the failure is recorded on the entry.
	internal bool Failed;

	internal FlowGraphBuilder(EntryTable.EntryRecord method)
	{
		Nodes = new ArrayList();
		NodeByOffset = new Hashtable();
		IndexByNode = new Hashtable();
		builtState = new FlowGraphBuilder.StateKey();
		groupState = new FlowGraphBuilder.StateKey();
		entry = method;
		// Set before parsing, so it names this method even when a step below throws.
		AppGlobals.CurrentMethod = method;
		try
		{
			// Order matters. LinkBranches needs every node, including the end node, in
			// NodeByOffset. RemoveRedundantJumps needs the reference counts that LinkBranches
			// builds. NumberLabels runs last so it sees references after Unlink.
			ParseInstructions(method.Payload);
			LinkBranches();
			BuildLayout();
			RemoveRedundantJumps();
			NumberLabels();
		}
		catch (LoadException ex)
		{
			Failed = true;
			method.SetSource(ex.Status);
		}
		catch
		{
			Failed = true;
			method.SetSource(LoadStatus.Unexpected);
		}
	}

	internal void Write(CodeWriter codeWriter)
	{
		writer = codeWriter;
		WriteHandlers(codeWriter);
		// SessionState.isDirty is set while the body is written and cleared afterwards.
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

	private void WriteHandlers(CodeWriter codeWriter)
	{
		// Weight is the number of handler rows for this method, starting at row Extent of the
		// attributes table. Each row is written under a label named from its position i.
		if (entry.Weight > 0)
		{
			codeWriter.WriteLine(new LiteralText(headerText));
			codeWriter.Indent++;
			ArrayList entries = ResourceTable.AttributesTable.entries;
			int start = entry.Extent;
			for (int i = 0; i < entry.Weight; i++)
			{
				AttributeTable.AttributeEntry handler = entries[start + i] as AttributeTable.AttributeEntry;
				codeWriter.WriteLine(LabelInstruction.GetLabelName(i));
				IlWriter.WriteEntry(codeWriter, handler.Kind, handler.TypeRow, (int)handler.Modifiers);
			}
			codeWriter.Indent--;
			codeWriter.WriteBlankLine();
		}
	}

	private void WriteRange(int first, int last)
	{
		// Two passes: the first finds the longest label in the range, and the second pads each
		// jump to that width plus 2. For example, labels 3 and 5 long give column 7, so a node
		// with a 3-character label gets an indent of 4 before its jump.
		int column = 0;
		int length;
		for (int i = first; i <= last; i++)
		{
			BranchBase node = Nodes[i] as BranchBase;
			IEmitItem label = BranchBase.FormatLabel(node.owner);
			length = label.Length;
			column = ((length > column) ? length : column);
		}
		column += 2;
		for (int j = first; j <= last; j++)
		{
			BranchBase node = Nodes[j] as BranchBase;
			// slot is the label number from NumberLabels; 0 means nothing references the node, so
			// no label line is written.
			if (node.slot > 0)
			{
				writer.Indent--;
				writer.WriteLine(KnownNames.ToolName);
				writer.Write(LiteralInstruction.GetLabel(node.slot));
				writer.Write(SyntaxTokens.SyntaxToken16);
				writer.Indent++;
			}
			if (node.CanBreak)
			{
				IEmitItem label = BranchBase.FormatLabel(node.owner);
				writer.WriteLine(label);
				if (node.CanFallThrough)
				{
					length = label.Length;
					writer.Write(IndentInstruction.GetIndent(column - length));
					node.EmitJump(writer);
				}
			}
		}
	}

	private void LinkBranches()
	{
		for (int i = 0; i < Nodes.Count; i++)
		{
			LinkedNode jump = Nodes[i] as LinkedNode;
			if (jump != null)
			{
				// JumpOffset is already relative to the branch's own offset, because
				// ParseInstructions converts it. The target key is therefore the branch offset
				// plus JumpOffset.
				int key = jump.offset + jump.JumpOffset;
				BranchBase target = (BranchBase)NodeByOffset[key];
				jump.Target = target;
				if (target.sources == null)
				{
					target.sources = new ArrayList();
				}
				target.sources.Add(jump);
				// refCount counts every reference, so a switch with two cases on one target adds
				// 2.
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
				int caseKey = switchNode.offset + switchNode.Offsets[j];
				BranchBase caseTarget = (BranchBase)NodeByOffset[caseKey];
				switchNode.Cases.Add(caseTarget);
				if (caseTarget.sources == null)
				{
					caseTarget.sources = new ArrayList();
				}
				caseTarget.sources.Add(switchNode);
				caseTarget.refCount++;
			}
		}
	}

	private void BuildLayout()
	{
		if (entry.Rank > 0)
		{
			// The builder steps run in this fixed order. Build then fills a root group that spans
			// every node, including the end node.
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

	private void AddRanges(LayoutBuilder builder)
	{
		ArrayList ranges = ResourceTable.ClausesTable.entries;
		int start = entry.Limit;
		// Clause rows start at entry.Limit. The node after the try's last byte lies at TryStart +
		// TryLength; it is the end node when the try reaches the end of the code. Its index minus
		// 1 is therefore the last instruction of the try. For example, with instructions at 0, 2,
		// 7 and 12, a try at 0 with length 12 covers nodes 0 to 2.
		for (int i = 0; i < entry.Rank; i++)
		{
			RangeTable.RangeEntry range = ranges[start + i] as RangeTable.RangeEntry;
			int tryFirst = (int)IndexByNode[NodeByOffset[range.TryStart]];
			int tryLast = (int)IndexByNode[NodeByOffset[range.TryStart + range.TryLength]] - 1;
			builder.AddRange(tryFirst, tryLast, range.TryStart, range.TryStart + range.TryLength);
			// Filter clauses are skipped in this pass and added in the second pass after Attach.
			// AddRange is still called for every clause in both passes.
			if (range.IsFilter())
			{
				continue;
			}
			if (range.HandlerStart + range.HandlerLength <= codeLength)
			{
				builder.AddHandler(tryFirst, tryLast, (int)IndexByNode[NodeByOffset[range.HandlerStart]], (int)IndexByNode[NodeByOffset[range.HandlerStart + range.HandlerLength]] - 1, range.HandlerStart, range.HandlerStart + range.HandlerLength, range.CatchType);
			}
			else
			{
				// A handler that ends past the code is cut off at the last node and given a fixed
				// end offset.
				builder.AddHandler(tryFirst, tryLast, (int)IndexByNode[NodeByOffset[range.HandlerStart]], Nodes.Count - 1, range.HandlerStart, 16777215, range.CatchType);
			}
		}
		builder.Attach(this);
		for (int j = 0; j < entry.Rank; j++)
		{
			RangeTable.RangeEntry range = ranges[start + j] as RangeTable.RangeEntry;
			int tryFirst = (int)IndexByNode[NodeByOffset[range.TryStart]];
			int tryLast = (int)IndexByNode[NodeByOffset[range.TryStart + range.TryLength]] - 1;
			builder.AddRange(tryFirst, tryLast, range.TryStart, range.TryStart + range.TryLength);
			if (!range.IsFilter())
			{
				continue;
			}
			if (range.HandlerStart + range.HandlerLength <= codeLength)
			{
				builder.AddFilter(this, tryFirst, tryLast, (int)IndexByNode[NodeByOffset[range.HandlerStart]], (int)IndexByNode[NodeByOffset[range.HandlerStart + range.HandlerLength]] - 1, range.HandlerStart, range.HandlerStart + range.HandlerLength);
			}
			else
			{
				builder.AddFilter(this, tryFirst, tryLast, (int)IndexByNode[NodeByOffset[range.HandlerStart]], Nodes.Count - 1, range.HandlerStart, 16777215);
			}
		}
	}

	private void BuildOutline()
	{
		// First builds the groups with LayoutGroup.MergeMode on. When the measured tree and the
		// filled groups disagree, it rebuilds them with MergeMode off. MergeMode is static and
		// keeps the last value set.
		if (entry.Rank > 0)
		{
			TreeWriter tree = new TreeWriter();
			AddOutlineRanges(tree);
			LayoutGroup.MergeMode = true;
			BuildGroups(tree);
			builtState.Reset();
			tree.Measure(builtState);
			groupState.Reset();
			RootGroup.Fill(groupState);
			if (!builtState.IsSameAs(groupState))
			{
				LayoutGroup.MergeMode = false;
				BuildGroups(tree);
			}
			tree.Link(Nodes, IndexByNode);
		}
	}

	private void AddOutlineRanges(TreeWriter tree)
	{
		ArrayList ranges = ResourceTable.ClausesTable.entries;
		int start = entry.Limit;
		// Non-filter clauses go in first, each as a try plus an entry. Filters then add to or
		// extend those, with the same end-of-code clamp as AddRanges.
		for (int i = 0; i < entry.Rank; i++)
		{
			RangeTable.RangeEntry range = ranges[start + i] as RangeTable.RangeEntry;
			if (!range.IsFilter())
			{
				int tryFirst = (int)IndexByNode[NodeByOffset[range.TryStart]];
				int tryLast = (int)IndexByNode[NodeByOffset[range.TryStart + range.TryLength]] - 1;
				tree.Add(tryFirst, tryLast);
				if (range.HandlerStart + range.HandlerLength <= codeLength)
				{
					tree.AddEntry(tryFirst, tryLast, (int)IndexByNode[NodeByOffset[range.HandlerStart]], (int)IndexByNode[NodeByOffset[range.HandlerStart + range.HandlerLength]] - 1, range.CatchType);
				}
				else
				{
					tree.AddEntry(tryFirst, tryLast, (int)IndexByNode[NodeByOffset[range.HandlerStart]], Nodes.Count - 1, range.CatchType);
				}
			}
		}
		for (int j = 0; j < entry.Rank; j++)
		{
			RangeTable.RangeEntry range = ranges[start + j] as RangeTable.RangeEntry;
			if (range.IsFilter())
			{
				if (range.HandlerStart + range.HandlerLength <= codeLength)
				{
					tree.AddOrExtend((int)IndexByNode[NodeByOffset[range.TryStart]], (int)IndexByNode[NodeByOffset[range.TryStart + range.TryLength]] - 1, (int)IndexByNode[NodeByOffset[range.HandlerStart]], (int)IndexByNode[NodeByOffset[range.HandlerStart + range.HandlerLength]] - 1);
				}
				else
				{
					tree.AddOrExtend((int)IndexByNode[NodeByOffset[range.TryStart]], (int)IndexByNode[NodeByOffset[range.TryStart + range.TryLength]] - 1, (int)IndexByNode[NodeByOffset[range.HandlerStart]], Nodes.Count - 1);
				}
			}
		}
	}

	private void BuildGroups(TreeWriter tree)
	{
		// A new root is made on each call, so the second BuildGroups in BuildOutline discards the
		// first result. Try groups are inserted with true; handler and finally groups are inserted
		// with false.
		RootGroup = new LayoutGroup(0, Nodes.Count - 1);
		for (int i = 0; i < tree.Count; i++)
		{
			OutlineEntry outline = tree[i];
			RootGroup.Insert(new LayoutGroup(RangeOwner.Try, outline.Group, outline.FirstLine), true);
			ArrayList children = outline.Entries;
			if (children != null)
			{
				for (int j = 0; j < children.Count; j++)
				{
					OutlineChild child = children[j] as OutlineChild;
					RootGroup.Insert(new LayoutGroup(RangeOwner.Handler, child.Flags, child.Start, child.End), false);
				}
			}
			if (outline.HasTail)
			{
				RootGroup.Insert(new LayoutGroup(RangeOwner.Finally, outline.TailStart, outline.TailEnd), false);
			}
		}
	}

	private void RemoveRedundantJumps()
	{
		int lastIndex = Nodes.Count - 1;
		for (int i = 0; i < Nodes.Count; i++)
		{
			SkipBranchNode node = Nodes[i] as SkipBranchNode;
			// An unconditional jump that nothing targets and whose target is the next node does
			// nothing; br.s with operand 0 is an example. Such a jump is marked Suppressed and
			// unlinked from its target.
			if (node != null && node.refCount == 0 && i < lastIndex)
			{
				BranchBase target = (BranchBase)NodeByOffset[node.offset + ((LinkedNode)node).JumpOffset];
				if ((int)IndexByNode[target] == i + 1)
				{
					node.Suppressed = true;
					target.Unlink(node);
				}
			}
		}
	}

	private void NumberLabels()
	{
		// Labels are numbered from 1 in code order, only for referenced nodes, so WriteRange can
		// test slot > 0.
		short label = 0;
		for (int i = 0; i < Nodes.Count; i++)
		{
			BranchBase node = Nodes[i] as BranchBase;
			if (node.IsReferenced)
			{
				label += 1;
				node.slot = label;
			}
		}
	}

	/// <summary>
	/// Parses the IL into one node per instruction, keyed by offset, plus an end node at the code
	/// length that exception ranges ending with the body point to. Branch and switch targets are
	/// kept relative to the instruction's own offset.
	/// </summary>
	private void ParseInstructions(byte[] code)
	{
		codeLength = code.Length;
		int position = 0;
		while (position < code.Length)
		{
			int start = position;
			int key = code[position++];
			Owner owner;
			// 254 (0xFE) starts a two-byte opcode. The key becomes 0xFE00 joined with the second
			// byte, which matches OperandTypes. A lone 0xFE at the end of the code fails the
			// decode.
			if (key == 254)
			{
				if (position >= code.Length)
				{
					throw new LoadException((int)LoadStatus.DecodeFailed);
				}
				key = 65024 | code[position];
				owner = OpcodeTable.ToExtendedOpcode(code[position++]);
			}
			else
			{
				owner = OpcodeTable.ToLegacyOpcode((byte)key);
			}
			object found = OperandTypes[key];
			if (found == null)
			{
				// An opcode that the runtime's list does not contain also fails the decode.
				throw new LoadException((int)LoadStatus.DecodeFailed);
			}
			BranchBase node;
			switch ((System.Reflection.Emit.OperandType)found)
			{
				case System.Reflection.Emit.OperandType.InlineNone:
					node = new TerminalBranch(start, owner);
					break;
				case System.Reflection.Emit.OperandType.ShortInlineBrTarget:
					// The operand counts from the end of the instruction; adding position - start
					// makes it relative to the start instead. For example, br.s at offset 10 with
					// operand 5 gives position 12, jump 2 + 5 = 7, and target 17.
					position += 1;
					node = NewJump(key, start, owner, position - start + (sbyte)code[position - 1]);
					break;
				case System.Reflection.Emit.OperandType.InlineBrTarget:
					position += 4;
					node = NewJump(key, start, owner, position - start + System.BitConverter.ToInt32(code, position - 4));
					break;
				case System.Reflection.Emit.OperandType.ShortInlineI:
					position += 1;
					// ldc.i4.s has a signed operand; unaligned. and no. take an unsigned byte.
					if (key == 31)
					{
						node = new SignedByteLiteral(start, owner, (sbyte)code[position - 1]);
					}
					else
					{
						node = new ByteOperand(start, owner, code[position - 1]);
					}
					break;
				case System.Reflection.Emit.OperandType.ShortInlineVar:
					position += 1;
					node = NewVariable(key, start, owner, code[position - 1]);
					break;
				case System.Reflection.Emit.OperandType.InlineVar:
					position += 2;
					node = NewVariable(key, start, owner, System.BitConverter.ToUInt16(code, position - 2));
					break;
				case System.Reflection.Emit.OperandType.InlineI:
					position += 4;
					node = new NumericLiteral(start, owner, System.BitConverter.ToInt32(code, position - 4));
					break;
				case System.Reflection.Emit.OperandType.InlineI8:
					position += 8;
					node = new IntegerLiteralNode(start, owner, System.BitConverter.ToInt64(code, position - 8));
					break;
				case System.Reflection.Emit.OperandType.ShortInlineR:
					position += 4;
					node = new FloatOperandNode(start, owner, System.BitConverter.ToSingle(code, position - 4));
					break;
				case System.Reflection.Emit.OperandType.InlineR:
					position += 8;
					node = new DoubleOperand(start, owner, System.BitConverter.ToDouble(code, position - 8));
					break;
				case System.Reflection.Emit.OperandType.InlineSwitch:
					// Case offsets count from the end of the whole table (end), so each one is
					// rebased on the switch start. A switch at 0 with two cases has end 13, and a
					// case of 4 is stored as 17. A table that runs past the code makes
					// BitConverter throw, which is reported as Unexpected.
					int count = System.BitConverter.ToInt32(code, position);
					position += 4;
					SwitchOperand switchNode = new SwitchOperand(start, count);
					int end = position + count * 4;
					for (int i = 0; i < count; i++)
					{
						switchNode.Offsets[i] = end - start + System.BitConverter.ToInt32(code, position);
						position += 4;
					}
					node = switchNode;
					break;
				default:
					// Every other operand is a metadata token.
					position += 4;
					node = new OpcodeInstruction(start, owner, System.BitConverter.ToUInt32(code, position - 4));
					break;
			}
			if (position > code.Length)
			{
				throw new LoadException((int)LoadStatus.DecodeFailed);
			}
			AddNode(node);
		}
		// The end node writes no line, but its label is measured with the others: nop's is valid.
		AddNode(new NumericSegment(code.Length, (Owner)2));
	}

	private void AddNode(BranchBase node)
	{
		// Offsets only rise, so each key is set once; the index stored is the node's position in
		// Nodes.
		NodeByOffset[node.offset] = node;
		IndexByNode[node] = Nodes.Count;
		Nodes.Add(node);
	}

	/// <summary>
	/// br, br.s, leave and leave.s only jump, so they may be left out of the listing; the other
	/// branches test a condition.
	/// </summary>
	private static BranchBase NewJump(int key, int start, Owner owner, int jump)
	{
		if (key == 43 || key == 56 || key == 221 || key == 222)
		{
			return new SkipBranchNode(start, owner, jump);
		}
		return new LinkedNode(start, owner, jump);
	}

	/// <summary>
	/// The argument instructions (ldarg, ldarga, starg) name a parameter, the others a local.
	/// </summary>
	private static BranchBase NewVariable(int key, int start, Owner owner, ushort index)
	{
		// 14 to 16 are ldarg.s, ldarga.s and starg.s; 65033 to 65035 (0xFE09 to 0xFE0B) are ldarg,
		// ldarga and starg.
		if ((key >= 14 && key <= 16) || (key >= 65033 && key <= 65035))
		{
			return new JumpBranch(start, owner, index);
		}
		return new ShortOperandNode(start, owner, index);
	}

	private static Hashtable operandTypes;

	/// <summary>
	/// Operand type of every opcode, from the runtime's own opcode list (two-byte opcodes keyed as
	/// 0xFE00 plus their second byte).
	/// </summary>
	internal static Hashtable OperandTypes
	{
		get
		{
			// Built once, on first use, by reading every public static OpCodes field.
			if (operandTypes == null)
			{
				Hashtable types = new Hashtable();
				System.Reflection.FieldInfo[] fields = typeof(System.Reflection.Emit.OpCodes).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				for (int i = 0; i < fields.Length; i++)
				{
					System.Reflection.Emit.OpCode op = (System.Reflection.Emit.OpCode)fields[i].GetValue(null);
					// OpCode.Value is a short, so two-byte values are negative; masking with 255
					// keeps only the second byte. For example, ldarg (0xFE09) becomes 65024 | 9 =
					// 65033.
					int key = op.Size == 1 ? (op.Value & 255) : (65024 | (op.Value & 255));
					types[key] = op.OperandType;
				}
				operandTypes = types;
			}
			return operandTypes;
		}
	}

	/// <summary>
	/// Writes the groups of the exception layout: a try or handler group as its keyword, then its
	/// nodes between braces; plain groups just their nodes.
	/// </summary>
	private void WriteGroup(LayoutGroup parent)
	{
		if (parent.Segments == null)
		{
			// A leaf group writes its node range; End below Start means an empty group, and
			// nothing is written.
			if (parent.End >= parent.Start)
			{
				WriteRange(parent.Start, parent.End);
			}
			return;
		}
		for (int i = 0; i < parent.Segments.Count; i++)
		{
			LayoutGroup group = parent.Segments[i] as LayoutGroup;
			// Groups with no owner are written inline, with no keyword or braces.
			if (group.OwnerKind == RangeOwner.None)
			{
				WriteGroup(group);
				continue;
			}
			if (group.OwnerKind == RangeOwner.Try)
			{
				writer.WriteLine(Keywords.Try);
			}
			else if (group.OwnerKind == RangeOwner.Finally || (group.OwnerKind == RangeOwner.Handler && group.Flags == LayoutBuilder.FinallyHandler))
			{
				writer.WriteLine(Keywords.Finally);
			}
			else
			{
				writer.WriteLine(Keywords.Catch);
				// A catch names its type; a filter and its handler have none.
				if (group.Flags == LayoutBuilder.CatchHandler && group.Offset != 0)
				{
					writer.Write(SyntaxTokens.ParenOpen);
					SessionState.WriteToken(writer, group.Offset);
					writer.Write(SyntaxTokens.ParenClose);
				}
			}
			writer.WriteLine(SyntaxTokens.BlockOpen);
			writer.Indent++;
			WriteGroup(group);
			writer.Indent--;
			writer.WriteLine(SyntaxTokens.BlockClose);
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

		internal bool IsSameAs(StateKey other)
		{
			return Level == other.Level && Line == other.Line && Column == other.Column;
		}
	}
}
