/// <summary>
/// Reads MemberRef rows: a coded class index, then name and signature heap indexes. The class value
/// keeps its table in the low 3 bits and its row above them, so it is read narrow only when
/// FitsIn13Bits holds for all five parent tables. Tags 0 to 4 map to TypeDef, TypeRef, ModuleRef,
/// MethodDef and TypeSpec, and anything else maps to Invalid; a value of 26 gives tag 2 (ModuleRef)
/// and row 3. EmitOperand cuts a value to width bytes by shifting left and back, arithmetically
/// when signed: width 1 and 0xFF give -1 signed and 255 unsigned.
/// </summary>
internal class OperandTable : RecordBase
{
	private bool smallParent;
	internal OperandTable(ModuleContext context) : base(context)
	{
	}
	internal override BlockKind RecordType
	{
		get
		{
			return BlockKind.MemberRef;
		}
	}
	internal override void ReadEntries(ByteReader reader)
	{
		bool smallParentIndex = base.Options.TypeDefTable.FitsIn13Bits() && base.Options.TypeRefTable.FitsIn13Bits() && base.Options.MethodTable.FitsIn13Bits() && base.Options.TypeSpecTable.FitsIn13Bits() && base.Options.ModuleRefTable.FitsIn13Bits();
		bool smallName = base.Options.HeaderInfo.SmallStringIndexes();
		bool smallSignature = base.Options.HeaderInfo.SmallBlobIndexes();
		for (int i = 0; i < base.Count; i++)
		{
			OperandTable.OperandEntry entry = new OperandTable.OperandEntry();
			int value = reader.ReadCount(smallParentIndex);
			int tag = value & 7;
			switch (tag)
			{
			case 0:
				entry.ClassTable = (int)BlockKind.TypeDef;
				break;
			case 1:
				entry.ClassTable = (int)BlockKind.TypeRef;
				break;
			case 2:
				entry.ClassTable = (int)BlockKind.ModuleRef;
				break;
			case 3:
				entry.ClassTable = (int)BlockKind.MethodDef;
				break;
			case 4:
				entry.ClassTable = (int)BlockKind.TypeSpec;
				break;
			default:
				entry.ClassTable = (int)BlockKind.Invalid;
				break;
			}
			entry.ClassIndex = (int)((uint)value >> 3);
			entry.NameIndex = reader.ReadCount(smallName);
			entry.SignatureIndex = reader.ReadCount(smallSignature);
			base.Entries.Add(entry);
		}
	}
	internal override void ComputeSize()
	{
		this.smallParent = base.Options.TypeDefTable.FitsIn13Bits() && base.Options.TypeRefTable.FitsIn13Bits() && base.Options.MethodTable.FitsIn13Bits() && base.Options.TypeSpecTable.FitsIn13Bits() && base.Options.ModuleRefTable.FitsIn13Bits();
		// The name and the signature are string and blob heap indexes.
		base.ComputedSize = this.GetIndexSize(this.smallParent) + this.GetIndexSize(base.UseLongOffset) + this.GetIndexSize(base.UseLongSize);
	}
	/// <summary>
	/// Writes a width-byte operand value, cut to that width and read as signed or unsigned, in hex
	/// or decimal as LongLiteralNode does.
	/// </summary>
	internal static void EmitOperand(CodeWriter writer, BlockKind kind, int width, long value, bool isSigned, bool isFinal)
	{
		if (width < 8)
		{
			int shift = 64 - width * 8;
			value = isSigned ? (value << shift) >> shift : (long)((ulong)(value << shift) >> shift);
		}
		if (DisplayOptions.HexValues)
			writer.Write(new ResourceName(Prefix.Hex + value.ToString("X")));
		else if (isSigned || width < 8)
			writer.Write(new ResourceName(value.ToString()));
		else
			writer.Write(new ResourceName(((ulong)value).ToString()));
	}
	internal class OperandEntry
	{
		internal int ClassTable;
		internal int ClassIndex;
		internal int NameIndex;
		internal int SignatureIndex;
	}
}
