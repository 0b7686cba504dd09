using System;

/// <summary>
/// Branch node with two expressions and an optional list of child statements, emitted as an
/// indented block.
/// </summary>
internal class CompositeBlock : CodeNode
{
    internal DataType Left;
    internal DataType Right;

    private System.Collections.ArrayList children;

    internal CompositeBlock() { }

    internal CompositeBlock(DataType left, DataType right) { Left = left; Right = right; }

    internal override ElementKind Type { get { return ElementKind.CompositeBlock; } }

    internal override bool IsBranch { get { return true; } }

    internal override System.Collections.ArrayList ChildNodes { get { return children; } }

    internal override void AddSubNode(CodeNode node)
    {
        if (children == null)
        {
            children = new System.Collections.ArrayList();
        }
        children.Add(node);
    }

    internal override void EmitBody(CodeWriter _writer)
    {
        // Left must be an IndexNode. Its Value, offset by CurrentMethod.Extent, selects the AttributesTable entry.
        IndexNode index = Left as IndexNode;
        AttributeTable.AttributeEntry entry = ResourceTable.AttributesTable.entries[AppGlobals.CurrentMethod.Extent + index.Value] as AttributeTable.AttributeEntry;
        _writer.BeginLine(Keywords._45);
        _writer.Add(SyntaxTokens.ParenOpen);

        IlWriter.WriteDeclarationType(_writer, entry.Kind, entry.TypeRow, entry.Modifiers);

        Left.Emit(_writer);
        _writer.Add(SyntaxTokens.AssignOperatorPadded);

        Right.Emit(_writer);
        _writer.Add(SyntaxTokens.ParenClose);

        _writer.BeginLine(SyntaxTokens.BlockOpen);
        if (children != null)
        {
            // Children go one indent level deeper, and the level is restored after them.
            _writer.IndentLevel++;
            for (int position = 0; position < children.Count; position++)
            {
                CodeNode child = children[position] as CodeNode;
                child.Emit(_writer);
            }
            _writer.IndentLevel--;
        }
        _writer.BeginLine(SyntaxTokens.BlockClose);
    }

    internal override void SerializeBody(Writer _writer)
    {
        Left.Serialize(_writer);
        Right.Serialize(_writer);

        // Layout is Left, Right, a marker byte (1 = children follow, 0 = none), a ushort count,
        // then each child. The count must stay below 65536 to round-trip.
        if (children != null)
        {
            _writer.Write((byte)1);
            _writer.Write((ushort)children.Count);
            for (int position = 0; position < children.Count; position++)
            {
                CodeNode child = children[position] as CodeNode;
                child.Serialize(_writer);
            }
        }
        else
        {
            _writer.Write((byte)0);
        }
    }

    internal override void DeserializeBody(ByteReader _reader)
    {
        Left = NodeFactory.ReadExpressionNode(_reader);
        Right = NodeFactory.ReadExpressionNode(_reader);

        // Any marker other than 1 leaves children null. An empty list written with marker 1 and
        // count 0 reads back as empty, not null.
        byte marker = _reader.ReadByte();
        if (marker == 1)
        {
            children = new System.Collections.ArrayList();
            int count = _reader.ReadUInt16();
            for (int position = 0; position < count; position++)
            {
                CodeNode child = NodeFactory.ReadStatement(_reader);
                children.Add(child);
            }
        }
    }

    /// <summary>
    /// Only the two expressions are normalized here. Children are reached by the pass that walks
    /// ChildNodes.
    /// </summary>
    internal override CodeNode Normalize()
    {
        Left = Left.NormalizeFinal();
        Right = Right.NormalizeFinal();

        return this;
    }
}
