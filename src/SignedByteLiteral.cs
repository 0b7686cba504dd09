/// <summary>
/// Holds an sbyte with its position and owner and writes it as one token, in decimal by default or
/// after Prefix.Hex when DisplayOptions.HexValues is set.
/// </summary>
class SignedByteLiteral : BranchBase
{
    internal sbyte Value;

    internal SignedByteLiteral(int position, Owner owner, sbyte value)
    {
        offset = position;
        this.owner = owner;
        this.Value = value;
    }

    internal override void EmitJump(CodeWriter writer)
    {
        if (DisplayOptions.HexValues)
        {
            // Hex uses the byte's two's complement, so -1 is written as FF after the prefix.
            writer.Add(new ResourceName(Prefix.Hex + this.Value.ToString("X")));
        }
        else
        {
            writer.Add(new ResourceName(this.Value.ToString()));
        }
    }
}
