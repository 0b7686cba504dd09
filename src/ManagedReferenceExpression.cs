/*
 * A member access on an object. It is emitted as target, separator token and member name.
 * Normalize also wraps it in a UnaryNode once DecodeState.resolvedCount is positive.
 */
using System;

internal class ManagedReferenceExpression : ReferenceExpression
{
	internal ManagedReferenceExpression()
	{
	}

	internal ManagedReferenceExpression(DataType target, uint index)
	{
		Target = MemberNameCache.GetMemberTarget(target, index);

		Index = index;
	}

	internal override NodeKind Type
	{
		get
		{
			return NodeKind.CIL_Ldobj_NoRet;
		}
	}

	internal override void Emit(CodeWriter writer)
	{
		Target.Emit(writer);
		writer.Add(SyntaxTokens.SyntaxToken13);
		SessionState.WriteObjectMemberName(writer, Index);
	}

	internal override DataType Normalize()
	{
		// Both branches normalize Target first.
		if (DecodeState.resolvedCount > 0)
		{
			Target = Target.Normalize();
			return new UnaryNode(this);
		}

		Target = Target.Normalize();
		return this;
	}
}
