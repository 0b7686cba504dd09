using System;
internal partial class UShortLiteral : DataType
{
	internal ushort Value;
	internal byte cvk;
	private static string prefixText;
	internal UShortLiteral()
	{
	}
	/// <summary>
	/// Sets cvk to 0; cvk is serialized right after Value.
	/// </summary>
	internal UShortLiteral(ushort value)
	{
		this.Value = value;
		this.cvk = 0;
	}
	internal override NodeKind Type
	{
		get
		{
			return NodeKind.UShort;
		}
	}
	internal override bool IsReference
	{
		get
		{
			return true;
		}
	}
	/// <summary>
	/// An argument of the method being decompiled, by its IL number: argument 0 of an instance
	/// method is the instance, the others are written by their parameter's name (the prefix text and
	/// the number when the parameter has no row).
	/// </summary>
	internal override void Emit(CodeWriter writer)
	{
		EntryTable.EntryRecord method = AppGlobals.CurrentMethod;
		int index = this.Value;
		// As in JumpBranch: flag 16 or 32768 means there is no instance argument.
		if (!(method.IsStatic() || method.HasFlag32768()))
		{
			if (index == 0)
			{
				writer.Write(Keywords.This);
				return;
			}
			index--;
		}
		if (index < method.Layer)
		{
			FlagRecordCollection.FlagRecord parameter = ResourceTable.ParamsTable.entries[method.Start + index] as FlagRecordCollection.FlagRecord;
			writer.Write(new ResourceName(AppGlobals.NamePool.GetAt(parameter.Offset)));
			return;
		}
		writer.Write(new ResourceName(UShortLiteral.prefixText + this.Value.ToString()));
	}
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(this.Value);
		writer.Write(this.cvk);
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.Value = reader.ReadUInt16();
		this.cvk = reader.ReadByte();
	}
	static UShortLiteral()
	{
		UShortLiteral.prefixText = Strings._423();
	}
}
