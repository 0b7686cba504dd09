/// <summary>
/// Branch that ends control flow, so the next instruction is never reached by falling through.
/// </summary>
internal class TerminalBranch : BranchBase
{
    internal TerminalBranch(int x, Owner y)
    {
        base.offset = x;
        base.owner = y;
    }

    internal override bool CanFallThrough
    {
        get
        {
            return false;
        }
    }
}
