/// <summary>
/// Statement node that prints an opcode followed by a comma-separated list of name = value pairs,
/// and round-trips through a byte stream. Each pair takes its name from Labels[i], shown as item
/// Constants.BaseIndex plus the label, and its value from Values[i], so EmitBody needs Values to be
/// at least as long as Labels. SerializeBody writes the token as one byte, then the position, the
/// mode, and each array behind a 16-bit count whose cast keeps only the low 16 bits.
/// DeserializeBody reads the same layout, building values through NodeFactory.ReadDataType.
/// Normalize replaces each value in place with its NormalizeFinal result and returns the same node.
/// </summary>
internal class ArrayValueNode : CodeNode
{
    internal Token Token;
    internal int Position;
    internal byte Mode;
    internal ushort[] Labels;
    internal DataType[] Values;

    internal ArrayValueNode()
    {
    }

    internal ArrayValueNode(Token token, int position, byte mode, ushort[] labels, DataType[] values)
    {
        Token = token;
        Position = position;
        Mode = mode;
        Labels = labels;
        Values = values;
    }

    internal override ElementKind Type => ElementKind.ArrayValue;

    internal override void EmitBody(CodeWriter writer)
    {
        writer.StartLine();
        IlWriter.WriteOpcode(writer, Token, Position, Mode);
        for (int i = 0; i < Labels.Length; i++)
        {
            if (i > 0)
                writer.Append(SyntaxTokens.ListSeparatorTrailingSpace);
            writer.Append(new ItemNameSegment(Constants.BaseIndex + Labels[i]));
            writer.Append(SyntaxTokens.AssignOperatorPadded);
            Values[i].Emit(writer);
        }
        writer.Append(SyntaxTokens.StatementEnd);
    }

    internal override void SerializeBody(Writer writer)
    {
        writer.Write((byte)Token);
        writer.Write(Position);
        writer.Write(Mode);
        writer.Write((ushort)Labels.Length);
        foreach (ushort label in Labels)
            writer.Write(label);
        writer.Write((ushort)Values.Length);
        foreach (DataType value in Values)
            value.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        Token = (Token)reader.ReadByte();
        Position = reader.ReadInt32();
        Mode = reader.ReadByte();

        int count = reader.ReadUInt16();
        Labels = new ushort[count];
        for (int i = 0; i < count; i++)
            Labels[i] = reader.ReadUInt16();

        count = reader.ReadUInt16();
        Values = new DataType[count];
        for (int i = 0; i < count; i++)
            Values[i] = NodeFactory.ReadDataType(reader);
    }

    internal override CodeNode Normalize()
    {
        for (int i = 0; i < Values.Length; i++)
            Values[i] = Values[i].NormalizeFinal();
        return this;
    }
}
