/*
 * Holds a method call node: a target expression, a resolved member token and an optional argument
 * array. It is written as the target followed by the arguments between bracket tokens, separated
 * by list separators.
 */
using System;

internal class MethodCallNode : DataType
{
    internal DataType Target;

    internal uint Token;

    internal DataType[] Arguments;

    internal MethodCallNode() { }

    /// <summary>
    /// The target passes through MemberNameCache.GetMemberTarget and the token through
    /// Converter.Resolve before either is stored.
    /// </summary>
    internal MethodCallNode(DataType target, uint token, DataType[] arguments) { Target = MemberNameCache.GetMemberTarget(target, token); Token = Converter.Resolve(token); Arguments = arguments; }

    internal override NodeKind Type { get { return NodeKind.MethodCall; } }

    internal override bool IsReference { get { return true; } }

    internal override void Emit(CodeWriter writer)
    {
        Target.Emit(writer);

        writer.Add(SyntaxTokens.BracketOpen);

        // When Arguments is null the brackets are still written, giving the same empty list as
        // zero arguments.
        if (Arguments != null)
        {
            for (int index = 0; index < Arguments.Length; index++)
            {
                if (index > 0)
                {
                    writer.Add(SyntaxTokens.ListSeparatorTrailingSpace);
                }
                Arguments[index].Emit(writer);
            }
        }

        writer.Add(SyntaxTokens.BracketClose);
    }

    internal override void SerializeBody(Writer writer)
    {
        // call target
        Target.Serialize(writer);

        // call point
        writer.Write(Token);

        // A marker byte tells null Arguments (0) from an array (1, then a ushort count). An empty
        // array is written as 1 with count 0 and reads back as an empty array, not null.
        if (Arguments == null)
        {
            // no parameters
            writer.Write((byte)0);
        }
        else
        {
            // have parameters
            writer.Write((byte)1);
            writer.Write((ushort)Arguments.Length);
            for (int index = 0; index < Arguments.Length; index++)
            {
                Arguments[index].Serialize(writer);
            }
        }
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        Target = NodeFactory.ReadExpressionNode(reader);
        Token = reader.ReadUInt32();

        byte marker = reader.ReadByte();
        // Any marker other than 1 leaves Arguments null.
        if (marker == 1)
        {
            int count = reader.ReadUInt16();
            Arguments = new DataType[count];
            for (int index = 0; index < count; index++)
            {
                Arguments[index] = NodeFactory.ReadExpressionNode(reader);
            }
        }
    }

    internal override DataType Normalize()
    {
        // The target is normalized directly, without DecodeState.Simplify.
        Target = Target.Normalize();

        if (Arguments != null)
        {
            // Each argument is rebound by its position against the signature from Token, then
            // passed through DecodeState.Simplify before final normalization.
            int signature = DecodeState.GetSignatureIndex(Token);

            // Kind and signature are fetched once before the loop and reused for every argument
            // index.
            BlockKind kind = DecodeState.CurrentKind;
            for (int index = 0; index < Arguments.Length; index++)
            {
                DataType argument = Arguments[index].Rebind(DecodeState.GetArgumentType(kind, signature, index));
                argument = DecodeState.Simplify(argument);
                Arguments[index] = argument.NormalizeFinal();
            }
        }

        return this;
    }
}
