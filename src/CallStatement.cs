/*
 * Statement that assigns to an indexed member: Target, the first arguments in brackets, then the
 * last argument after an assignment. The constructor resolves the target through MemberNameCache
 * and converts the signature, while deserialization stores both as read. Normalize later rebinds
 * each argument to the type DecodeState gives for its position in the signature.
 */
using System;
internal class CallStatement : CodeNode
{
	internal DataType Target;
	internal uint Signature;
	internal DataType[] Arguments;
	internal CallStatement()
	{
	}
	internal CallStatement(DataType target, uint signature, DataType[] arguments)
	{
		// GetMemberTarget receives the raw signature, before Converter.Resolve rewrites it on the
		// next line.
		this.Target = MemberNameCache.GetMemberTarget(target, signature);
		this.Signature = Converter.Resolve(signature);
		this.Arguments = arguments;
	}
	internal override ElementKind Type
	{
		get
		{
			return ElementKind.Call;
		}
	}
	internal override void EmitBody(CodeWriter writer)
	{
		writer.LineBreak();
		this.Target.Emit(writer);
		writer.Add(SyntaxTokens.BracketOpen);
		if (this.Arguments != null)
		{
			// All arguments but the last go inside the brackets. With arguments A, B and C this
			// writes Target, BracketOpen, A, the separator, B, BracketClose, the padded
			// assignment, C and StatementEnd.
			for (int i = 0; i < this.Arguments.Length - 1; i++)
			{
				if (i > 0)
				{
					writer.Add(SyntaxTokens.ListSeparatorTrailingSpace);
				}
				this.Arguments[i].Emit(writer);
			}
		}
		writer.Add(SyntaxTokens.BracketClose);
		writer.Add(SyntaxTokens.AssignOperatorPadded);
		if (this.Arguments != null)
		{
			this.Arguments[this.Arguments.Length - 1].Emit(writer);
		}
		writer.Add(SyntaxTokens.StatementEnd);
	}
	internal override void SerializeBody(Writer writer)
	{
		this.Target.Serialize(writer);
		writer.Write(this.Signature);
		// A presence byte of 0 or 1 tells the reader whether a 16-bit count and the arguments
		// follow.
		if (this.Arguments == null)
		{
			writer.Write((byte)0);
			return;
		}
		writer.Write((byte)1);
		writer.Write((ushort)this.Arguments.Length);
		for (int i = 0; i < this.Arguments.Length; i++)
		{
			this.Arguments[i].Serialize(writer);
		}
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.Target = NodeFactory.ReadExpressionNode(reader);
		this.Signature = reader.ReadUInt32();
		byte hasArguments = reader.ReadByte();
		// Any byte other than 1 leaves Arguments null.
		if (hasArguments == 1)
		{
			int count = reader.ReadUInt16();
			this.Arguments = new DataType[count];
			for (int i = 0; i < count; i++)
			{
				this.Arguments[i] = NodeFactory.ReadExpressionNode(reader);
			}
		}
	}
	internal override CodeNode Normalize()
	{
		this.Target = this.Target.Normalize();
		// Decoding the signature also sets DecodeState.CurrentKind, which is read on the next line, so
		// these two steps must keep their order.
		int signature = DecodeState.GetSignatureIndex(this.Signature);
		BlockKind kind = DecodeState.CurrentKind;
		if (this.Arguments != null)
		{
			// Argument i is rebound to the type DecodeState reports for position i of the
			// signature, then simplified, then given its final normalization.
			for (int i = 0; i < this.Arguments.Length; i++)
			{
				DataType argument = this.Arguments[i].Rebind(DecodeState.GetArgumentType(kind, signature, i));
				argument = DecodeState.Simplify(argument);
				this.Arguments[i] = argument.NormalizeFinal();
			}
		}
		return this;
	}
}
