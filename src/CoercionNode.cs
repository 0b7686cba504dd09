/// <summary>
/// Type part of CoercionNode: the target type of the cast and how it is written.
/// </summary>
internal partial class CoercionNode
{
	internal PrimitiveType TargetType;

	/// <summary>
	/// Writes the keyword of a primitive type. Nullable is written as object, which any value and
	/// null both convert to.
	/// </summary>
	internal static void WriteTypeName(CodeWriter writer, PrimitiveType type)
	{
		IEmitItem keyword = IlWriter.GetPrimitive(GetToken(type));
		if (keyword == null)
			keyword = Keywords.Object;
		writer.Write(keyword);
	}

	/// <summary>
	/// The signature kind of a primitive cast target (the element type numbers plus 13); Unknown
	/// for the others.
	/// </summary>
	internal static Token GetToken(PrimitiveType type)
	{
		if (type >= PrimitiveType.Boolean && type <= PrimitiveType.String)
			return (Token)((int)type + 13);
		return Token.Unknown;
	}

	/// <summary>
	/// True when an operand of this type needs no cast to the target type.
	/// </summary>
	internal bool MatchesTargetType(Token token)
	{
		Token type = GetToken(TargetType);
		return type != Token.Unknown && token == type;
	}
}
