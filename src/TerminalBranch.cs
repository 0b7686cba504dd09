/// <summary>
/// Branch record for an instruction at offset after which control never falls through to the next
/// instruction.
/// </summary>
internal class TerminalBranch : BranchBase
{
    internal TerminalBranch(int offset, Owner opcode)
    {
        base.offset = offset;
        base.owner = opcode;
    }

    internal override bool CanFallThrough
    {
        get
        {
            return false;
        }
    }
}
