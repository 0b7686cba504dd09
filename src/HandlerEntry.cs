using System;

internal partial class HandlerEntry
{
    internal byte Flags;
    internal int Offset;
    internal uint Hash;
    internal IEmitItem Target;
    internal Token Kind;

    internal HandlerEntry(byte x, int y, Token kind, IEmitItem keyword)
    {
        this.Flags = x;
        Offset = y;
        // Hash is computed only here; later changes to Flags or Offset leave it unchanged.
        Hash = NodeUtil.MakeKey(x, y);
        Kind = kind;
        Target = keyword;
    }
}
