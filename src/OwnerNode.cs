/// <summary>
/// Declaration of one local variable: the type named by Token, then the variable (Child).
/// ExpressionOptimizer merges runs of these into a ChainNode.
/// </summary>
internal class OwnerNode : CodeNode
{
	internal DataType Child;
	internal uint Token;

	internal OwnerNode()
	{
	}

	internal OwnerNode(DataType child, uint token)
	{
		Child = child;
		Token = token;
	}

	internal override ElementKind Type
	{
		get { return ElementKind.Owner; }
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.StartLine();
		SessionState.WriteToken(writer, Token);
		writer.Write(KnownNames.NoneValue);
		Child.Emit(writer);
		writer.Write(SyntaxTokens.StatementEnd);
	}

	internal override void SerializeBody(Writer writer)
	{
		Child.Serialize(writer);
		writer.Write(Token);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Child = NodeFactory.ReadExpressionNode(reader);
		Token = reader.ReadUInt32();
	}
}
