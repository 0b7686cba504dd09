using System;

/// <summary>
/// Statement made of a leading keyword, one expression and a closing token: the throw statement,
/// without an expression when a handler throws again what it caught.
/// </summary>
internal class WrapperNode : CodeNode
{
	internal DataType Inner;

	internal WrapperNode() { }

	internal WrapperNode(DataType inner) { Inner = inner; }

	internal override ElementKind Type { get { return ElementKind.Wrapper; } }

	internal override void EmitBody(CodeWriter writer)
	{
		writer.BeginLine(Keywords.Throw);

		if (Inner != null)
			Inner.Emit(writer);

		writer.Add(SyntaxTokens.StatementEnd);
	}

	internal override void SerializeBody(Writer writer)
	{
		// A flag byte says whether the expression follows (as BoxNode).
		writer.Write((byte)(Inner == null ? 0 : 1));
		if (Inner != null)
			Inner.Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		if (reader.ReadByte() == 1)
			Inner = NodeFactory.ReadExpressionNode(reader);
	}

	/// <summary>
	/// Only Inner is normalized, and the node itself is always kept.
	/// </summary>
	internal override CodeNode Normalize()
	{
		if (Inner != null)
			Inner = Inner.NormalizeFinal();

		return this;
	}
}
