/*
 * Statement made of a single expression, written on a new line and closed with StatementEnd. Only
 * that expression is serialized, and Normalize gives it its final normalization.
 */
using System;
internal class ExpressionStatement : CodeNode
{
	internal DataType Target;
	internal ExpressionStatement()
	{
	}
	internal ExpressionStatement(DataType target)
	{
		this.Target = target;
	}
	internal override ElementKind Type
	{
		get
		{
			return ElementKind.Expression;
		}
	}
	internal override void EmitBody(CodeWriter writer)
	{
		writer.LineBreak();
		this.Target.Emit(writer);
		writer.Add(SyntaxTokens.StatementEnd);
	}
	internal override void SerializeBody(Writer writer)
	{
		this.Target.Serialize(writer);
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.Target = NodeFactory.ReadExpressionNode(reader);
	}
	internal override CodeNode Normalize()
	{
		this.Target = this.Target.NormalizeFinal();
		return this;
	}
}
