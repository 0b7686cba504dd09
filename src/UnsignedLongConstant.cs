using System;

/// <summary>
/// Unsigned 64-bit constant node. It is written as exactly eight bytes.
/// </summary>
internal class UnsignedLongConstant : DataType
{
  internal override NodeKind Type
  {
    get {return NodeKind.HexNaturalMnemonic;}
  }
  internal override void Emit(CodeWriter writer)
  {
    // In hex mode the value gets the Prefix.Hex prefix and no padding, so 255 shows as the prefix
    // followed by "FF".
    if (DisplayOptions.HexValues)
      writer.Add(new ResourceName(Prefix.Hex + Value.ToString("X")));
    else
      writer.Add(new ResourceName(Value.ToString()));
  }

  internal override void SerializeBody(Writer writer)
  {
    writer.Write(Value);
  }

  internal override void DeserializeBody(ByteReader reader)
  {
    Value = reader.ReadUInt64();
  }

  internal UnsignedLongConstant()
  {
  }

  /// <summary>
  /// The cast keeps the bit pattern, so -1 becomes 18446744073709551615.
  /// </summary>
  internal UnsignedLongConstant(long value)
  {
    Value = (ulong)value;
  }

  internal ulong Value;
}
