/// <summary>
/// An expression node that writes the New keyword, a prefix built by Flags.WritePrefix from Marker
/// and Index, its operands between brackets, then Flags.Emitter. Serialization writes Marker as one
/// byte, Index, a 16-bit operand count and each operand in stored order, and DeserializeBody reads
/// them back in that order. Normalize simplifies, then normalizes, each operand in place.
/// </summary>
class BlockNode : DataType
{
    internal Token Marker;
    internal int Index;
    /// <summary>
    /// Created at declaration so that an instance made with the parameterless constructor can have
    /// DeserializeBody append to it.
    /// </summary>
    internal System.Collections.ArrayList Operands = new System.Collections.ArrayList();
    internal BlockNode()
    {
    }
    internal BlockNode(Token marker, int index)
    {
        Operands = new System.Collections.ArrayList();
        Marker = marker;
        Index = index;
    }
    internal void AddOperand(DataType operand)
    {
        Operands.Add(operand);
    }
    internal override NodeKind Type
    {
        get
        {
            return (NodeKind)49;
        }
    }
    internal override void Emit(CodeWriter writer)
    {
        writer.Write(Keywords.New);
        Flags.WritePrefix(writer, Marker, Index);
        writer.Write(SyntaxTokens.BracketOpen);
        // Operands are written last-added first: with a, b and c added in that order, the output
        // lists c, b, a.
        int last = Operands.Count - 1;
        for (int i = 0; i < Operands.Count; i++)
        {
            if (i > 0)
            {
                writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
            }
            DataType operand = Operands[last - i] as DataType;
            operand.Emit(writer);
        }
        writer.Write(SyntaxTokens.BracketClose);
        writer.Write(Flags.Emitter);
    }
    internal override void SerializeBody(Writer writer)
    {
        writer.Write((byte)Marker);
        writer.Write(Index);
        // The count is written as 16 bits, and DeserializeBody reads it back as a ushort.
        writer.Write((ushort)Operands.Count);
        for (int i = 0; i < Operands.Count; i++)
        {
            DataType operand = Operands[i] as DataType;
            operand.Serialize(writer);
        }
    }
    internal override void DeserializeBody(ByteReader reader)
    {
        Marker = (Token)reader.ReadByte();
        Index = reader.ReadInt32();
        // The count is read once, before the loop, and each operand is appended to the existing
        // list.
        for (int count = reader.ReadUInt16(), i = 0; i < count; i++)
        {
            Operands.Add(NodeFactory.ReadNode(reader));
        }
    }
    internal override DataType Normalize()
    {
        for (int i = 0; i < Operands.Count; i++)
        {
            DataType operand = DecodeState.Simplify(Operands[i] as DataType);
            Operands[i] = operand.Normalize();
        }
        return this;
    }
}
