/// <summary>
/// An expression node that emits an opening parenthesis, the child, Keywords._68 when Signed is set
/// or Keywords._4 otherwise, and the type or static member for Id written through SessionState,
/// followed by a closing parenthesis. The constructor turns the given token into Id through
/// Converter.Resolve. SerializeBody writes child, Id, noParens and Signed, and DeserializeBody
/// reads them back in that order, so the two must change together. Normalize only normalizes the
/// child. NormalizeFinal first sets noParens, which stays set from then on, also across
/// serialization. Enabled is not serialized.
/// </summary>
internal class ReferenceNode : DataType
{
    internal DataType Child;
    internal uint Id;
    private bool noParens;
    internal bool Signed;
    internal bool Enabled = true;

    internal ReferenceNode()
    {
    }

    internal ReferenceNode(DataType operand, uint typeToken)
    {
        this.Child = operand;
        this.Id = Converter.Resolve(typeToken);
    }

    internal override NodeKind Type
    {
        get
        {
            return NodeKind.Reference;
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
        if (!this.noParens)
        {
            writer.Add(SyntaxTokens.ParenOpen);
        }

        this.Child.Emit(writer);

        if (Signed)
        {
            writer.Add(Keywords._68);
        }
        else
        {
            writer.Add(Keywords._4);
        }

        SessionState.WriteTypeOrStaticMember(writer, this.Id);

        if (!this.noParens)
        {
            writer.Add(SyntaxTokens.ParenClose);
        }
    }

    internal override void SerializeBody(Writer writer)
    {
        this.Child.Serialize(writer);
        writer.Write(this.Id);
        writer.Write(this.noParens);
        writer.Write(this.Signed);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        this.Child = NodeFactory.ReadExpressionNode(reader);
        this.Id = reader.ReadUInt32();
        this.noParens = reader.ReadBool();
        this.Signed = reader.ReadBool();
    }

    internal override DataType Normalize()
    {
        this.Child = this.Child.Normalize();
        return this;
    }

    internal override DataType NormalizeFinal()
    {
        this.noParens = true;
        return Normalize();
    }
}
