internal partial class IlWriter {
	/// <summary>
	/// The reader, slot buffer and name writer are static and reused by every parse, so one blob
	/// must be fully written before the next parse starts.
	/// </summary>
	private static ByteReader reader;
	private static ItemCollection items;
	private static CodeWriter nameWriter;
	private static void WriteSpaced(CodeWriter writer, IEmitItem item) {
		writer.Write(item);
		writer.Write(ArrayBracketTokens.BracketsSpaced);
	}
	/// <summary>
	/// Writes a descriptor entry's type through WriteSignature with depth 0, so the separator
	/// follows it.
	/// </summary>
	private static void WriteReference(CodeWriter writer, int index) {
		ReferenceTable.Entry entry = ResourceTable.DescriptorsTable.entries[index] as ReferenceTable.Entry;
		IlWriter.WriteSignature(writer, entry.ValueKind, entry.Value, 0);
	}
	private static void WriteTypeName(CodeWriter writer, int index, bool trailing) {
		TableBuilder.MethodEntry entry = ResourceTable.TypeDefsTable.entries[index] as TableBuilder.MethodEntry;
		NameBuilder.EmitTypeName(writer, entry);
		if (trailing) {
			writer.Write(KnownNames.NoneValue);
		}
	}
	/// <summary>
	/// Same as WriteTypeName, with the spaced array brackets in place of the separator.
	/// </summary>
	private static void WriteTypeNameSpaced(CodeWriter writer, int index) {
		TableBuilder.MethodEntry entry = ResourceTable.TypeDefsTable.entries[index] as TableBuilder.MethodEntry;
		NameBuilder.EmitTypeName(writer, entry);
		writer.Write(ArrayBracketTokens.BracketsSpaced);
	}
	/// <summary>
	/// The row equal to Session.ExtraIndex is written as a keyword instead of a looked-up name:
	/// Keyword25 in the trailing form, Keyword24 otherwise, and no separator is added after either.
	/// </summary>
	private static void WriteMemberName(CodeWriter writer, int index, bool trailing) {
		if (index == AppGlobals.Session.ExtraIndex) {
			if (trailing) {
				writer.Write(Keywords.Keyword25);
				return;
			}
			writer.Write(Keywords.Keyword24);
			return;
		}
		else {
			TypeRefTable.TypeRefRow member = ResourceTable.TypeRefsTable.entries[index] as TypeRefTable.TypeRefRow;
			writer.Write(new ResourceName(NameBuilder.FormatMemberName(member)));
			if (trailing) {
				writer.Write(KnownNames.NoneValue);
				return;
			}
		}
	}
	/// <summary>
	/// Same as WriteMemberName, but always followed by the spaced array brackets.
	/// </summary>
	private static void WriteMemberNameSpaced(CodeWriter writer, int index) {
		if (index == AppGlobals.Session.ExtraIndex) {
			writer.Write(Keywords.Keyword25);
		}
		else {
			TypeRefTable.TypeRefRow member = ResourceTable.TypeRefsTable.entries[index] as TypeRefTable.TypeRefRow;
			writer.Write(new ResourceName(NameBuilder.FormatMemberName(member)));
		}
		writer.Write(ArrayBracketTokens.BracketsSpaced);
	}
	/// <summary>
	/// The native integer and typed reference writers choose the full or short name by
	/// DisplayOptions.FullNames and add the separator only when trailing.
	/// </summary>
	private static void WriteNativeInt(CodeWriter writer, bool trailing) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.IntPtrFullName);
		}
		else {
			writer.Write(PrimitiveNames.IntPtrShortName);
		}
		if (trailing) {
			writer.Write(KnownNames.NoneValue);
		}
	}
	private static void WriteNativeIntSpaced(CodeWriter writer) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.IntPtrFullName);
		}
		else {
			writer.Write(PrimitiveNames.IntPtrShortName);
		}
		writer.Write(ArrayBracketTokens.BracketsSpaced);
	}
	private static void WriteNativeUInt(CodeWriter writer, bool trailing) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.UIntPtrFullName);
		}
		else {
			writer.Write(PrimitiveNames.UIntPtrShortName);
		}
		if (trailing) {
			writer.Write(KnownNames.NoneValue);
		}
	}
	private static void WriteNativeUIntSpaced(CodeWriter writer) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.UIntPtrFullName);
		}
		else {
			writer.Write(PrimitiveNames.UIntPtrShortName);
		}
		writer.Write(ArrayBracketTokens.BracketsSpaced);
	}
	private static void WriteTypedReference(CodeWriter writer, bool trailing) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.TypedReferenceFullName);
		}
		else {
			writer.Write(PrimitiveNames.TypedReferenceShortName);
		}
		if (trailing) {
			writer.Write(KnownNames.NoneValue);
		}
	}
	private static void WriteTypedReferenceSpaced(CodeWriter writer) {
		if (DisplayOptions.FullNames()) {
			writer.Write(PrimitiveNames.TypedReferenceFullName);
		}
		else {
			writer.Write(PrimitiveNames.TypedReferenceShortName);
		}
		writer.Write(ArrayBracketTokens.BracketsSpaced);
	}
	/// <summary>
	/// Writes a property entry's type from its Token kind and Value, with depth 0.
	/// </summary>
	private static void WriteProperty(CodeWriter writer, int index) {
		PropertyRecordTable.PropertyEntry entry = ResourceTable.PropertiesTable.entries[index] as PropertyRecordTable.PropertyEntry;
		IlWriter.WriteSignature(writer, entry.Token, entry.Value, 0);
	}
	/// <summary>
	/// Parses a signature blob (a kept raw signature or a type spec) into the shared items buffer,
	/// then writes the last slot first, followed by the others in order.
	/// </summary>
	private static void WriteBlob(CodeWriter writer, byte[] data) {
		IlWriter.reader.Buffer = data;
		IlWriter.items.Reset();
		// Only the leading kinds 20 and 29 are parsed; any other kind (a type spec of a generic
		// instance, for one) leaves the buffer empty, so last is -1 and no type is written.
		byte kind = IlWriter.reader.ReadByte();
		if (kind == 20) {
			IlWriter.ReadArray();
		}
		if (kind == 29) {
			IlWriter.ReadSzArray();
		}
		// Slots are written last first because the element type lands in a later slot than the
		// brackets. For kind 29 with int, ReadSzArray appends slot 0, ReadType puts int in slot 1
		// and the brackets go to slot 0; last is 1, so int is written first, then the brackets.
		int last = IlWriter.items.GetCount() - 1;
		if (last >= 0) {
			writer.WriteItems(IlWriter.items.GetItem(last));
		}
		for (int i = 0; i < last; i++) {
			writer.WriteItems(IlWriter.items.GetItem(i));
		}
		// The separator is written even when nothing was parsed, and whatever trailing form the
		// caller asked for.
		writer.Write(KnownNames.NoneValue);
	}
	private static void ReadSzArray() {
		// The slot is appended before the element type is read, so the brackets sit in an earlier
		// slot and are written after the element.
		int slot = IlWriter.items.Append();
		IlWriter.ReadType();
		IlWriter.items.AddOperand(slot, SyntaxTokens.BracketOpen);
		IlWriter.items.AddOperand(slot, SyntaxTokens.BracketClose);
	}
	private static void ReadArray() {
		int slot = IlWriter.items.Append();
		IlWriter.ReadType();
		// An array shape is rank, size count, sizes, bound count and bounds, all compressed; sizes
		// and bounds are read only to move past them. Bounds are signed, but ReadCompressed
		// consumes the same number of bytes either way.
		int rank = IlWriter.ReadCompressed();
		int lastIndex = rank - 1;
		for (int sizeCount = IlWriter.ReadCompressed(), i = 0; i < sizeCount; i++) {
			IlWriter.ReadCompressed();
		}
		for (int boundCount = IlWriter.ReadCompressed(), i = 0; i < boundCount; i++) {
			IlWriter.ReadCompressed();
		}
		IlWriter.items.AddOperand(slot, SyntaxTokens.BracketOpen);
		// Rank n gives n-1 list separators between the brackets, so rank 3 gives two separators,
		// and rank 0 or 1 gives none.
		for (int i = 0; i < rank; i++) {
			if (i < lastIndex) {
				IlWriter.items.AddOperand(slot, SyntaxTokens.ListSeparator);
			}
		}
		IlWriter.items.AddOperand(slot, SyntaxTokens.BracketClose);
	}
	private static void ReadType() {
		// This slot only receives a keyword for primitives and object; the token, array and
		// native-type helpers append their own slot, so this one stays empty for them.
		int slot = IlWriter.items.Append();
		byte elementType = IlWriter.reader.ReadByte();
		// Codes are ECMA-335 element types: 2 to 14 the primitives bool through string, 17 and 18
		// a value type or class token, 20 an array, 22 a typed reference, 24 and 25 the native
		// integers, 28 object, 29 a one-dimension array. Every other code leaves the slot empty
		// and reads no further bytes.
		switch (elementType) {
		default:
		{
			return;
		}
		case 2:
		{
			IlWriter.items.AddOperand(slot, Keywords.Bool);
			return;
		}
		case 3:
		{
			IlWriter.items.AddOperand(slot, Keywords.Char);
			return;
		}
		case 4:
		{
			IlWriter.items.AddOperand(slot, Keywords.SByte);
			return;
		}
		case 5:
		{
			IlWriter.items.AddOperand(slot, Keywords.Byte);
			return;
		}
		case 6:
		{
			IlWriter.items.AddOperand(slot, Keywords.Short);
			return;
		}
		case 7:
		{
			IlWriter.items.AddOperand(slot, Keywords.UShort);
			return;
		}
		case 8:
		{
			IlWriter.items.AddOperand(slot, Keywords.Int);
			return;
		}
		case 9:
		{
			IlWriter.items.AddOperand(slot, Keywords.UInt);
			return;
		}
		case 10:
		{
			IlWriter.items.AddOperand(slot, Keywords.Long);
			return;
		}
		case 11:
		{
			IlWriter.items.AddOperand(slot, Keywords.ULong);
			return;
		}
		case 12:
		{
			IlWriter.items.AddOperand(slot, Keywords.Float);
			return;
		}
		case 13:
		{
			IlWriter.items.AddOperand(slot, Keywords.Double);
			return;
		}
		case 14:
		{
			IlWriter.items.AddOperand(slot, Keywords.String);
			return;
		}
		case 17:
		case 18:
		{
			IlWriter.ReadTypeToken();
			return;
		}
		case 20:
		{
			IlWriter.ReadArray();
			return;
		}
		case 22:
		{
			IlWriter.AddTypedReference();
			return;
		}
		case 24:
		{
			IlWriter.AddNativeInt();
			return;
		}
		case 25:
		{
			IlWriter.AddNativeUInt();
			return;
		}
		case 28:
		{
			IlWriter.items.AddOperand(slot, Keywords.Object);
			return;
		}
		case 29:
		{
			IlWriter.ReadSzArray();
			return;
		}
		case 15:
		case 16:
		case 19:
		case 21:
		case 23:
		case 26:
		case 27:
		{
			return;
		}
		}
	}
	static IlWriter() {
		IlWriter.reader = new ByteReader();
		IlWriter.items = new ItemCollection();
		IlWriter.nameWriter = new CodeWriter();
		// The name writer's line is started once here; ReadTypeToken only clears its output
		// between uses.
		IlWriter.nameWriter.StartLine();
	}
	private static void ReadTypeToken() {
		int slot = IlWriter.items.Append();
		int token = IlWriter.ReadCompressed();
		// The token is a TypeDefOrRef coded index, with the table in the low 2 bits and the row in
		// the rest: 0x49 gives tag 1 and row 18, a type reference row.
		int tag = token & 3;
		token >>= 2;
		if (tag == 0) {
			TableBuilder.MethodEntry entry = ResourceTable.TypeDefsTable.entries[token] as TableBuilder.MethodEntry;
			// The output is cleared so that an earlier token's name does not stay in front; its
			// items are then copied into the slot.
			IlWriter.nameWriter.GetOutput().Clear();
			NameBuilder.EmitTypeName(IlWriter.nameWriter, entry);
			IlWriter.items.AddAll(slot, IlWriter.nameWriter.GetOutput());
			return;
		}
		// A type reference row; any other tag, 2 or 3, leaves the slot empty.
		if (tag == 1) {
			// The ExtraIndex row becomes Keyword24, as in WriteMemberName.
			if (token == AppGlobals.Session.ExtraIndex) {
				IlWriter.items.AddOperand(slot, Keywords.Keyword24);
				return;
			}
			TypeRefTable.TypeRefRow member = ResourceTable.TypeRefsTable.entries[token] as TypeRefTable.TypeRefRow;
			IlWriter.items.AddOperand(slot, new ResourceName(NameBuilder.FormatMemberName(member)));
			return;
		}
	}
	private static void AddNativeInt() {
		int slot = IlWriter.items.Append();
		if (DisplayOptions.FullNames()) {
			IlWriter.items.AddOperand(slot, PrimitiveNames.IntPtrFullName);
			return;
		}
		IlWriter.items.AddOperand(slot, PrimitiveNames.IntPtrShortName);
	}
	private static void AddNativeUInt() {
		int slot = IlWriter.items.Append();
		if (DisplayOptions.FullNames()) {
			IlWriter.items.AddOperand(slot, PrimitiveNames.UIntPtrFullName);
			return;
		}
		IlWriter.items.AddOperand(slot, PrimitiveNames.UIntPtrShortName);
	}
	private static void AddTypedReference() {
		int slot = IlWriter.items.Append();
		if (DisplayOptions.FullNames()) {
			IlWriter.items.AddOperand(slot, PrimitiveNames.TypedReferenceFullName);
			return;
		}
		IlWriter.items.AddOperand(slot, PrimitiveNames.TypedReferenceShortName);
	}
	private static int ReadCompressed() {
		int value;
		byte first = IlWriter.reader.ReadByte();
		// ECMA-335 compressed unsigned integer: a clear top bit means one byte (0 to 127); top
		// bits 10 mean two bytes with 14 value bits, so 0x81 0x02 gives 258; top bits 110 mean
		// four bytes with 29 value bits.
		if ((first & 128) == 0) {
			value = first;
		}
		else {
			byte second = IlWriter.reader.ReadByte();
			if ((first & 64) == 0) {
				first &= 63;
				value = (first << 8) + second;
			}
			else {
				byte third = IlWriter.reader.ReadByte();
				byte fourth = IlWriter.reader.ReadByte();
				first &= 31;
				value = (first << 24) + (second << 16) + (third << 8) + fourth;
			}
		}
		return value;
	}

	/// <summary>
	/// Writes the type of a declaration slot, then the separator before the name that follows.
	/// kind tells how index is read: a primitive (index unused), a type definition or reference
	/// row, a one-dimension array of such a row, a type-spec blob or a kept raw signature. depth is
	/// the modifier byte: its low 4 bits are the pointer marks that go between the type and the
	/// separator; its other bits (by-reference, volatile, pinned) are written by the callers.
	/// </summary>
	internal static void WriteDeclarationType(CodeWriter writer, Token kind, int index, int depth) {
		depth &= 15;
		// With no pointer marks, the slot writes its own separator; otherwise it is written bare,
		// so the marks sit between the type and the separator. A depth of 0x12 masks to 2: type,
		// two marks, separator.
		if (depth == 0) {
			IlWriter.WriteSlot(writer, kind, index, true);
			return;
		}
		IlWriter.WriteSlot(writer, kind, index, false);
		for (int i = 0; i < depth; i++) {
			writer.Write(SyntaxTokens.PointerMarker);
		}
		writer.Write(KnownNames.NoneValue);
	}
	/// <summary>
	/// The type alone, with no separator after it (casts and other expressions).
	/// </summary>
	internal static void WriteType(CodeWriter writer, Token kind, int index) {
		IlWriter.WriteSlot(writer, kind, index, false);
	}
	// The same slot writer under the names its callers use.
	internal static void WriteSignature(CodeWriter writer, Token kind, int index, int depth) {
		IlWriter.WriteDeclarationType(writer, kind, index, depth);
	}
	internal static void WriteOpcode(CodeWriter writer, Token kind, int index, byte depth) {
		IlWriter.WriteDeclarationType(writer, kind, index, (int)depth);
	}
	internal static void WriteEntry(CodeWriter writer, Token kind, int index, int depth) {
		IlWriter.WriteDeclarationType(writer, kind, index, depth);
	}
	internal static void WriteSource(CodeWriter writer, Token kind, int index, int depth) {
		IlWriter.WriteDeclarationType(writer, kind, index, depth);
	}
	internal static void WriteSpan(CodeWriter writer, Token kind, int index, int depth) {
		IlWriter.WriteDeclarationType(writer, kind, index, depth);
	}
	internal static void WriteFontArguments(CodeWriter writer, Token kind, int index, int depth) {
		IlWriter.WriteDeclarationType(writer, kind, index, depth);
	}
	/// <summary>
	/// trailing selects whether the separator follows the type; WriteDeclarationType passes true
	/// only when there are no pointer marks.
	/// </summary>
	private static void WriteSlot(CodeWriter writer, Token kind, int index, bool trailing) {
		switch (kind) {
		case Token.DefinedType:
			IlWriter.WriteTypeName(writer, index, trailing);
			return;
		case Token.ReferencedType:
			IlWriter.WriteMemberName(writer, index, trailing);
			return;
		case Token.DefinedTypeName:
			// The array kinds write BracketsSpaced in the trailing form, and Brackets with no
			// separator otherwise.
			if (trailing) {
				IlWriter.WriteTypeNameSpaced(writer, index);
				return;
			}
			IlWriter.WriteTypeName(writer, index, false);
			writer.Write(ArrayBracketTokens.Brackets);
			return;
		case Token.ReferencedTypeName:
			if (trailing) {
				IlWriter.WriteMemberNameSpaced(writer, index);
				return;
			}
			IlWriter.WriteMemberName(writer, index, false);
			writer.Write(ArrayBracketTokens.Brackets);
			return;
		case Token.SpecType:
			// Both blob kinds go through WriteBlob, which always ends with the separator, so
			// trailing makes no difference for them.
			IlWriter.WriteBlob(writer, (ResourceTable.SignaturesTable.entries[index] as ByteRecordStore.ByteRecord).Bytes);
			return;
		case Token.RawSignature:
			IlWriter.WriteBlob(writer, (ResourceTable.BlobsTable.entries[index] as ByteBlobTable.ByteBlobEntry).Data);
			return;
		case Token.NativeInt:
			IlWriter.WriteNativeInt(writer, trailing);
			return;
		case Token.NativeUInt:
			IlWriter.WriteNativeUInt(writer, trailing);
			return;
		case Token.TypedReference:
			IlWriter.WriteTypedReference(writer, trailing);
			return;
		}
		// Any remaining kind is looked up as a primitive; a kind with no keyword writes nothing.
		IEmitItem keyword = IlWriter.GetPrimitive(kind);
		if (keyword == null) {
			return;
		}
		writer.Write(keyword);
		if (trailing) {
			writer.Write(KnownNames.NoneValue);
		}
	}
	/// <summary>
	/// The keyword of a primitive slot kind (Kind15 bool … Object object, Other void), or null.
	/// </summary>
	internal static IEmitItem GetPrimitive(Token kind) {
		switch (kind) {
		case Token.Other: return Keywords.Void;
		case Token.Bool: return Keywords.Bool;
		case Token.Char: return Keywords.Char;
		case Token.SByte: return Keywords.SByte;
		case Token.Byte: return Keywords.Byte;
		case Token.Short: return Keywords.Short;
		case Token.UShort: return Keywords.UShort;
		case Token.Int: return Keywords.Int;
		case Token.UInt: return Keywords.UInt;
		case Token.Long: return Keywords.Long;
		case Token.ULong: return Keywords.ULong;
		case Token.Float: return Keywords.Float;
		case Token.Double: return Keywords.Double;
		case Token.String: return Keywords.String;
		case Token.Object: return Keywords.Object;
		}
		return null;
	}
}
