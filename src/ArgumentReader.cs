using System.Collections;

internal partial class ArgumentReader
{
  #region private
  /// <summary>
  /// Reads one value per field of the record at the address. The field count must come from an IntLiteral,
  /// otherwise ArgumentReadException is thrown.
  /// </summary>
  static DataType ReadFields(AddressExpression address, Layout.FieldRow fieldRow)
  {
    elementKind = AppGlobals.Session.FindByHash(address.ElementType);
    IntLiteral fieldInfo = address.Length as IntLiteral;
    if (fieldInfo == null)
      throw new ArgumentReadException();
    int cFields = fieldInfo.Value;
    DataType[] fields = new DataType [cFields];
    for (int fieldNum = 0; fieldNum < cFields; fieldNum ++)
      fields[fieldNum] = ReadElementValue();
    return new InitializedArrayExpression(address.ElementType, fields);
  }

  /// <summary>
  /// Reads rowCount times columnCount values in row-major order. For 2 rows of 3 columns that is 6
  /// reads, with each row stored as its own array.
  /// </summary>
  static DataType ReadRows(TwoDimensionalInitializer source, Layout.FieldRow fieldRow)
  {
    elementKind = (Token)source.ElementTypeKind;
    IntLiteral rowInfo = source.RowCount as IntLiteral;
    if (rowInfo == null)
      throw new ArgumentReadException();
    int rowCount = rowInfo.Value;
    IntLiteral columnInfo = source.ColumnCount as IntLiteral;
    if (columnInfo == null)
      throw new ArgumentReadException();
    int columnCount = columnInfo.Value;
    ArrayList rows = new ArrayList ();
    for (int row = 0; row < rowCount; row ++)
    {
      DataType [] values = new DataType[columnCount];
      for (int column = 0; column < columnCount; column ++)
        values[column] = ReadElementValue();
      rows.Add(values);
    }
    return new CallSiteType((Token)source.ElementTypeKind, source.ElementTypeRow, rows);
    }

  /// <summary>
  /// Reads a big-endian integer of one, two or four bytes, chosen by the top bits of the first
  /// byte. 0x05 gives 5. 0x81 0x02 gives (1&lt;&lt;8)+2 = 258. 0xC0 0x00 0x01 0x00 gives 256.
  /// </summary>
  static int ReadCompressedInt()
  {
    byte first;
    int value;
    first = reader.ReadByte();
    if ((first & 128) == 0)
    {
      value = first;
    }
    else
    {
      byte second;
      second = reader.ReadByte();
      if ((first & 64) == 0)
      {
        // In the two-byte form the top two bits are masked off, leaving 14 bits, so the largest
        // value is 16383.
        first &= 63;
        value = (first << 8) + second;
      }
      else
      {
        byte third;
        byte fourth;
        third = reader.ReadByte();
        fourth = reader.ReadByte();
        // In the four-byte form three bits are masked off, leaving 29 bits, so the result stays
        // positive.
        first &= 31;
        value = (first << 24) + (second << 16) + (third << 8) + fourth;
      }
    }
    return value;
  }

  static ByteReader reader = new ByteReader ();
  // Element type of the values being read.
  static Token elementKind;

  /// <summary>
  /// Reads one value of the element type elementKind from the field's data (little-endian, as the data
  /// of a field is kept); ArgumentReadException for a type that has no constant form.
  /// </summary>
  static DataType ReadElementValue()
  {
    switch (elementKind)
    {
      case Token.Bool:
        return new BoolLiteral(reader.ReadBool());
      case Token.SByte:
        return new IntLiteral(reader.ReadSByte());
      case Token.Byte:
        return new IntLiteral(reader.ReadByte());
      case Token.Char:
        return new CharConstant(reader.ReadUInt16());
      case Token.Short:
        return new IntLiteral(reader.ReadInt16());
      case Token.UShort:
        return new IntLiteral(reader.ReadUInt16());
      case Token.Int:
        return new IntLiteral(reader.ReadInt32());
      case Token.UInt:
        return new UInt32Literal(reader.ReadInt32());
      case Token.Long:
      case Token.ULong:
        return new LongLiteralNode(reader.ReadInt64());
      case Token.Float:
        return new DoubleLiteral(reader.ReadSingle());
      case Token.Double:
        return new DoubleLiteral(reader.ReadDouble());
    }
    throw new ArgumentReadException();
  }

  /// <summary>
  /// An array made (value, new T[n]) and filled from the data of a field (token): the array with
  /// its elements. ArgumentReadException when the field has no data or the array no constant length.
  /// </summary>
  internal static DataType Combine(DataType value, uint token)
  {
    AddressExpression array = value as AddressExpression;
    Layout.FieldRow field = ResourceTable.FieldsTable.entries[(int)(token & 0xFFFFFF)] as Layout.FieldRow;
    if (array == null || token >> 24 != 0x04 || field.ConstantKind != Token.RawSignature)
      throw new ArgumentReadException();
    reader = new ByteReader((ResourceTable.BlobsTable.entries[field.ConstantIndex] as ByteBlobTable.ByteBlobEntry).Data);
    return ReadFields(array, field);
  }
  
  #endregion
}
