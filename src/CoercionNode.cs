/// <summary>
/// Type part of CoercionNode: the target type of the cast and how it is written.
/// </summary>
internal partial class CoercionNode
{
	internal PrimitiveType bim;

	/// <summary>
	/// Writes the keyword of a primitive type. Nullable is written as object, which any value and
	/// null both convert to.
	/// </summary>
	internal static void WriteTypeName(CodeWriter writer, PrimitiveType type)
	{
		switch (type)
		{
			case PrimitiveType.Boolean: writer.Write(Keywords.Bool); break;
			case PrimitiveType.Char: writer.Write(Keywords.Char); break;
			case PrimitiveType.SByte: writer.Write(Keywords.SByte); break;
			case PrimitiveType.Byte: writer.Write(Keywords.Byte); break;
			case PrimitiveType.Int16: writer.Write(Keywords.Short); break;
			case PrimitiveType.UInt16: writer.Write(Keywords.UShort); break;
			case PrimitiveType.Int32: writer.Write(Keywords.Int); break;
			case PrimitiveType.UInt32: writer.Write(Keywords.UInt); break;
			case PrimitiveType.Int64: writer.Write(Keywords.Long); break;
			case PrimitiveType.UInt64: writer.Write(Keywords.ULong); break;
			case PrimitiveType.Single: writer.Write(Keywords.Float); break;
			case PrimitiveType.Double: writer.Write(Keywords.Double); break;
			case PrimitiveType.String: writer.Write(Keywords.String); break;
			default: writer.Write(Keywords.Object); break;
		}
	}

	/// <summary>
	/// True when an operand of this type needs no cast to the target type.
	/// </summary>
	internal bool _1(Token token)
	{
		switch (bim)
		{
			case PrimitiveType.Boolean: return token == Token.Bool;
			case PrimitiveType.Char: return token == Token.Char;
			case PrimitiveType.SByte: return token == Token.SByte;
			case PrimitiveType.Byte: return token == Token.Byte;
			case PrimitiveType.Int16: return token == Token.Short;
			case PrimitiveType.UInt16: return token == Token.UShort;
			case PrimitiveType.Int32: return token == Token.Int;
			case PrimitiveType.UInt32: return token == Token.UInt;
			case PrimitiveType.Int64: return token == Token.Long;
			case PrimitiveType.UInt64: return token == Token.ULong;
			case PrimitiveType.Single: return token == Token.Float;
			case PrimitiveType.Double: return token == Token.Double;
			case PrimitiveType.String: return token == Token.String;
		}
		return false;
	}
}
