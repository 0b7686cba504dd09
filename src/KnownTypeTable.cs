using System;
using System.Collections;

internal partial class KnownTypeTable
{
    internal IEmitItem CurrentTarget;
    internal Token FoundKind;
    /// <summary>
    /// Keyed by the boxed int offset; Hashtable.Add throws ArgumentException on a duplicate key.
    /// </summary>
    private Hashtable entries = new Hashtable();

    internal void Add(byte x, int y, Token kind, IEmitItem keyword)
    {
        var value = new HandlerEntry(x, y, kind, keyword);

        entries.Add(y, value);
    }

    private void AddEntry(int x, HandlerEntry y)
    {
        entries.Add(x, y);
    }

    /// <summary>
    /// On a hit, copies the entry's target and token into CurrentTarget and FoundKind. On a miss, both
    /// keep their earlier values.
    /// </summary>
    internal bool TryGetEntry(int x)
    {
        if (entries.ContainsKey(x))
        {
            var entry = entries[x] as HandlerEntry;

            CurrentTarget = entry.Target;
            FoundKind = entry.Kind;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Linear scan. If several entries share a hash, Hashtable enumeration order decides which one
    /// is returned. Token.NoMatch is returned when none match.
    /// </summary>
    internal Token FindByHash(uint hash)
    {
        foreach (object key in entries.Keys)
        {
            var entry = entries[key] as HandlerEntry;

            if (entry.Hash == hash)
                return entry.Kind;
        }

        return Token.NoMatch;
    }

    /// <summary>
    /// The write order must match Load exactly. It differs from declaration order, so change both
    /// methods together.
    /// </summary>
    internal void Save(Writer x)
    {
        x.Write(HeaderIndex);
        x.Write(HeaderSeed);
        x.Write(ParentIndex);
        x.Write(ParentSeed);
        x.Write(this.ChildIndex);
        x.Write(this.NextIndex);
        x.Write(this.PrevIndex);
        x.Write(this.FirstIndex);
        x.Write(this.LastIndex);
        x.Write(this.RootIndex);
        x.Write(this.StartIndex);
        x.Write(this.EndIndex);
        x.Write(StartSeed);
        x.Write(EndSeed);
        x.Write(this.MidIndex);
        x.Write(MidSeed);
        x.Write(TailSeed);
        x.Write(this.TailIndex);
        x.Write(this.ExtraIndex);
        x.Write(ExtraSeed);
        x.Write(AltSeed);
        x.Write(this.AltIndex);
        x.Write(FinalSeed);
        x.Write(entries.Count);

        foreach (object key in entries.Keys)
        {
            var entry = entries[key] as HandlerEntry;
            // Per entry: key, flags, offset, token byte, then target text. Load rebuilds the
            // target from that text.
            x.Write((int) key);
            x.Write(entry.Flags);
            x.Write(entry.Offset);
            // Only the low byte is kept, so token values must stay below 256 to round-trip.
            x.Write((byte) entry.Kind);
            x.Write(entry.Target.ToString());
        }
    }

    internal void Load(InputStream x)
    {
        HeaderIndex = x.ReadInt32();
        HeaderSeed = x.ReadUInt32();
        ParentIndex = x.ReadInt32();
        ParentSeed = x.ReadUInt32();
        this.ChildIndex = x.ReadInt32();
        this.NextIndex = x.ReadInt32();
        this.PrevIndex = x.ReadInt32();
        this.FirstIndex = x.ReadInt32();
        this.LastIndex = x.ReadInt32();
        this.RootIndex = x.ReadInt32();
        this.StartIndex = x.ReadInt32();
        this.EndIndex = x.ReadInt32();
        StartSeed = x.ReadUInt32();
        EndSeed = x.ReadUInt32();
        this.MidIndex = x.ReadInt32();
        MidSeed = x.ReadUInt32();
        TailSeed = x.ReadUInt32();
        this.TailIndex = x.ReadInt32();
        this.ExtraIndex = x.ReadInt32();
        ExtraSeed = x.ReadUInt32();
        AltSeed = x.ReadUInt32();
        this.AltIndex = x.ReadInt32();
        FinalSeed = x.ReadUInt32();

        // Loaded entries are added to whatever the table already holds, so a key already present
        // makes AddEntry throw.
        var count = x.ReadInt32();

        for (var i = 0; i < count; i++)
        {
            var key = x.ReadInt32();
            var flags = x.ReadByte();
            var offset = x.ReadInt32();
            Token kind = (Token) x.ReadByte();
            var keywordText = x.ReadString();
            var entry = new HandlerEntry(flags, offset, kind, Keywords.FromText(keywordText));

            AddEntry(key, entry);
        }
    }

    /// <summary>
    /// These defaults hold until Load overwrites every one of them.
    /// </summary>
    internal int HeaderIndex = -1;
    internal uint HeaderSeed = 25361832U;
    internal int ParentIndex = -1;
    internal uint ParentSeed = 25361832U;
    internal int ChildIndex = -1;
    internal int NextIndex = -1;
    internal int PrevIndex = -1;
    internal int FirstIndex = -1;
    internal int LastIndex = -1;
    internal int RootIndex = -1;
    internal int StartIndex = -1;
    internal int EndIndex = -1;
    internal uint StartSeed = 25361832U;
    internal uint EndSeed = 25361832U;
    internal int MidIndex = -1;
    internal uint MidSeed = 25361832U;
    internal uint TailSeed = 25361832U;
    internal int TailIndex = -1;
    internal int ExtraIndex = -1;
    internal uint ExtraSeed = 25361832U;
    internal uint AltSeed = 25361832U;
    internal int AltIndex = -1;
    internal uint FinalSeed = 25361832U;
}
