/// <summary>
/// A statement node that wraps a boolean expression and a target node. It prints as an if over the
/// expression, followed by a keyword and the target's header. Its Parent is the target, which
/// OnDetach and OnReplace overwrite with the node they receive. Normalize rebinds the expression as
/// a boolean, then simplifies it and finalizes it.
/// </summary>
internal class SelectedEntry : CodeNode
{
    internal DataType innerExpression;
    internal CodeNode wrappedParent;
    internal EntryMode mode;

    internal SelectedEntry()
    {
    }

    internal SelectedEntry(DataType expression, EntryMode entryMode)
    {
        innerExpression = expression;
        mode = entryMode;
    }

    internal override ElementKind Type
    {
        get
        {
            return ElementKind.Selected;
        }
    }

    internal override CodeNode Parent
    {
        get
        {
            return wrappedParent;
        }
    }

    internal override void OnDetach(CodeNode node)
    {
        wrappedParent = node;
    }

    internal override void OnReplace(CodeNode oldNode, CodeNode newNode)
    {
        wrappedParent = newNode;
    }

    internal override void EmitBody(CodeWriter writer)
    {
        writer.StartLine(Keywords.If);
        writer.Append(SyntaxTokens.ParenOpen);
        this.innerExpression.Emit(writer);
        writer.Append(SyntaxTokens.ParenClose);
        writer.Append(KnownNames.NoneValue);
        writer.Append(Keywords.ConditionalGoto);
        wrappedParent.EmitHeader(writer);
        writer.Append(SyntaxTokens.StatementEnd);
    }

    internal override void SerializeBody(Writer writer)
    {
        this.innerExpression.Serialize(writer);
        writer.Write((byte)mode);
        // Only the target's stamp is written, so wrappedParent must be set before serializing.
        writer.Write(wrappedParent.stamp);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        this.innerExpression = NodeFactory.ReadDataType(reader);
        mode = (EntryMode)reader.ReadByte();
        ushort id = reader.ReadUInt16();
        // The node is added to orphans and the target id to primaryMap in the same call;
        // wrappedParent stays unset here.
        CodeNode.NodeRegistry.orphans.Add(this);
        CodeNode.NodeRegistry.primaryMap.Add(id);
    }

    internal override CodeNode Normalize()
    {
        // Kind15 is the kind ValueKindResolver gives to Boolean, so the expression is handled as a
        // boolean before it is simplified.
        this.innerExpression = this.innerExpression.Rebind(Token.Kind15);
        this.innerExpression = DecodeState.Simplify(this.innerExpression);
        this.innerExpression = this.innerExpression.NormalizeFinal();
        return this;
    }
}
