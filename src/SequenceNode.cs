/// <summary>
/// An expression node made of a Head followed by bracketed Elements. Emit writes Head, then the
/// elements last-added first, with list separators between them. Serialization writes Head, a
/// 16-bit element count, then the elements in stored order, and DeserializeBody reads them back in
/// that order and appends them. Normalize normalizes Head, then simplifies and finally normalizes
/// each element in place. IsReference is always true.
/// </summary>
class SequenceNode : DataType
{
    internal DataType Head;
    internal System.Collections.ArrayList Elements = new System.Collections.ArrayList();
    internal SequenceNode()
    {
    }
    internal void AddElement(DataType element)
    {
        Elements.Add(element);
    }
    internal override NodeKind Type
    {
        get
        {
            return (NodeKind)7;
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
        Head.Emit(writer);
        writer.Write(SyntaxTokens.BracketOpen);
        int last = Elements.Count - 1;
        for (int i = 0; i < Elements.Count; i++)
        {
            if (i > 0)
            {
                writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
            }
            // Reversed order: with x then y added, the output writes y before x.
            DataType element = Elements[last - i] as DataType;
            element.Emit(writer);
        }
        writer.Write(SyntaxTokens.BracketClose);
    }
    internal override void SerializeBody(Writer writer)
    {
        Head.Serialize(writer);
        writer.Write((ushort)Elements.Count);
        for (int i = 0; i < Elements.Count; i++)
        {
            DataType element = Elements[i] as DataType;
            element.Serialize(writer);
        }
    }
    internal override void DeserializeBody(ByteReader reader)
    {
        Head = NodeFactory.ReadNode(reader);
        for (int count = reader.ReadUInt16(), i = 0; i < count; i++)
        {
            Elements.Add(NodeFactory.ReadNode(reader));
        }
    }
    internal override DataType Normalize()
    {
        Head = Head.Normalize();
        for (int i = 0; i < Elements.Count; i++)
        {
            DataType element = DecodeState.Simplify(Elements[i] as DataType);
            // Each element goes through DecodeState.Simplify before NormalizeFinal, and the result
            // replaces it in the list.
            Elements[i] = element.NormalizeFinal();
        }
        return this;
    }
}
