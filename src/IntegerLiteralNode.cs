/// <summary>
/// Writes Value as a name token: as uppercase hex after Prefix.Hex when HexValues is on, for
/// example 255 gives "FF", and as decimal otherwise.
/// </summary>
internal class IntegerLiteralNode : BranchBase {
    internal long Value;

    internal IntegerLiteralNode(int position, Owner owner, long value) {
        offset = position;
        this.owner = owner;
        this.Value = value;
    }

    internal override void EmitJump(CodeWriter writer) {
        if (DisplayOptions.HexValues) writer.Add(new ResourceName(Prefix.Hex + this.Value.ToString("X"))); else
        writer.Add(new ResourceName(this.Value.ToString()));
    }
}
