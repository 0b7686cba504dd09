/*
 * An object member access node. It keeps a target expression and a member index, emits target, a
 * separator token and the member's name, serializes target then index, and normalizes only its
 * target.
 */
using System;

internal class ReferenceExpression : DataType
{
	internal DataType Target;
	internal uint Index;

	internal ReferenceExpression()
	{
	}

	internal ReferenceExpression(DataType target, uint token)
	{
		// Target is the result of MemberNameCache for target and token, not target itself.
		Target = MemberNameCache.GetMemberTarget(target, token);

		Index = token;
	}

	internal override NodeKind Type
	{
		get
		{
			return NodeKind.CIL_Ldobj;
		}
	}

	internal override bool IsReference
	{
		get
		{
			return true;
		}
	}

	internal override void Emit(CodeWriter writer)
	{
		Target.Emit(writer);
		writer.Add(SyntaxTokens.SyntaxToken13);
		SessionState.WriteObjectMemberName(writer, Index);
	}

	internal override void SerializeBody(Writer writer)
	{
		Target.Serialize(writer);
		writer.Write(Index);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		// The read order mirrors SerializeBody: the target node first, then the 32-bit index.
		Target = NodeFactory.ReadExpressionNode(reader);
		Index = reader.ReadUInt32();
	}

	internal override DataType Normalize()
	{
		Target = Target.Normalize();
		return this;
	}

}
