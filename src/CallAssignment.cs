using System;

internal partial class CallAssignment : CodeNode
{
	internal uint Id;
	internal DataType[] Arguments;
	internal BinaryOperator Operator;

	internal CallAssignment()
	{
	}

	internal CallAssignment(uint id, DataType[] arguments, BinaryOperator op)
	{
		// Id is stored after conversion, not as passed.
		Id = Converter.Resolve(id);

		Arguments = arguments;
		Operator = op;
	}

	internal override ElementKind Type
	{
		get
		{
			return ElementKind.CIL_OpCode;
		}
	}

	/// <summary>
	/// All arguments but the last sit between BracketOpen and BracketClose, separated by
	/// ListSeparatorTrailingSpace. The last follows the Operator text. Example: with three
	/// arguments, a0 and a1 go inside and a2 comes after.
	/// </summary>
	internal override void EmitBody(CodeWriter x)
	{
		x.LineBreak();
		SessionState.WriteTypeOrStaticMember(x, Id);
		x.Add(SyntaxTokens.BracketOpen);

		if (Arguments != null)
		{
			for (int i = 0; i < Arguments.Length - 1; i++)
			{
				if (i > 0)
					x.Add(SyntaxTokens.ListSeparatorTrailingSpace);

				Arguments[i].Emit(x);
			}
		}

		x.Add(SyntaxTokens.BracketClose);
		BinaryNode.WriteOperator(x, Operator);

		if (Arguments != null)
			Arguments[Arguments.Length - 1].Emit(x);

		x.Add(SyntaxTokens.StatementEnd);
	}

	internal override void SerializeBody(Writer x)
	{
		x.Write(Id);

		// A flag byte tells null apart from a present array. The length is a ushort, so at most
		// 65535 arguments round-trip.
		if (Arguments == null)
		{
			x.Write((byte)0);
		}
		else
		{
			x.Write((byte)1);
			x.Write((ushort)Arguments.Length);
			for (int i = 0; i < Arguments.Length; i++)
				Arguments[i].Serialize(x);
		}

		x.Write((byte)Operator);
	}

	internal override void DeserializeBody(ByteReader x)
	{
		Id = x.ReadUInt32();

		byte hasArguments = x.ReadByte();

		// Any flag other than 1 leaves Arguments null.
		if (hasArguments == 1)
		{
			int n = x.ReadUInt16();

			Arguments = new DataType[n];

			for (int i = 0; i < n; i++)
			{
				Arguments[i] = NodeFactory.ReadExpressionNode(x);
			}
		}

		Operator = (BinaryOperator)x.ReadByte();
	}

	/// <summary>
	/// Each argument is rebound to its position in the signature from Id. A null list (as read back
	/// for a node written without one) is left as it is.
	/// </summary>
	internal override CodeNode Normalize()
	{
		int signature = DecodeState.GetSignatureIndex(Id);
		BlockKind kind = DecodeState.CurrentKind;

		for (int i = 0; Arguments != null && i < Arguments.Length; i++)
		{
			DataType arg = Arguments[i].Rebind(DecodeState.GetArgumentType(kind, signature, i));
			arg = DecodeState.Simplify(arg);
			Arguments[i] = arg.NormalizeFinal();
		}

		return this;
	}
}
