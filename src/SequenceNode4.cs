using System;
using Collections = System.Collections;

/// <summary>
/// Multi-way branch node: child expressions plus one trailing expression, kept in the same order
/// for emit, serialize and normalize.
/// </summary>
internal class SequenceNode4 : CodeNode
{
    internal DataType[] Children;
    internal DataType Trailer;

    internal SequenceNode4()
    {
    }

    internal SequenceNode4(DataType[] x, DataType y)
    {
        this.Children = x;
        Trailer = y;
    }

    internal override ElementKind Type
    {
        get
        {
            return ElementKind.branchDefeated;
        }
    }

    internal override void EmitBody(CodeWriter x)
    {
        x._3();

        // Each child is followed by a separator token, and the trailer by a closing token, so an
        // empty Children still emits the trailer.
        for (var y = 0; y < this.Children.Length; y++)
        {
            this.Children[y].Emit(x);
            x._1(SyntaxTokens.SyntaxToken28);
        }

        Trailer.Emit(x);
        x._1(SyntaxTokens.SyntaxToken19);
    }

    internal override void SerializeBody(Writer x)
    {
        // The count is written as a ushort, matching ReadUInt16 below; the cast truncates counts
        // above 65535.
        x.Write((ushort) this.Children.Length);

        for (var y = 0; y < this.Children.Length; y++) this.Children[y].Serialize(x);

        Trailer.Serialize(x);
    }

    internal override void DeserializeBody(ByteReader x)
    {
        var num = x.ReadUInt16();

        this.Children = new DataType[num];
        for (var y = 0; y < num; y++) this.Children[y] = NodeFactory._2(x);

        Trailer = NodeFactory._2(x);
    }

    internal override CodeNode Normalize()
    {
        // Each child is replaced in place by its normalized form, and the same node is returned.
        for (var x = 0; x < this.Children.Length; x++)
            this.Children[x] = this.Children[x].NormalizeFinal();

        Trailer = Trailer.NormalizeFinal();
        return this;
    }
}
