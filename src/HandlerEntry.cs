using System;

internal partial class HandlerEntry
{
    internal byte Flags;
    internal int Offset;
    internal uint Hash;
    internal IEmitItem Target;
    internal Token jc;

    internal HandlerEntry(byte x, int y, Token Verb, IEmitItem verbDirection)
    {
        this.Flags = x;
        Offset = y;
        // Hash is computed only here; later changes to Flags or Offset leave it unchanged.
        Hash = NodeUtil.MakeKey(x, y);
        jc = Verb;
        Target = verbDirection;
    }
}
