/*
 * Record that pairs flags and an offset with a kind token and a target item.
 */
using System;

internal partial class HandlerEntry
{
    internal byte Flags;
    internal int Offset;
    internal uint Hash;
    internal IEmitItem Target;
    internal Token Kind;

    internal HandlerEntry(byte flags, int offset, Token kind, IEmitItem keyword)
    {
        this.Flags = flags;
        Offset = offset;
        // Hash is computed only here, so later changes to Flags or Offset leave it unchanged.
        Hash = NodeUtil.MakeKey(flags, offset);
        Kind = kind;
        Target = keyword;
    }
}
