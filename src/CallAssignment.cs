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
	internal override void EmitBody(CodeWriter writer)
	{
		writer.LineBreak();
		SessionState.WriteTypeOrStaticMember(writer, Id);
		writer.Add(SyntaxTokens.BracketOpen);

		if (Arguments != null)
		{
			for (int i = 0; i < Arguments.Length - 1; i++)
			{
				if (i > 0)
					writer.Add(SyntaxTokens.ListSeparatorTrailingSpace);

				Arguments[i].Emit(writer);
			}
		}

		writer.Add(SyntaxTokens.BracketClose);
		BinaryNode.WriteOperator(writer, Operator);

		if (Arguments != null)
			Arguments[Arguments.Length - 1].Emit(writer);

		writer.Add(SyntaxTokens.StatementEnd);
	}

	internal override void SerializeBody(Writer writer)
	{
		writer.Write(Id);

		// A flag byte tells null apart from a present array. The length is a ushort, so at most
		// 65535 arguments round-trip.
		if (Arguments == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write((ushort)Arguments.Length);
			for (int i = 0; i < Arguments.Length; i++)
				Arguments[i].Serialize(writer);
		}

		writer.Write((byte)Operator);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Id = reader.ReadUInt32();

		byte hasArguments = reader.ReadByte();

		// Any flag other than 1 leaves Arguments null.
		if (hasArguments == 1)
		{
			int count = reader.ReadUInt16();

			Arguments = new DataType[count];

			for (int i = 0; i < count; i++)
			{
				Arguments[i] = NodeFactory.ReadExpressionNode(reader);
			}
		}

		Operator = (BinaryOperator)reader.ReadByte();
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
