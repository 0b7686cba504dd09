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
	/// Written as the prefix text followed by the number.
	/// </summary>
	internal override void Emit(CodeWriter writer)
	{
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
