/*
 * Statement that assigns a newly created object to Target: Target, the padded assignment,
 * NewOperator, the type SessionState writes for Offset, then KnownNames.AssemblyName and
 * StatementEnd. Offset passes through Converter.Resolve only in the constructor, while
 * deserialization keeps the stored value. Normalize changes only Target.
 */
using System;
internal class StoreStatement : CodeNode
{
	internal DataType Target;
	internal uint Offset;
	internal StoreStatement()
	{
	}
	internal StoreStatement(DataType target, uint offset)
	{
		this.Target = target;
		this.Offset = Converter.Resolve(offset);
	}
	internal override ElementKind Type
	{
		get
		{
			return ElementKind.Store;
		}
	}
	internal override void EmitBody(CodeWriter writer)
	{
		writer.LineBreak();
		this.Target.Emit(writer);
		writer.Add(SyntaxTokens.AssignOperatorPadded);
		writer.Add(Keywords.NewOperator);
		SessionState.WriteTypeOrStaticMember(writer, this.Offset);
		writer.Add(KnownNames.AssemblyName);
		writer.Add(SyntaxTokens.StatementEnd);
	}
	internal override void SerializeBody(Writer writer)
	{
		this.Target.Serialize(writer);
		writer.Write(this.Offset);
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.Target = NodeFactory.ReadExpressionNode(reader);
		this.Offset = reader.ReadUInt32();
	}
	internal override CodeNode Normalize()
	{
		this.Target = this.Target.NormalizeFinal();
		return this;
	}
}
