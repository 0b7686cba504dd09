using System;
using Collections = System.Collections;

/// <summary>
/// Chained assignment (a = b = value;): target expressions plus one value, kept in the same order
/// for emit, serialize and normalize.
/// </summary>
internal class ChainedAssignment : CodeNode
{
    internal DataType[] Targets;
    internal DataType Value;

    internal ChainedAssignment()
    {
    }

    internal ChainedAssignment(DataType[] targets, DataType value)
    {
        this.Targets = targets;
        Value = value;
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
        x.LineBreak();

        // Each child is followed by a separator token, and the trailer by a closing token, so an
        // empty Targets still emits the trailer.
        for (var y = 0; y < this.Targets.Length; y++)
        {
            this.Targets[y].Emit(x);
            x.Add(SyntaxTokens.AssignOperatorPadded);
        }

        Value.Emit(x);
        x.Add(SyntaxTokens.StatementEnd);
    }

    internal override void SerializeBody(Writer x)
    {
        // The count is written as a ushort, matching ReadUInt16 below; the cast truncates counts
        // above 65535.
        x.Write((ushort) this.Targets.Length);

        for (var y = 0; y < this.Targets.Length; y++) this.Targets[y].Serialize(x);

        Value.Serialize(x);
    }

    internal override void DeserializeBody(ByteReader x)
    {
        var count = x.ReadUInt16();

        this.Targets = new DataType[count];
        for (var y = 0; y < count; y++) this.Targets[y] = NodeFactory.ReadExpressionNode(x);

        Value = NodeFactory.ReadExpressionNode(x);
    }

    internal override CodeNode Normalize()
    {
        // Each child is replaced in place by its normalized form, and the same node is returned.
        for (var x = 0; x < this.Targets.Length; x++)
            this.Targets[x] = this.Targets[x].NormalizeFinal();

        Value = Value.NormalizeFinal();
        return this;
    }
}
