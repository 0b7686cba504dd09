using System;
using System.Windows.Forms;

internal partial class ArrayTypeSpec : DataType
{
    /// <summary>
    /// Expressions being evaluated.
    /// </summary>
    internal DataType[] Elements;
    /// <summary>
    /// Set only by NormalizeFinal. Plain Normalize leaves it unchanged.
    /// </summary>
    internal bool isFinal;

    internal ArrayTypeSpec ()
    {
    }

    /// <summary>
    /// Public constructor providing initial values.
    /// </summary>
    internal ArrayTypeSpec (
        BinaryOperator[] kinds  , 
        DataType[]    elements  ) 
    {
        Elements = elements;
        // Kinds are kept separately from elements. Normalization never touches them.
        Operators = kinds;
    }
    
    internal override NodeKind Type 
    {
        get{ return NodeKind.AssignmentChain; }     
    }

    /// <summary>
    /// Each element is decoded and normalized, and its slot is overwritten in place. A null
    /// Elements array throws.
    /// </summary>
    internal override DataType Normalize ()
    {
        for (int i=0; i<this.Elements.Length; i++)
        {
            this.Elements[i] = DecodeState.Simplify( this.Elements[i] ).Normalize();
        }
        return this;
    }

    internal override DataType NormalizeFinal ()
    {
        isFinal = true;
        return Normalize();
    }

    /// <summary>
    /// Operator between element i and element i + 1.
    /// </summary>
    internal BinaryOperator[] Operators;

    /// <summary>
    /// Writes the elements joined by their operators, in parentheses unless final.
    /// </summary>
    internal override void Emit (CodeWriter writer)
    {
        if (!isFinal)
            writer.Write(SyntaxTokens.ParenOpen);

        for (int i=0; i<Elements.Length; i++)
        {
            if (i > 0)
                BinaryNode.WriteOperator(writer, Operators[i - 1]);
            Elements[i].Emit(writer);
        }

        if (!isFinal)
            writer.Write(SyntaxTokens.ParenClose);
    }

    /// <summary>
    /// Element count and elements, operator count and one byte per operator, then the final flag.
    /// </summary>
    internal override void SerializeBody (Writer writer)
    {
        writer.Write((ushort)Elements.Length);
        for (int i=0; i<Elements.Length; i++)
            Elements[i].Serialize(writer);

        writer.Write((ushort)Operators.Length);
        for (int i=0; i<Operators.Length; i++)
            writer.Write((byte)Operators[i]);

        writer.Write(isFinal);
    }

    internal override void DeserializeBody (ByteReader reader)
    {
        int count = reader.ReadUInt16();
        Elements = new DataType[count];
        for (int i=0; i<count; i++)
            Elements[i] = NodeFactory.ReadExpressionNode(reader);

        count = reader.ReadUInt16();
        Operators = new BinaryOperator[count];
        for (int i=0; i<count; i++)
            Operators[i] = (BinaryOperator)reader.ReadByte();

        isFinal = reader.ReadBool();
    }
}
