/// <summary>
/// An expression node for an array initializer, made of an element type token and a list of element
/// nodes. Emit prints the type reference and then the elements between bracket tokens, with a list
/// separator between neighbours. SerializeBody writes the token, a presence byte, a 16-bit count
/// and then each element, and DeserializeBody reads them back in the same order. Normalize rebinds
/// each element to the token chosen for its position, then simplifies and finalizes it.
/// </summary>
internal class ArrayInitializer : DataType
{
    internal uint elementTypeToken;
    internal DataType[] elements;

    internal ArrayInitializer()
    {
    }

    internal ArrayInitializer(uint token, DataType[] items)
    {
        // The token is resolved once here; DeserializeBody reads the stored value back without
        // resolving it again.
        this.elementTypeToken = Converter.Resolve(token);
        elements = items;
    }

    internal override NodeKind Type
    {
        get
        {
            return NodeKind.ArrayInitializer;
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
        SessionState.EmitTypeReference(writer, this.elementTypeToken);
        writer.Append(SyntaxTokens.BracketOpen);
        if (elements != null)
        {
            for (int i = 0; i < elements.Length; i++)
            {
                // The separator goes before every element except the first, so an empty array
                // prints only the brackets.
                if (i > 0)
                {
                    writer.Append(SyntaxTokens.ListSeparatorTrailingSpace);
                }
                elements[i].Emit(writer);
            }
        }
        writer.Append(SyntaxTokens.BracketClose);
    }

    internal override void SerializeBody(Writer writer)
    {
        writer.Write(this.elementTypeToken);
        if (elements == null)
        {
            // A zero flag byte marks a null list; DeserializeBody then reads no count and leaves
            // elements as it was.
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write((ushort)elements.Length);
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].Serialize(writer);
        }
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        this.elementTypeToken = reader.ReadUInt32();
        byte hasElements = reader.ReadByte();
        // Any flag byte other than 1 skips the element list entirely.
        if (hasElements == 1)
        {
            int count = reader.ReadUInt16();
            elements = new DataType[count];
            for (int i = 0; i < count; i++)
            {
                elements[i] = NodeFactory.ReadDataType(reader);
            }
        }
    }

    internal override DataType Normalize()
    {
        if (elements != null)
        {
            // The element type token is decoded once; that result and the current block kind then
            // pick each element's token by its index.
            int count = DecodeState.DecodeArrayElementType(this.elementTypeToken);
            BlockKind kind = DecodeState.CurrentKind;
            for (int i = 0; i < elements.Length; i++)
            {
                DataType item = elements[i].Rebind(DecodeState.GetElementToken(kind, count, i));
                item = DecodeState.Simplify(item);
                elements[i] = item.NormalizeFinal();
            }
        }
        return this;
    }
}
