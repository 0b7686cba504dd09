using System;

/// <summary>
/// Statement made of a leading keyword, one expression and a closing token.
/// </summary>
internal class WrapperNode : CodeNode
{
	internal DataType Inner;

	internal WrapperNode() { }

	internal WrapperNode(DataType inner) { Inner = inner; }

	internal override ElementKind Type { get { return ElementKind.Wrapper; } }

	internal override void EmitBody(CodeWriter _writer)
	{
		_writer._2(Keywords._121);

		Inner.Emit(_writer);

		_writer._1(SyntaxTokens.SyntaxToken19);
	}

	internal override void SerializeBody(Writer _writer)
	{
		Inner.Serialize(_writer);
	}

	internal override void DeserializeBody(ByteReader _reader)
	{
		Inner = NodeFactory._2(_reader);
	}

	/// <summary>
	/// Only Inner is normalized, and the node itself is always kept.
	/// </summary>
	internal override CodeNode Normalize()
	{
		Inner = Inner.NormalizeFinal();

		return this;
	}
}
