/*
 * Gathers small pieces of the larger program: menu wrappers over Crownwood.Magic, branch nodes
 * that attach code nodes to resolved targets, a trimmer for trailing box nodes, an outline
 * builder, a reader for a header of named streams, two commands, a folder for System.Decimal
 * constructor calls and a type-signature writer. TreeWriter collects outline entries through Add,
 * AddEntry and AddOrExtend; Link then sets Suppressed on each SkipBranchNode whose target index is
 * the next line, and that makes its SetBranch attach nothing. DecimalFolder and Flags keep their
 * working data in static fields, so CanFold must run right before EmitPending for the same call,
 * and WritePrefix leaves array brackets in Flags.Emitter for the caller. ProfileTable.Read must
 * run before its Start and Length properties mean anything.
 */
using System.Collections;

internal class MenuControlHost : Crownwood.Magic.Menus.MenuControl {

	public MenuControlHost() { }
}

/// <summary>
/// Each constructor passes its arguments unchanged to the Crownwood.Magic MenuCommand base and adds
/// no behavior.
/// </summary>
internal class MenuEntry : Crownwood.Magic.Menus.MenuCommand {

	internal MenuEntry(string text) : base(text) { }

	internal MenuEntry(string text, System.EventHandler clickHandler) : base(text, clickHandler) { }

	internal MenuEntry(string text, System.Windows.Forms.ImageList imageList, int imageIndex, System.Windows.Forms.Shortcut shortcut, System.EventHandler clickHandler) : base(text, imageList, imageIndex, shortcut, clickHandler) { }

	internal MenuEntry(string text, System.Windows.Forms.ImageList imageList, int imageIndex, System.EventHandler clickHandler) : base(text, imageList, imageIndex, clickHandler) { }
}

internal class LinkedNode : BranchBase {

	internal int JumpOffset;

	/// <summary>
	/// The branch this node jumps to; EmitJump writes a label from Target.slot, and SetBranch looks
	/// Target up in CacheRegistry.Resolved.
	/// </summary>
	internal BranchBase Target;

	internal LinkedNode(int position, Owner parent, int index) {
		offset = position;
		owner = parent;
		this.JumpOffset = index;
	}

	/// <summary>
	/// Writes KnownNames.ToolName and then the label of the target's slot, in that order.
	/// </summary>
	internal override void EmitJump(CodeWriter writer) {
		writer.Write(KnownNames.ToolName);
		writer.Write(LiteralInstruction.GetLabel(Target.slot));
	}

	/// <summary>
	/// Detaches the node against the resolved target and then makes it a child of that target. If
	/// the lookup gives no CodeNode, target is null and the calls on it throw; the catch takes
	/// every exception and detaches the node against the shared placeholder instead.
	/// </summary>
	internal override void SetBranch(CodeNode node) {
		try {
			CodeNode target = CacheRegistry.Resolved[Target] as CodeNode;
			node.OnDetach(target);
			target.AddChild(node);
		} catch {
			node.OnDetach(fallback);
		}
	}

	/// <summary>
	/// One PlaceholderNode shared by every LinkedNode; SkipBranchNode declares its own, because a
	/// private static field belongs to its class alone.
	/// </summary>
	private static PlaceholderNode fallback = new PlaceholderNode();
}

internal class SkipBranchNode : LinkedNode {

	/// <summary>
	/// Set only by TreeWriter.MarkSkip when the target sits on the line right after the checked
	/// one.
	/// </summary>
	internal bool Suppressed;

	internal SkipBranchNode(int position, Owner parent, int index) : base(position, parent, index) { }

	internal override bool CanBreak {
		get {
			return !this.Suppressed;
		}
	}

	/// <summary>
	/// A suppressed node is left as it is: it is neither attached to a target nor detached against
	/// the placeholder.
	/// </summary>
	internal override void SetBranch(CodeNode node) {
		try {
			if (!this.Suppressed) {
				CodeNode target = CacheRegistry.Resolved[Target] as CodeNode;
				node.OnDetach(target);
				target.AddChild(node);
			}
		} catch {
			node.OnDetach(fallback);
		}
	}

	private static PlaceholderNode fallback = new PlaceholderNode();
}

internal class BlockCleaner {

	/// <summary>
	/// Trims CacheRegistry.Pending in place; a null list is left alone.
	/// </summary>
	internal static void Cleanup() {
		TrimTrailing(CacheRegistry.Pending);
	}

	/// <summary>
	/// Looks only at the end of the list. A trailing BoxNode with a null Operand is removed if its
	/// handleId is 0 and is otherwise only marked isEmpty; after a removal the new last node gets
	/// the same test, so at most two nodes are removed this way. If nothing was removed and more
	/// than two nodes remain, the last one is dropped when it and the one before it are both
	/// BoxNodes. For example, with three BoxNodes whose last has an Operand, the third is removed;
	/// with only two, nothing changes.
	/// </summary>
	private static void TrimTrailing(ArrayList nodes) {
		if (nodes != null) {
			int count = nodes.Count;
			if (count > 0) {
				BoxNode last = nodes[count - 1] as BoxNode;
				if (last != null) {
					bool removed = false;
					if (last.Operand == null) {
						if (last.handleId == 0) {
							nodes.Remove(last);
							removed = true;
						} else {
							last.isEmpty = true;
						}
						if (removed && nodes.Count > 0) {
							last = nodes[nodes.Count - 1] as BoxNode;
							if (last != null && last.Operand == null) {
								if (last.handleId == 0) {
									nodes.Remove(last);
								} else {
									last.isEmpty = true;
								}
							}
						}
					}
					// Also reached when the last node kept a null Operand but had a nonzero
					// handleId, so a node just marked isEmpty can still be removed here.
					if (!removed) {
						count = nodes.Count;
						if (count > 2) {
							BoxNode tail = nodes[count - 1] as BoxNode;
							BoxNode beforeTail = nodes[count - 2] as BoxNode;
							if (tail != null && beforeTail != null) {
								nodes.Remove(tail);
							}
						}
					}
				}
			}
		}
	}
}

/// <summary>
/// One outline block: lines FirstLine to LastLine of one Group, the child ranges inside it, and an
/// optional tail range that follows it.
/// </summary>
internal class OutlineEntry {

	internal int Group;

	internal int FirstLine;

	/// <summary>
	/// Starts equal to FirstLine and only grows, through ExtendTo.
	/// </summary>
	internal int LastLine;

	/// <summary>
	/// Stays null until AddEntry adds the first child; Link and Measure use null to mean an entry
	/// without children.
	/// </summary>
	internal ArrayList Entries;

	internal bool HasTail;

	internal int TailStart;

	internal int TailEnd;

	internal OutlineEntry(int group, int line) {
		Group = group;
		this.FirstLine = line;
		this.LastLine = line;
	}

	/// <summary>
	/// Never shrinks the range: with LastLine 10, ExtendTo(7) leaves 10 and ExtendTo(12) gives 12.
	/// </summary>
	internal void ExtendTo(int line) {
		if (line > this.LastLine) {
			this.LastLine = line;
		}
	}

	/// <summary>
	/// A second call replaces the earlier tail.
	/// </summary>
	internal void SetTail(int start, int end) {
		HasTail = true;
		this.TailStart = start;
		this.TailEnd = end;
	}
}

/// <summary>
/// A child range kept in OutlineEntry.Entries; of its fields, TreeWriter reads only End.
/// </summary>
internal class OutlineChild {

	internal int Start;

	internal int End;

	internal uint Flags;

	internal OutlineChild(int start, int end, uint flags) {
		this.Start = start;
		this.End = end;
		Flags = flags;
	}
}

internal class TreeWriter {

	/// <summary>
	/// Outline entries keyed by Group and FirstLine; nodes and indexMap stay null until Link sets
	/// them, so MarkSkip is only reached through Link.
	/// </summary>
	private ArrayList entries = new ArrayList();

	private ArrayList nodes;

	private Hashtable indexMap;

	internal OutlineEntry this[int index] {
		get {
			return entries[index] as OutlineEntry;
		}
	}

	internal int Count {
		get {
			return entries.Count;
		}
	}

	/// <summary>
	/// Adds an entry unless one with the same group and first line exists, so repeated calls add it
	/// once. The scan is linear.
	/// </summary>
	internal void Add(int group, int line) {
		for (int i = 0; i < entries.Count; i++) {
			OutlineEntry entry = entries[i] as OutlineEntry;
			if (entry.Group == group && entry.FirstLine == line) {
				return;
			}
		}
		entries.Add(new OutlineEntry(group, line));
	}

	/// <summary>
	/// A child is added only to an entry already made by Add or AddOrExtend for the same key; with
	/// no such entry the call does nothing. The entry's LastLine then grows to at least end.
	/// </summary>
	internal void AddEntry(int group, int line, int start, int end, uint flags) {
		for (int i = 0; i < entries.Count; i++) {
			OutlineEntry entry = entries[i] as OutlineEntry;
			if (entry.Group == group && entry.FirstLine == line) {
				OutlineChild child = new OutlineChild(start, end, flags);
				if (entry.Entries == null) {
					entry.Entries = new ArrayList();
				}
				entry.Entries.Add(child);
				entry.ExtendTo(end);
				return;
			}
		}
	}

	internal void AddOrExtend(int group, int line, int tailStart, int tailEnd) {
		OutlineEntry entry;
		for (int i = 0; i < entries.Count; i++) {
			entry = entries[i] as OutlineEntry;
			if (entry.Entries != null && entry.Group == group && entry.LastLine == line - 1) {
				entry.SetTail(tailStart, tailEnd);
				return;
			}
		}
		entry = new OutlineEntry(group, line);
		entry.SetTail(tailStart, tailEnd);
		entries.Add(entry);
	}

	/// <summary>
	/// Reorders entries in place, so an index read from the indexer before this call may point to
	/// another entry afterwards.
	/// </summary>
	internal void Normalize() {
		OutlineSorter.SortItems(entries);
	}

	private void MarkSkip(int index, int line) {
		SkipBranchNode branch = nodes[index] as SkipBranchNode;
		if (branch != null) {
			int targetIndex = (int)indexMap[branch.Target];
			if (targetIndex == line + 1) {
				branch.Suppressed = true;
				(nodes[targetIndex] as BranchBase).Unlink(branch);
			}
		}
	}

	/// <summary>
	/// Keeps the node list and its index map for MarkSkip, then checks each entry. With children:
	/// the node at FirstLine and the node at each child's End are checked against LastLine, and the
	/// node after LastLine against TailEnd when there is a tail. With FirstLine 3, children ending
	/// at 6 and 9 and a tail ending at 14, nodes 3, 6 and 9 are checked for target 10, and node 10
	/// for target 15.
	/// </summary>
	internal void Link(ArrayList list, Hashtable map) {
		indexMap = map;
		nodes = list;
		for (int i = 0; i < entries.Count; i++) {
			OutlineEntry entry = entries[i] as OutlineEntry;
			if (entry.Entries == null) {
				// An entry without children is checked against TailEnd, which stays 0 when the
				// entry came from Add alone.
				this.MarkSkip(entry.FirstLine, entry.TailEnd);
			} else {
				this.MarkSkip(entry.FirstLine, entry.LastLine);
				ArrayList children = entry.Entries;
				for (int j = 0; j < children.Count; j++) {
					this.MarkSkip((children[j] as OutlineChild).End, entry.LastLine);
				}
				if (entry.HasTail) {
					this.MarkSkip(entry.LastLine + 1, entry.TailEnd);
				}
			}
		}
	}

	/// <summary>
	/// Adds to the counters in key: Level once per entry, Line once per child and Column once per
	/// entry with a tail. Two entries, one of them with three children and a tail, add 2, 3 and 1.
	/// </summary>
	internal void Measure(FlowGraphBuilder.StateKey key) {
		for (int i = 0; i < entries.Count; i++) {
			OutlineEntry entry = entries[i] as OutlineEntry;
			key.Level++;
			if (entry.Entries != null) {
				key.Line += entry.Entries.Count;
			}
			if (entry.HasTail) {
				key.Column++;
			}
		}
	}
}

internal class ByteLineWriter {

	/// <summary>
	/// Writes each nonzero byte as the char with the same code, drops zeros wherever they occur,
	/// then ends the line; bytes 'v', '4', 0, 0 give "v4".
	/// </summary>
	internal void WriteNonZeroLine(System.IO.StreamWriter writer, byte[] data) {
		for (int i = 0; i < data.Length; i++) {
			if (data[i] != 0) {
				writer.Write((char)data[i]);
			}
		}
		writer.WriteLine();
	}
}

internal class ProfileTable : ByteLineWriter {

	internal int Signature;

	internal short MajorVersion;

	internal short MinorVersion;

	internal int Reserved;

	internal int VersionLength;

	internal byte[] VersionString;

	internal ushort Flags;

	internal short StreamCount;

	/// <summary>
	/// Offsets are relative to BaseOffset; GetStart adds it back.
	/// </summary>
	internal int[] streamOffsets;

	internal int[] streamSizes;

	/// <summary>
	/// Each name is kept with its terminating zero byte; streamNameLengths holds its length without
	/// that zero.
	/// </summary>
	internal byte[][] streamNames;

	internal int[] streamNameLengths;

	internal int BaseOffset;

	internal ProfileTable(int baseOffset) {
		BaseOffset = baseOffset;
		// Room for five stream names up front; Read allocates larger arrays only when StreamCount
		// is greater.
		streamNames = new byte[5][];
		streamNameLengths = new int[5];
	}

	/// <summary>
	/// The layout is an int32 kept in Signature, two int16 versions, a reserved int32, the version
	/// string length, the string, flags, the stream count, and then one header per stream.
	/// VersionLength counts the string's padding, so VersionString may end in zero bytes.
	/// </summary>
	internal void Read(ByteReader reader) {
		reader.SetPosition(BaseOffset);
		Signature = reader.ReadInt32();
		MajorVersion = reader.ReadInt16();
		MinorVersion = reader.ReadInt16();
		Reserved = reader.ReadInt32();
		VersionLength = reader.ReadInt32();
		VersionString = reader.ReadBytes(VersionLength);
		Flags = reader.ReadUInt16();
		StreamCount = reader.ReadInt16();
		// Offsets and sizes are reallocated on each Read, while the name arrays keep their
		// capacity when it is large enough.
		streamOffsets = new int[StreamCount];
		streamSizes = new int[StreamCount];
		if (StreamCount > streamNames.Length) {
			streamNames = new byte[StreamCount][];
			streamNameLengths = new int[StreamCount];
		}
		for (int i = 0; i < StreamCount; i++) {
			streamOffsets[i] = reader.ReadInt32();
			streamSizes[i] = reader.ReadInt32();
			// Each name starts in a 10-byte buffer that doubles before a write would leave no room
			// for the terminator; a 9-character name fits, and the tenth character grows the
			// buffer to 20.
			streamNames[i] = new byte[10];
			int length = 0;
			byte value;
			while (true) {
				value = reader.ReadByte();
				if (value == 0) {
					break;
				}
				if (length + 1 >= streamNames[i].Length) {
					System.Array.Resize(ref streamNames[i], streamNames[i].Length * 2);
				}
				streamNames[i][length] = value;
				length++;
			}
			// value is the zero that ended the loop, so this stores the terminator right after the
			// name.
			streamNames[i][length] = value;
			streamNameLengths[i] = length;
			// Skips zero padding up to a multiple of four in the reader's position; a nonzero byte
			// is stepped back over, since it already starts the next stream header.
			while (reader.Position % 4 != 0) {
				value = reader.ReadByte();
				if (value != 0) {
					reader.Skip(-1);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Compares only the second byte of each name, so a name "#US" matches marker 'U'. The first
	/// match in stream order wins, and -1 means none.
	/// </summary>
	private int FindStream(int marker) {
		for (int i = 0; i < StreamCount; i++) {
			if (streamNames[i][1] == marker) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Turns the stream's relative offset into a reader position: BaseOffset 0x200 and offset 0x6C
	/// give 0x26C. A missing stream gives 0, which callers read as absent.
	/// </summary>
	private int GetStart(char marker) {
		int index = this.FindStream(marker);
		if (index != -1) {
			return BaseOffset + streamOffsets[index];
		}
		return 0;
	}

	private int GetLength(char marker) {
		int index = this.FindStream(marker);
		if (index != -1) {
			return streamSizes[index];
		}
		return 0;
	}

	internal int SStart {
		get {
			return this.GetStart('S');
		}
	}

	internal int SLength {
		get {
			return this.GetLength('S');
		}
	}

	internal int UStart {
		get {
			return this.GetStart('U');
		}
	}

	internal int ULength {
		get {
			return this.GetLength('U');
		}
	}

	internal int BStart {
		get {
			return this.GetStart('B');
		}
	}

	internal int BLength {
		get {
			return this.GetLength('B');
		}
	}

	internal int GStart {
		get {
			return this.GetStart('G');
		}
	}

	internal int GLength {
		get {
			return this.GetLength('G');
		}
	}

	/// <summary>
	/// Uses the '~' stream when it is found, otherwise the '-' stream; both missing gives 0.
	/// </summary>
	internal int TildeStart {
		get {
			int start = this.GetStart('~');
			if (start > 0) {
				return start;
			}
			return this.GetStart('-');
		}
	}

	internal int TildeLength {
		get {
			int length = this.GetLength('~');
			if (length > 0) {
				return length;
			}
			return this.GetLength('-');
		}
	}
}

internal class ToggleFlagCommand : AlwaysEnabledCommand {

	/// <summary>
	/// Brings the checked mark in line with the shared DisplayOptions.TypeDetail flag.
	/// </summary>
	internal override void Reset() {
		this.SetChecked(DisplayOptions.TypeDetail);
	}

	/// <summary>
	/// Flips the shared flag and then shows its new value.
	/// </summary>
	internal override void Execute(object parameter) {
		DisplayOptions.TypeDetail = !DisplayOptions.TypeDetail;
		this.SetChecked(DisplayOptions.TypeDetail);
	}
}

internal class ArraySorter {

	/// <summary>
	/// The list being sorted is held in a static field, so two sorts must not run at the same time.
	/// </summary>
	private static ArrayList items;

	/// <summary>
	/// Hoare-partition quicksort on StartIndex, ascending and not stable. It recurses on the left part
	/// and loops on the right part.
	/// </summary>
	private static void SortRange(int low, int high) {
		int left;
		do {
			left = low;
			int right = high;
			// + binds tighter than >>, so this is the midpoint (low + high) / 2: low 0 and high 7
			// pick index 3.
			int pivot = (items[low + high >> 1] as ScopeInfo).StartIndex;
			do {
				while ((items[left] as ScopeInfo).StartIndex < pivot) {
					left++;
				}
				while ((items[right] as ScopeInfo).StartIndex > pivot) {
					right--;
				}
				if (left <= right) {
					object swap = items[left];
					items[left] = items[right];
					items[right] = swap;
					left++;
					right--;
				}
			} while (left <= right);
			if (low < right) {
				SortRange(low, right);
			}
			// The right part, from left to high, is handled by the next pass of the outer loop.
			low = left;
		} while (left < high);
	}

	/// <summary>
	/// Lists with fewer than two items are left unchanged and the static field is not touched.
	/// </summary>
	internal static void Sort(ArrayList list) {
		if (list.Count > 1) {
			items = list;
			SortRange(0, list.Count - 1);
		}
	}
}

internal class IntConstant : DataType {

	internal int Value;

	/// <summary>
	/// Leaves Value at 0 for DeserializeBody to fill.
	/// </summary>
	internal IntConstant() {

	}

	internal IntConstant(int value) {
		this.Value = value;
	}

	internal override NodeKind Type {
		get {
			return NodeKind.IntConstant;
		}
	}

	internal override void Emit(CodeWriter writer) {
		writer.Write(new IndexedTextSegment(this.Value));
	}

	/// <summary>
	/// Writes Value as the int that DeserializeBody reads back with ReadInt32.
	/// </summary>
	internal override void SerializeBody(Writer writer) {
		writer.Write(this.Value);
	}

	internal override void DeserializeBody(ByteReader reader) {
		this.Value = reader.ReadInt32();
	}
}

internal class ReindexCommand : ProtectedCommand {

	/// <summary>
	/// Nothing happens while CommandHub.IsEmpty() holds. Otherwise the queue is cleared, every
	/// MethodDefsTable record from index 1 on is queued, so the record at index 0 is left out, and
	/// processing runs with progress shown.
	/// </summary>
	internal override void Execute(object parameter) {
		if (CommandHub.IsEmpty()) {
			return;
		}
		DecompileQueue.ClearQueue();
		ArrayList records = ResourceTable.MethodDefsTable.entries;
		for (int i = 1; i < records.Count; i++) {
			DecompileQueue.Enqueue(records[i] as EntryTable.EntryRecord);
		}
		DecompileQueue.ProcessWithProgress();
	}
}

internal class IndentInstruction {

	private static Hashtable cache = new Hashtable();

	/// <summary>
	/// Returns one cached ResourceName per width, so the same width gives the same instance. A
	/// negative width makes the string constructor throw before anything is cached.
	/// </summary>
	internal static ResourceName GetIndent(int width) {
		object key = width;
		if (cache.ContainsKey(key)) {
			return (ResourceName)cache[key];
		}
		ResourceName indent = new ResourceName(new string(' ', width));
		cache.Add(key, indent);
		return indent;
	}
}

internal class LongOperand : DataType {

	internal BlockKind Kind;

	internal int Width;

	internal long Offset;

	internal bool IsSigned;

	/// <summary>
	/// Set only by NormalizeFinal; it is passed to EmitOperand and kept through serialization.
	/// </summary>
	private bool isFinal;

	internal LongOperand() {

	}

	internal LongOperand(BlockKind kind, int width, long offset, bool isSigned) {
		this.Kind = kind;
		Width = width;
		Offset = offset;
		IsSigned = isSigned;
	}

	internal override NodeKind Type {
		get {
			return NodeKind.LongOperand;
		}
	}

	internal override void Emit(CodeWriter writer) {
		OperandTable.EmitOperand(writer, this.Kind, Width, Offset, IsSigned, this.isFinal);
	}

	/// <summary>
	/// Field order and sizes here must match DeserializeBody: one byte for Kind, int Width, long
	/// Offset and two bools.
	/// </summary>
	internal override void SerializeBody(Writer writer) {
		writer.Write((byte)this.Kind);
		writer.Write(Width);
		writer.Write(Offset);
		writer.Write(IsSigned);
		writer.Write(this.isFinal);
	}

	internal override void DeserializeBody(ByteReader reader) {
		this.Kind = (BlockKind)reader.ReadByte();
		Width = reader.ReadInt32();
		Offset = reader.ReadInt64();
		IsSigned = reader.ReadBool();
		this.isFinal = reader.ReadBool();
	}

	/// <summary>
	/// Marks this instance as final before normalizing, so the flag is already set on it whatever
	/// Normalize returns.
	/// </summary>
	internal override DataType NormalizeFinal() {
		this.isFinal = true;
		return this.Normalize();
	}
}

internal partial class DecimalFolder {

	/// <summary>
	/// 0 after a failed CanFold, 5 for the five-argument constructor, 1 for a one-value
	/// constructor; EmitPending reads it.
	/// </summary>
	private static int state;

	private static int intValue;

	private static long longValue;

	private static float floatValue;

	private static double doubleValue;

	/// <summary>
	/// The value that EmitSingleValue writes; the int, long and double fields above only hold the
	/// literal on its way here.
	/// </summary>
	private static decimal decimalValue = new decimal(0);

	/// <summary>
	/// Tells whether a constructor call is one of System.Decimal's that can be written as a decimal
	/// literal, and keeps what EmitPending needs: state 5 for the (lo, mid, hi, sign, scale)
	/// constructor, state 1 for a constructor from one int, long or double literal. The decimal type
	/// is the one the module registered with code 43 in the session's known types.
	/// </summary>
	internal static bool CanFold(uint constructor, DataType[] operands) {
		// Reset first, so a failed check leaves EmitPending writing nothing.
		state = 0;
		if (!IsDecimalConstructor(constructor)) {
			return false;
		}
		// Five operands are accepted without checking their types; EmitDecimal checks them and
		// writes nothing if any has the wrong type.
		if (operands.Length == 5) {
			state = 5;
			return true;
		}
		if (operands.Length != 1) {
			return false;
		}
		IntLiteral intLiteral = operands[0] as IntLiteral;
		if (intLiteral != null) {
			intValue = intLiteral.Value;
			decimalValue = new decimal(intValue);
			state = 1;
			return true;
		}
		LongLiteralNode longLiteral = operands[0] as LongLiteralNode;
		if (longLiteral != null) {
			longValue = longLiteral.Value;
			decimalValue = new decimal(longValue);
			state = 1;
			return true;
		}
		DoubleLiteral doubleLiteral = operands[0] as DoubleLiteral;
		if (doubleLiteral != null) {
			doubleValue = doubleLiteral.Value;
			// The decimal constructor from a double throws OverflowException for NaN, infinities
			// or values outside the decimal range; state is still 0 then.
			decimalValue = new decimal(doubleValue);
			state = 1;
			return true;
		}
		return false;
	}

	private static bool IsDecimalConstructor(uint constructor) {
		// Only a member reference can name a constructor of the core library's decimal type.
		ModifierTable.ModifierEntry reference = DecodeState.GetMethod(constructor) as ModifierTable.ModifierEntry;
		if (reference == null) {
			return false;
		}
		// && makes FoundKind be read only after TryGetEntry succeeds.
		return AppGlobals.Session.TryGetEntry(reference.DefinitionIndex) && (int)AppGlobals.Session.FoundKind == 43;
	}

	/// <summary>
	/// The value kept by CanFold for a one-argument constructor, with the decimal suffix.
	/// </summary>
	internal static void EmitSingleValue(CodeWriter writer) {
		writer.Write(new ResourceName(NumberFormatter.ToInvariant(decimalValue.ToString() + Symbols.KeyChar11())));
	}

	/// <summary>
	/// Needs CanFold to have run last for the same call, since any later CanFold replaces the
	/// shared state; with state 0 nothing is written.
	/// </summary>
	internal static void EmitPending(CodeWriter writer, DataType[] operands) {
		if (state == 5) {
			EmitDecimal(writer, operands);
		}
		if (state == 1) {
			EmitSingleValue(writer);
		}
	}

	private static void EmitDecimal(CodeWriter writer, DataType[] operands) {
		IntLiteral literal = operands[0] as IntLiteral;
		if (literal == null) {
			return;
		}
		int low = literal.Value;
		literal = operands[1] as IntLiteral;
		if (literal == null) {
			return;
		}
		int middle = literal.Value;
		literal = operands[2] as IntLiteral;
		if (literal == null) {
			return;
		}
		int high = literal.Value;
		BoolLiteral sign = operands[3] as BoolLiteral;
		if (sign == null) {
			return;
		}
		bool isNegative = sign.Value;
		literal = operands[4] as IntLiteral;
		if (literal == null) {
			return;
		}
		// Only the low 8 bits of the scale are kept. Operands 12345, 0, 0, false, 2 give 123.45;
		// the decimal constructor throws for a scale above 28.
		byte scale = (byte)literal.Value;
		decimal number = new decimal(low, middle, high, isNegative, scale);
		writer.Write(new ResourceName(NumberFormatter.ToInvariant(number.ToString() + Symbols.KeyChar11())));
	}
}

internal class Flags {

	/// <summary>
	/// The writer that EmitType and the helpers it calls write to; set by WritePrefix, EmitSequence
	/// and EmitBlob before any signature is walked.
	/// </summary>
	private static CodeWriter target;

	/// <summary>
	/// The array brackets of the last type written by WritePrefix; the caller writes them after
	/// what goes between the type and its brackets (the sizes of a new array).
	/// </summary>
	internal static TextBuilderList Emitter = new TextBuilderList();

	/// <summary>
	/// Reused for each signature; its Buffer is replaced on each call.
	/// </summary>
	private static ByteReader reader = new ByteReader();

	/// <summary>
	/// Groups of bracket tokens; each EmitArray or EmitMultiArray adds its brackets to the group it
	/// appended. Reset on each call.
	/// </summary>
	private static ItemCollection items = new ItemCollection();

	/// <summary>
	/// Writes the element type of a slot to writer and leaves the brackets of an array slot in
	/// Emitter. kind tells how index is read, as in IlWriter.
	/// </summary>
	internal static void WritePrefix(CodeWriter writer, Token kind, int index) {
		// Emptied first so brackets from a previously written type don't carry over. Tokens not
		// listed write nothing.
		Emitter.Clear();
		target = writer;
		switch (kind) {
		case Token.DefinedType:
			WriteTypeName(writer, index);
			return;
		case Token.DefinedTypeName:
			WriteTypeNameWithBrackets(writer, index);
			return;
		case Token.ReferencedType:
			WriteMemberName(writer, index);
			return;
		case Token.ReferencedTypeName:
			WriteMemberNameWithBrackets(writer, index);
			return;
		case Token.SpecType:
			EmitBlob(writer, index);
			return;
		case Token.RawSignature:
			EmitSequence(writer, index);
			return;
		case Token.NativeInt:
			WriteFirstPrimitive(writer);
			return;
		case Token.NativeUInt:
			WriteSecondPrimitive(writer);
			return;
		case Token.TypedReference:
			WriteThirdPrimitive(writer);
			return;
		case Token.Bool: writer.Write(Keywords.Bool); return;
		case Token.Char: writer.Write(Keywords.Char); return;
		case Token.SByte: writer.Write(Keywords.SByte); return;
		case Token.Byte: writer.Write(Keywords.Byte); return;
		case Token.Short: writer.Write(Keywords.Short); return;
		case Token.UShort: writer.Write(Keywords.UShort); return;
		case Token.Int: writer.Write(Keywords.Int); return;
		case Token.UInt: writer.Write(Keywords.UInt); return;
		case Token.Long: writer.Write(Keywords.Long); return;
		case Token.ULong: writer.Write(Keywords.ULong); return;
		case Token.Float: writer.Write(Keywords.Float); return;
		case Token.Double: writer.Write(Keywords.Double); return;
		case Token.String: writer.Write(Keywords.String); return;
		case Token.Object: writer.Write(Keywords.Object); return;
		}
	}

	internal static void WriteElementType(CodeWriter writer, Token kind, int index) {
		WritePrefix(writer, kind, index);
	}

	/// <summary>
	/// The WithBrackets variants write what their plain twins write, then append Brackets to
	/// Emitter.
	/// </summary>
	private static void WriteWithBrackets(CodeWriter writer, IEmitItem item) {
		writer.Write(item);
		Emitter.Add(ArrayBracketTokens.Brackets);
	}

	private static void WriteTypeName(CodeWriter writer, int index) {
		TableBuilder.MethodEntry entry = ResourceTable.TypeDefsTable.entries[index] as TableBuilder.MethodEntry;
		NameBuilder.EmitTypeName(writer, entry);
	}

	private static void WriteTypeNameWithBrackets(CodeWriter writer, int index) {
		TableBuilder.MethodEntry entry = ResourceTable.TypeDefsTable.entries[index] as TableBuilder.MethodEntry;
		NameBuilder.EmitTypeName(writer, entry);
		Emitter.Add(ArrayBracketTokens.Brackets);
	}

	private static void WriteMemberName(CodeWriter writer, int index) {
		// The type reference whose row equals Session.ExtraIndex is written as Keywords.Keyword25
		// instead of a formatted name.
		if (index == AppGlobals.Session.ExtraIndex) {
			writer.Write(Keywords.Keyword25);
			return;
		}
		TypeRefTable.TypeRefRow member = ResourceTable.TypeRefsTable.entries[index] as TypeRefTable.TypeRefRow;
		writer.Write(new ResourceName(NameBuilder.FormatMemberName(member)));
	}

	private static void WriteMemberNameWithBrackets(CodeWriter writer, int index) {
		if (index == AppGlobals.Session.ExtraIndex) {
			writer.Write(Keywords.Keyword25);
		} else {
			TypeRefTable.TypeRefRow member = ResourceTable.TypeRefsTable.entries[index] as TypeRefTable.TypeRefRow;
			writer.Write(new ResourceName(NameBuilder.FormatMemberName(member)));
		}
		Emitter.Add(ArrayBracketTokens.Brackets);
	}

	/// <summary>
	/// DisplayOptions.FullNames() picks the full or the short name; the other primitive writers
	/// below choose the same way.
	/// </summary>
	private static void WriteFirstPrimitive(CodeWriter writer) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.IntPtrFullName);
			return;
		}
		writer.Write(PrimitiveNames.IntPtrShortName);
	}

	private static void WriteFirstPrimitiveWithBrackets(CodeWriter writer) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.IntPtrFullName);
		} else {
			writer.Write(PrimitiveNames.IntPtrShortName);
		}
		Emitter.Add(ArrayBracketTokens.Brackets);
	}

	private static void WriteSecondPrimitive(CodeWriter writer) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.UIntPtrFullName);
			return;
		}
		writer.Write(PrimitiveNames.UIntPtrShortName);
	}

	private static void WriteSecondPrimitiveWithBrackets(CodeWriter writer) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.UIntPtrFullName);
		} else {
			writer.Write(PrimitiveNames.UIntPtrShortName);
		}
		Emitter.Add(ArrayBracketTokens.Brackets);
	}

	private static void WriteThirdPrimitive(CodeWriter writer) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.TypedReferenceFullName);
			return;
		}
		writer.Write(PrimitiveNames.TypedReferenceShortName);
	}

	private static void WriteThirdPrimitiveWithBrackets(CodeWriter writer) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.TypedReferenceFullName);
		} else {
			writer.Write(PrimitiveNames.TypedReferenceShortName);
		}
		Emitter.Add(ArrayBracketTokens.Brackets);
	}

	/// <summary>
	/// The first byte picks the shape: 20 leads to EmitMultiArray and 29 to EmitArray, while any
	/// other value writes nothing and leaves items empty, hence the count check. The element type
	/// goes straight to writer; the bracket groups go to Emitter, the last group first and then
	/// groups 0 to last - 1 in order.
	/// </summary>
	internal static void EmitSequence(CodeWriter writer, int index) {
		Emitter.Clear();
		target = writer;
		ByteRecordStore.ByteRecord record = ResourceTable.SignaturesTable.entries[index] as ByteRecordStore.ByteRecord;
		reader.Buffer = record.Bytes;
		items.Reset();
		byte kind = reader.ReadByte();
		if (kind == 20) {
			EmitMultiArray();
		} else if (kind == 29) {
			EmitArray();
		}
		if (items.GetCount() > 0) {
			int last = items.GetCount() - 1;
			Emitter.AddRange(items.GetItem(last));
			for (int i = 0; i < last; i++) {
				Emitter.AddRange(items.GetItem(i));
			}
		}
	}

	/// <summary>
	/// Same walk as EmitSequence over a BlobsTable entry, but it does not clear Emitter itself; it
	/// is reached only through WritePrefix, which has already cleared it.
	/// </summary>
	private static void EmitBlob(CodeWriter writer, int index) {
		target = writer;
		ByteBlobTable.ByteBlobEntry entry = ResourceTable.BlobsTable.entries[index] as ByteBlobTable.ByteBlobEntry;
		reader.Buffer = entry.Data;
		items.Reset();
		byte kind = reader.ReadByte();
		if (kind == 20) {
			EmitMultiArray();
		} else if (kind == 29) {
			EmitArray();
		}
		int last = items.GetCount() - 1;
		Emitter.AddRange(items.GetItem(last));
		for (int i = 0; i < last; i++) {
			Emitter.AddRange(items.GetItem(i));
		}
	}

	/// <summary>
	/// Appends its own group before EmitType writes the element type, so in a nested array the
	/// outer brackets sit in an earlier group than the inner ones.
	/// </summary>
	private static void EmitArray() {
		int position = items.Append();
		EmitType();
		items.AddOperand(position, SyntaxTokens.BracketOpen);
		items.AddOperand(position, SyntaxTokens.BracketClose);
	}

	/// <summary>
	/// Rank, the sizes and the lower bounds are all read so the reader moves past them, but only
	/// the rank is used: rank 3 gives "[,,]", and rank 0 gives "[]".
	/// </summary>
	private static void EmitMultiArray() {
		int position = items.Append();
		EmitType();
		int rank = ReadCompressed();
		int last = rank - 1;
		for (int sizeCount = ReadCompressed(), i = 0; i < sizeCount; i++) {
			ReadCompressed();
		}
		for (int boundCount = ReadCompressed(), j = 0; j < boundCount; j++) {
			ReadCompressed();
		}
		items.AddOperand(position, SyntaxTokens.BracketOpen);
		for (int k = 0; k < rank; k++) {
			if (k < last) {
				items.AddOperand(position, SyntaxTokens.ListSeparator);
			}
		}
		items.AddOperand(position, SyntaxTokens.BracketClose);
	}

	/// <summary>
	/// Appends an empty group, then reads one element-type byte. Primitive codes write a keyword,
	/// 17 and 18 read a coded type index, 20 and 29 start a nested array, and every other code
	/// writes nothing and reads no further bytes.
	/// </summary>
	private static void EmitType() {
		items.Append();
		byte kind = reader.ReadByte();
		switch (kind) {
		default:
			return;
		case 2:
			target.Write(Keywords.Bool);
			return;
		case 3:
			target.Write(Keywords.Char);
			return;
		case 4:
			target.Write(Keywords.SByte);
			return;
		case 5:
			target.Write(Keywords.Byte);
			return;
		case 6:
			target.Write(Keywords.Short);
			return;
		case 7:
			target.Write(Keywords.UShort);
			return;
		case 8:
			target.Write(Keywords.Int);
			return;
		case 9:
			target.Write(Keywords.UInt);
			return;
		case 10:
			target.Write(Keywords.Long);
			return;
		case 11:
			target.Write(Keywords.ULong);
			return;
		case 12:
			target.Write(Keywords.Float);
			return;
		case 13:
			target.Write(Keywords.Double);
			return;
		case 14:
			target.Write(Keywords.String);
			return;
		case 17:
			EmitTypeToken();
			return;
		case 18:
			EmitTypeToken();
			return;
		case 20:
			EmitMultiArray();
			return;
		case 22:
			EmitThirdPrimitive();
			return;
		case 24:
			EmitFirstPrimitive();
			return;
		case 25:
			EmitSecondPrimitive();
			return;
		case 28:
			target.Write(Keywords.Object);
			return;
		case 29:
			EmitArray();
			return;
		case 15:
		case 16:
		case 19:
		case 21:
		case 23:
		case 26:
		case 27:
			return;
		}
	}

	/// <summary>
	/// The value is a TypeDefOrRef coded index: the low two bits pick the table and the rest is the
	/// row. For example, 0x49 gives tag 1 and row 18. Tag 0 looks up TypeDefsTable and tag 1 looks
	/// up TypeRefsTable; any other tag writes nothing.
	/// </summary>
	private static void EmitTypeToken() {
		int token = ReadCompressed();
		int tag = token & 3;
		token >>= 2;
		if (tag == 0) {
			TableBuilder.MethodEntry entry = ResourceTable.TypeDefsTable.entries[token] as TableBuilder.MethodEntry;
			NameBuilder.EmitTypeName(target, entry);
			return;
		}
		if (tag == 1) {
			// Here the type reference at Session.ExtraIndex is written as Keywords.Keyword24, not
			// the Keyword25 that WriteMemberName uses.
			if (token == AppGlobals.Session.ExtraIndex) {
				target.Write(Keywords.Keyword24);
				return;
			}
			TypeRefTable.TypeRefRow member = ResourceTable.TypeRefsTable.entries[token] as TypeRefTable.TypeRefRow;
			target.Write(new ResourceName(NameBuilder.FormatMemberName(member)));
		}
	}

	private static void EmitFirstPrimitive() {
		if (DisplayOptions.FullNames()) {
			target.Write(PrimitiveNames.IntPtrFullName);
			return;
		}
		target.Write(PrimitiveNames.IntPtrShortName);
	}

	private static void EmitSecondPrimitive() {
		if (DisplayOptions.FullNames()) {
			target.Write(PrimitiveNames.UIntPtrFullName);
			return;
		}
		target.Write(PrimitiveNames.UIntPtrShortName);
	}

	private static void EmitThirdPrimitive() {
		if (DisplayOptions.FullNames()) {
			target.Write(PrimitiveNames.TypedReferenceFullName);
			return;
		}
		target.Write(PrimitiveNames.TypedReferenceShortName);
	}

	/// <summary>
	/// Reads a compressed unsigned integer. A clear top bit means one byte, 0 to 127; bits 10 mean
	/// two bytes with 14 value bits, so 0x81 0x2C gives 300; otherwise four bytes with 29 value
	/// bits, so 0xC0 0x00 0x40 0x00 gives 16384.
	/// </summary>
	private static int ReadCompressed() {
		int value;
		byte first = reader.ReadByte();
		if ((first & 128) == 0) {
			value = first;
		} else {
			byte second = reader.ReadByte();
			if ((first & 64) == 0) {
				first &= 63;
				value = (first << 8) + second;
			} else {
				byte third = reader.ReadByte();
				byte fourth = reader.ReadByte();
				first &= 31;
				value = (first << 24) + (second << 16) + (third << 8) + fourth;
			}
		}
		return value;
	}
}
