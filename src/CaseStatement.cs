/// <summary>
/// One step of a case comparison chain: jumps to the statement it is attached to when Value equals
/// Label. Like SelectedEntry it keeps that statement as its parent and stores it by stamp.
/// </summary>
internal class CaseStatement : CodeNode
{
	internal DataType Value;
	internal DataType Label;
	internal CodeNode target;

	internal CaseStatement()
	{
	}

	internal CaseStatement(DataType value, DataType label)
	{
		Value = value;
		Label = label;
	}

	internal override ElementKind Type
	{
		get { return ElementKind.Case; }
	}

	internal override CodeNode Parent
	{
		get { return target; }
	}

	internal override void OnDetach(CodeNode node)
	{
		target = node;
	}

	internal override void OnReplace(CodeNode oldNode, CodeNode newNode)
	{
		target = newNode;
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.StartLine(Keywords.If);
		writer.Write(SyntaxTokens.ParenOpen);
		Value.Emit(writer);
		PairType.WriteOperator(writer, PairOperator.Equal);
		Label.Emit(writer);
		writer.Write(SyntaxTokens.ParenClose);
		writer.Write(KnownNames.NoneValue);
		writer.Write(Keywords.ConditionalGoto);
		target.EmitHeader(writer);
		writer.Write(SyntaxTokens.StatementEnd);
	}

	internal override void SerializeBody(Writer writer)
	{
		Value.Serialize(writer);
		Label.Serialize(writer);
		writer.Write(target.stamp);
	}

	/// <summary>
	/// The target may not be read yet, so this node goes to the orphans and its stamp to
	/// primaryMap, as SelectedEntry does.
	/// </summary>
	internal override void DeserializeBody(ByteReader reader)
	{
		Value = NodeFactory.ReadExpressionNode(reader);
		Label = NodeFactory.ReadExpressionNode(reader);
		ushort id = reader.ReadUInt16();
		CodeNode.NodeRegistry.orphans.Add(this);
		CodeNode.NodeRegistry.primaryMap.Add(id);
	}

	/// <summary>
	/// The label is bound to the type of the value it is compared with.
	/// </summary>
	internal override CodeNode Normalize()
	{
		Value = DecodeState.Simplify(Value);
		Label = Label.Rebind(DecodeState.GetToken(Value));
		Label = DecodeState.Simplify(Label);
		Value = Value.NormalizeFinal();
		Label = Label.NormalizeFinal();
		return this;
	}
}
