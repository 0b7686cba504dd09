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

    internal override void EmitBody(CodeWriter writer)
    {
        writer.LineBreak();

        // Each child is followed by a separator token, and the trailer by a closing token, so an
        // empty Targets still emits the trailer.
        for (var i = 0; i < this.Targets.Length; i++)
        {
            this.Targets[i].Emit(writer);
            writer.Add(SyntaxTokens.AssignOperatorPadded);
        }

        Value.Emit(writer);
        writer.Add(SyntaxTokens.StatementEnd);
    }

    internal override void SerializeBody(Writer writer)
    {
        // The count is written as a ushort, matching ReadUInt16 below; the cast truncates counts
        // above 65535.
        writer.Write((ushort) this.Targets.Length);

        for (var i = 0; i < this.Targets.Length; i++) this.Targets[i].Serialize(writer);

        Value.Serialize(writer);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        var count = reader.ReadUInt16();

        this.Targets = new DataType[count];
        for (var i = 0; i < count; i++) this.Targets[i] = NodeFactory.ReadExpressionNode(reader);

        Value = NodeFactory.ReadExpressionNode(reader);
    }

    internal override CodeNode Normalize()
    {
        // Each child is replaced in place by its normalized form, and the same node is returned.
        for (var i = 0; i < this.Targets.Length; i++)
            this.Targets[i] = this.Targets[i].NormalizeFinal();

        Value = Value.NormalizeFinal();
        return this;
    }
}
