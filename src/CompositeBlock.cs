/*
 * A branch statement node that pairs a Left and a Right expression and owns a list of child
 * statements. Emit writes a keyword, then a parenthesised header holding a declaration type from
 * the attributes table and Left = Right, then the children indented inside braces. SerializeBody
 * writes Left, Right and the optional child list in that order, and DeserializeBody reads them
 * back in the same order. Normalize touches only Left and Right and leaves the children as they
 * are.
 */
using System;

internal class CompositeBlock : CodeNode
{
    internal DataType Left;
    internal DataType Right;

    /// <summary>
    /// Stays null until AddSubNode or a read-back with marker 1 creates it. While it is null,
    /// ChildNodes returns null and no child lines are emitted.
    /// </summary>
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

    internal override void EmitBody(CodeWriter writer)
    {
        // Left must be an IndexNode. Its Value, offset by CurrentMethod.Extent, selects the AttributesTable entry.
        IndexNode index = Left as IndexNode;
        // The row is Extent plus the index value. For example, Extent 10 and Value 3 read entry
        // 13.
        AttributeTable.AttributeEntry entry = ResourceTable.AttributesTable.entries[AppGlobals.CurrentMethod.Extent + index.Value] as AttributeTable.AttributeEntry;
        writer.BeginLine(Keywords._45);
        writer.Add(SyntaxTokens.ParenOpen);

        IlWriter.WriteDeclarationType(writer, entry.Kind, entry.TypeRow, entry.Modifiers);

        Left.Emit(writer);
        writer.Add(SyntaxTokens.AssignOperatorPadded);

        Right.Emit(writer);
        writer.Add(SyntaxTokens.ParenClose);

        writer.BeginLine(SyntaxTokens.BlockOpen);
        if (children != null)
        {
            // Children are written one level deeper and the level is restored afterwards, so the
            // closing brace lines up with the keyword line.
            writer.IndentLevel++;
            for (int position = 0; position < children.Count; position++)
            {
                CodeNode child = children[position] as CodeNode;
                child.Emit(writer);
            }
            writer.IndentLevel--;
        }
        writer.BeginLine(SyntaxTokens.BlockClose);
    }

    internal override void SerializeBody(Writer writer)
    {
        Left.Serialize(writer);
        Right.Serialize(writer);

        // A marker byte tells DeserializeBody whether a list follows: 1 is followed by a ushort
        // count and the children, and 0 means there is no list.
        if (children != null)
        {
            writer.Write((byte)1);
            writer.Write((ushort)children.Count);
            for (int position = 0; position < children.Count; position++)
            {
                CodeNode child = children[position] as CodeNode;
                child.Serialize(writer);
            }
        }
        else
        {
            writer.Write((byte)0);
        }
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        Left = NodeFactory.ReadExpressionNode(reader);
        Right = NodeFactory.ReadExpressionNode(reader);

        // Any marker other than 1 leaves children null, matching the 0 that SerializeBody writes
        // for a missing list. A marker of 1 with a count of 0 gives an empty list.
        byte marker = reader.ReadByte();
        if (marker == 1)
        {
            children = new System.Collections.ArrayList();
            int count = reader.ReadUInt16();
            for (int position = 0; position < count; position++)
            {
                CodeNode child = NodeFactory.ReadStatement(reader);
                children.Add(child);
            }
        }
    }

    internal override CodeNode Normalize()
    {
        Left = Left.NormalizeFinal();
        Right = Right.NormalizeFinal();

        return this;
    }
}
