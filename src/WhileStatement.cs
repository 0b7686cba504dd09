/*
 * Node for a while loop: a condition plus an optional list of statement children. Emit writes the
 * keyword and the condition in parentheses, then braces with the children indented one level.
 * Serialization stores the condition, a flag byte and, when the flag is set, a ushort count and
 * the children. Normalize simplifies the condition before its final normalization.
 */
using System.Collections;

internal class WhileStatement : CodeNode {
    internal DataType Inner;
    /// <summary>
    /// Null until AddSubNode first runs; a loop without a body keeps it null.
    /// </summary>
    private ArrayList children;

    internal WhileStatement() {
    }

    internal WhileStatement(DataType inner) {
        this.Inner = inner;
    }

    internal override ElementKind Type
    {
        get{ return ElementKind.KeywordBlock;}
    }

    internal override bool IsBranch
    {
        get{ return true;}
    }

    internal override bool IsLocked
    {
        get{ return true;}
    }

    internal override ArrayList ChildNodes
    {
        get{ return children;}
    }

    internal override void AddSubNode(CodeNode node) {
        if (children == null) children = new ArrayList();
        children.Add(node);
    }

    internal override void EmitBody(CodeWriter writer) {
        writer.BeginLine(Keywords.While);
        writer.Add(SyntaxTokens.ParenOpen);
        this.Inner.Emit(writer);
        writer.Add(SyntaxTokens.ParenClose);
        // The braces are emitted even with no children, giving an empty body.
        writer.BeginLine(SyntaxTokens.BlockOpen);
        if (children != null) {
            writer.NestingLevel++;
            for (int i = 0; i < children.Count; i++) {
                CodeNode child = children[i] as CodeNode;
                child.Emit(writer);
            }
            writer.NestingLevel--;
        }
        writer.BeginLine(SyntaxTokens.BlockClose);
    }

    internal override void SerializeBody(Writer writer) {
        this.Inner.Serialize(writer);
        // Flag 1 means a count and children follow, and flag 0 means none. DeserializeBody expects
        // exactly this order.
        if (children != null) {
            writer.Write((byte)1);
            writer.Write((ushort)children.Count);
            for (int i = 0; i < children.Count; i++) {
                CodeNode child = children[i] as CodeNode;
                child.Serialize(writer);
            }
        } else {
            writer.Write((byte)0);
        }
    }

    internal override void DeserializeBody(ByteReader reader) {
        this.Inner = NodeFactory.ReadExpressionNode(reader);
        byte hasChildren = reader.ReadByte();
        // Any other flag value leaves children null.
        if (hasChildren == 1) {
            children = new ArrayList();
            for (int count = reader.ReadUInt16(), i = 0; i < count; i++) {
                CodeNode child = NodeFactory.ReadStatement(reader);
                children.Add(child);
            }
        }
    }

    internal override CodeNode Normalize() {
        // Simplify runs first, so NormalizeFinal works on the simplified condition.
        this.Inner = DecodeState.Simplify(this.Inner);
        this.Inner = this.Inner.NormalizeFinal();
        return this;
    }
}
