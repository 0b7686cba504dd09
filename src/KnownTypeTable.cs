/*
 * Keeps HandlerEntry records keyed by an int, with lookup by key or by an entry's hash, and a
 * fixed block of index and seed fields that Save and Load handle together with the entries.
 * TryGetEntry reports a hit through the shared CurrentTarget and FoundKind fields rather than out
 * parameters, so callers read those fields right after it returns true. Save writes the scalar
 * fields in a fixed order, then the entry count and each entry. Load reads back that same
 * sequence, so the two lists must stay in step.
 */
using System;
using System.Collections;

internal partial class KnownTypeTable
{
    internal IEmitItem CurrentTarget;
    internal Token FoundKind;
    /// <summary>
    /// Hashtable.Add throws ArgumentException on a duplicate key, so adding a key twice fails,
    /// whether through Add or through Load.
    /// </summary>
    private Hashtable entries = new Hashtable();

    internal void Add(byte flags, int offset, Token kind, IEmitItem keyword)
    {
        var value = new HandlerEntry(flags, offset, kind, keyword);

        // The entry is keyed by its own offset, so a second entry at the same offset throws
        // instead of replacing the first.
        entries.Add(offset, value);
    }

    /// <summary>
    /// Used by Load, which keys each entry by the key saved with it rather than taking the key from
    /// its offset.
    /// </summary>
    private void AddEntry(int key, HandlerEntry entry)
    {
        entries.Add(key, entry);
    }

    /// <summary>
    /// On a hit, copies the entry's target and token into CurrentTarget and FoundKind. On a miss, both
    /// keep their earlier values.
    /// </summary>
    internal bool TryGetEntry(int key)
    {
        if (entries.ContainsKey(key))
        {
            var entry = entries[key] as HandlerEntry;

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

    internal void Save(Writer writer)
    {
        writer.Write(HeaderIndex);
        writer.Write(HeaderSeed);
        writer.Write(ParentIndex);
        writer.Write(ParentSeed);
        writer.Write(this.ChildIndex);
        writer.Write(this.NextIndex);
        writer.Write(this.PrevIndex);
        writer.Write(this.FirstIndex);
        writer.Write(this.LastIndex);
        writer.Write(this.RootIndex);
        writer.Write(this.StartIndex);
        writer.Write(this.EndIndex);
        writer.Write(StartSeed);
        writer.Write(EndSeed);
        writer.Write(this.MidIndex);
        writer.Write(MidSeed);
        writer.Write(TailSeed);
        writer.Write(this.TailIndex);
        writer.Write(this.ExtraIndex);
        writer.Write(ExtraSeed);
        writer.Write(AltSeed);
        writer.Write(this.AltIndex);
        writer.Write(FinalSeed);
        // The count comes before the entries so Load knows how many records to read. Entries are
        // written in Hashtable enumeration order, and that order does not matter because each
        // record carries its own key.
        writer.Write(entries.Count);

        foreach (object key in entries.Keys)
        {
            var entry = entries[key] as HandlerEntry;
            writer.Write((int) key);
            writer.Write(entry.Flags);
            writer.Write(entry.Offset);
            // Kind is cast to one byte, so Load's cast back restores only Token values that fit in
            // a byte.
            writer.Write((byte) entry.Kind);
            // The target is stored as text, and Load turns it back into a keyword with
            // Keywords.FromText.
            writer.Write(entry.Target.ToString());
        }
    }

    internal void Load(InputStream input)
    {
        // Reads in exactly the order Save writes. If one list changes without the other, every
        // later value is read from the wrong bytes.
        HeaderIndex = input.ReadInt32();
        HeaderSeed = input.ReadUInt32();
        ParentIndex = input.ReadInt32();
        ParentSeed = input.ReadUInt32();
        this.ChildIndex = input.ReadInt32();
        this.NextIndex = input.ReadInt32();
        this.PrevIndex = input.ReadInt32();
        this.FirstIndex = input.ReadInt32();
        this.LastIndex = input.ReadInt32();
        this.RootIndex = input.ReadInt32();
        this.StartIndex = input.ReadInt32();
        this.EndIndex = input.ReadInt32();
        StartSeed = input.ReadUInt32();
        EndSeed = input.ReadUInt32();
        this.MidIndex = input.ReadInt32();
        MidSeed = input.ReadUInt32();
        TailSeed = input.ReadUInt32();
        this.TailIndex = input.ReadInt32();
        this.ExtraIndex = input.ReadInt32();
        ExtraSeed = input.ReadUInt32();
        AltSeed = input.ReadUInt32();
        this.AltIndex = input.ReadInt32();
        FinalSeed = input.ReadUInt32();

        var count = input.ReadInt32();

        for (var i = 0; i < count; i++)
        {
            var key = input.ReadInt32();
            var flags = input.ReadByte();
            var offset = input.ReadInt32();
            Token kind = (Token) input.ReadByte();
            var keywordText = input.ReadString();
            var entry = new HandlerEntry(flags, offset, kind, Keywords.FromText(keywordText));

            AddEntry(key, entry);
        }
    }

    /// <summary>
    /// Index fields start at -1 and seed fields at one shared starting value, until code sets them
    /// or Load overwrites them.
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
