using System;
using System.Windows.Forms;

class CallExpression : DataType
{
	internal DataType Owner;
	internal uint Token;
	internal DataType[] Arguments;

	internal CallExpression() : base() {}

	internal CallExpression(DataType expr, uint slot, DataType[] args) : base()
	{
		// Owner is looked up through MemberNameCache, while Token keeps the raw slot value.
		Owner = MemberNameCache.GetMemberTarget(expr, slot); Token = slot; Arguments = args;
	}

	internal override NodeKind Type
	{
		get { return NodeKind.Call; }
	}

	internal override bool IsReference
	{
		get { return true; }
	}

	/// <summary>
	/// Written as the owner, the member separator, the method named by Token and the arguments in
	/// parentheses.
	/// </summary>
	internal override void Emit(CodeWriter w)
	{
		Owner.Emit(w);
		w.Write(SyntaxTokens.SyntaxToken13);
		SessionState.WriteMethodName(w, Token);
		w.Write(SyntaxTokens.ParenOpen);
		if (Arguments != null)
		{
			for (int i = 0; i < Arguments.Length; ++ i)
			{
				if (i > 0)
					w.Write(SyntaxTokens.ListSeparatorTrailingSpace);
				Arguments[i].Emit(w);
			}
		}
		w.Write(SyntaxTokens.ParenClose);
	}

	internal override void SerializeBody(Writer w)
	{
		// A flag byte marks whether Arguments exists. DeserializeBody leaves Arguments null unless
		// the flag is 1, so a null list and an empty list stay distinct. The count is written as a
		// ushort.
		Owner.Serialize(w); w.Write (Token); if (Arguments == null)
		{
			w.Write ((byte)0);
		}
		else
		{
			w.Write ((byte)1); w.Write ((ushort)Arguments.Length); for (int i = 0; i < Arguments.Length; ++ i) Arguments[i].Serialize(w);
		}
	}

	internal override void DeserializeBody(ByteReader r)
	{
		Owner = NodeFactory.ReadExpressionNode(r); Token = r.ReadUInt32(); byte flag = r.ReadByte(); if (flag == 1)
		{
			int n = r.ReadUInt16(); Arguments = new DataType[n]; for (int i = 0; i < n; ++ i) Arguments[i] = NodeFactory.ReadExpressionNode(r);
		}
	}

	internal override DataType Normalize()
	{
		// A call whose token equals the session's FinalSeed and that has exactly one argument is
		// rewritten as a normalized PairNode of owner and argument.
		if (Token == AppGlobals.Session.FinalSeed && Arguments != null && Arguments.Length == 1)
		{
			PairNode ctor = new PairNode(Owner, Arguments[0]); return ctor.Normalize();
		}
		Owner = Owner.Normalize(); if (Arguments != null)
		{
			int signature = DecodeState.GetSignatureIndex(Token);
			BlockKind kind = DecodeState.CurrentKind;
			for (int i = 0; i < Arguments.Length; ++ i)
			{
				// Each argument is rebound using the declaration kind, the value derived from
				// Token and the argument's position before its final normalization.
				DataType argExpr = Arguments[i].Rebind(DecodeState.GetArgumentType(kind, signature, i));
				argExpr = DecodeState.Simplify(argExpr);
				Arguments[i] = argExpr.NormalizeFinal();
			}
		}
		return this;
	}
}
