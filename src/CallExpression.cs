/*
 * Models a method call made on an owner expression, with an optional argument list. It writes the
 * call out as source text and serializes it to bytes; DeserializeBody must read those bytes field
 * for field in the same order. Normalize either replaces one special call with a PairNode or binds
 * each argument to its parameter type.
 */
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
		// Owner is not expr itself but whatever MemberNameCache.GetMemberTarget returns for expr
		// and the slot.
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
	internal override void Emit(CodeWriter writer)
	{
		Owner.Emit(writer);
		writer.Write(SyntaxTokens.SyntaxToken13);
		SessionState.WriteMethodName(writer, Token);
		writer.Write(SyntaxTokens.ParenOpen);
		// A null argument list and an empty array both produce "()" here, but SerializeBody writes
		// them differently.
		if (Arguments != null)
		{
			for (int i = 0; i < Arguments.Length; ++ i)
			{
				if (i > 0)
					writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
				Arguments[i].Emit(writer);
			}
		}
		writer.Write(SyntaxTokens.ParenClose);
	}

	internal override void SerializeBody(Writer writer)
	{
		// Byte layout is the owner node, a 4-byte token and a flag byte. When the flag is 1, a
		// ushort count and each argument follow, so the count is cut to its low 16 bits.
		Owner.Serialize(writer); writer.Write (Token); if (Arguments == null)
		{
			writer.Write ((byte)0);
		}
		else
		{
			writer.Write ((byte)1); writer.Write ((ushort)Arguments.Length); for (int i = 0; i < Arguments.Length; ++ i) Arguments[i].Serialize(writer);
		}
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		// Any flag other than 1 leaves Arguments untouched, which is null for a node built by the
		// default constructor.
		Owner = NodeFactory.ReadExpressionNode(reader); Token = reader.ReadUInt32(); byte hasArguments = reader.ReadByte(); if (hasArguments == 1)
		{
			int count = reader.ReadUInt16(); Arguments = new DataType[count]; for (int i = 0; i < count; ++ i) Arguments[i] = NodeFactory.ReadExpressionNode(reader);
		}
	}

	internal override DataType Normalize()
	{
		// A call whose Token equals the session's FinalSeed and has exactly one argument becomes a
		// PairNode of owner and argument. That PairNode is normalized instead, without normalizing
		// Owner here first.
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
				// Argument i is bound to parameter type i of the signature found from Token in the
				// current block kind, so the third argument uses index 2. It is then simplified
				// and finalized.
				DataType argExpr = Arguments[i].Rebind(DecodeState.GetArgumentType(kind, signature, i));
				argExpr = DecodeState.Simplify(argExpr);
				Arguments[i] = argExpr.NormalizeFinal();
			}
		}
		return this;
	}
}
