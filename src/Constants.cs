/// <summary>
/// Static name table for one block of entries that starts at BaseIndex in the tags table. Names,
/// NameLengths, IsPending and IsWritten are indexed relative to BaseIndex.
/// </summary>
internal class Constants
{
    private static int reservedCount;
    internal static int BaseIndex;
    internal static int EntryCount;
    internal static System.Collections.Hashtable RegisteredNames = new System.Collections.Hashtable();
    internal static string[] Names;
    internal static int[] NameLengths;
    internal static byte[] NameFlagBytes;
    internal static bool[] IsPending;
    internal static bool[] IsWritten;
    private static System.Collections.ArrayList pendingGroups = new System.Collections.ArrayList();
    private static string[] reservedNames;
    private static string extraText1 = Strings._134();
    private static string extraText2 = Strings._679();
    private static string extraText3 = Strings._746();
    private static string namePrefix = Symbols.KeyChar1();
    private static System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder(100);
    private static int nameCounter;
    private static int lastIndex;
    private static int renameCount;
    private static void RegisterName(string x)
    {
        if (!RegisteredNames.ContainsKey(x))
        {
            RegisteredNames.Add(x, null);
        }
    }

    /// <summary>
    /// Gives entry x the first name, prefix plus counter, that is neither reserved nor already in
    /// Names. With prefix P and counter 3 it tries P3, then P4 and so on. The name is stored
    /// through Options and in Names, and the entry is marked written.
    /// </summary>
    internal static void AssignUniqueName(int x)
    {
        string y;
        bool @as = true;
        do
        {
            y = namePrefix + nameCounter.ToString();
            if (IsNameFree(y))
            {
                @as = false;
            }
            // The counter also moves past the name that was taken, so the next call starts at the
            // following number.
            nameCounter++;
        }
        while (@as);
        renameCount++;
        lastIndex = x;
        System.Collections.ArrayList by = ResourceTable.AttributesTable.entries;
        AttributeTable.AttributeEntry @do = by[BaseIndex + x] as AttributeTable.AttributeEntry;
        AppGlobals.NamePool.SetAt(@do.Index, y);
        Names[x] = y;
        IsWritten[x] = true;
    }

    /// <summary>
    /// When exactly one entry has been renamed, it gets the bare prefix instead of prefix plus
    /// number, but only if that name is free.
    /// </summary>
    internal static void RenamePendingEntry()
    {
        if (renameCount == 1)
        {
            string x = namePrefix;
            if (IsNameFree(x))
            {
                System.Collections.ArrayList y = ResourceTable.AttributesTable.entries;
                AttributeTable.AttributeEntry @as = y[BaseIndex + lastIndex] as AttributeTable.AttributeEntry;
                AppGlobals.NamePool.SetAt(@as.Index, x);
                Names[lastIndex] = x;
            }
        }
        return;
    }

    /// <summary>
    /// Checks the reserved names first, then every assigned name. Null slots are skipped. Each
    /// check is linear in EntryCount.
    /// </summary>
    internal static bool IsNameFree(string x)
    {
        if (reservedCount > 0)
        {
            for (int y = 0; y < reservedCount; y++)
            {
                if (reservedNames[y] == x)
                {
                    return false;
                }
            }
        }
        for (int @as = 0; @as < EntryCount; @as++)
        {
            if (Names[@as] != null && Names[@as] == x)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Appends y to x. An underscore separates them when x ends in a digit, so "a1" with 2 gives
    /// "a1_2" rather than "a12". x must not be empty, because the last-character test throws on it.
    /// The builder is shared static state.
    /// </summary>
    internal static string BuildNameWithSuffix(string x, int y)
    {
        nameBuilder.Length = 0;
        if (char.IsDigit(x, x.Length - 1))
        {
            nameBuilder.Append(x);
            nameBuilder.Append('_');
            nameBuilder.Append(y);
        }
        else
        {
            nameBuilder.Append(x);
            nameBuilder.Append(y);
        }
        return nameBuilder.ToString();
    }

    /// <summary>
    /// For each group with at least one unwritten member, writes a blank line, the group header and
    /// the unwritten member names separated by token 15, ending with token 19. One more blank line
    /// follows the last group only if some group was written.
    /// </summary>
    internal static void EmitPendingRenames(CodeWriter x)
    {
        if (pendingGroups.Count > 0)
        {
            bool y = false;
            for (int @as = 0; @as < pendingGroups.Count; @as++)
            {
                _248 by = pendingGroups[@as] as _248;
                if (HasUnwrittenEntries(by))
                {
                    y = true;
                    x._3();
                    IlWriter._1(x, by._1, by.aab, (int)by.aac);
                    bool @do = false;
                    for (int @if = 0; @if < by.aag.Count; @if++)
                    {
                        int @in = by.aag[@if];
                        if (!IsWritten[@in])
                        {
                            if (@do)
                            {
                                x._1(SyntaxTokens.SyntaxToken15);
                            }
                            @do = true;
                            x._1(new ItemNameSegment(BaseIndex + @in));
                        }
                    }
                    x._1(SyntaxTokens.SyntaxToken19);
                }
            }
            if (y)
            {
                x._3();
            }
        }
    }

    /// <summary>
    /// Stops at the first member that is not yet written.
    /// </summary>
    private static bool HasUnwrittenEntries(_248 x)
    {
        bool y = false;
        for (int @as = 0; @as < x.aag.Count; @as++)
        {
            if (!IsWritten[x.aag[@as]])
            {
                y = true;
                break;
            }
        }
        return y;
    }

    /// <summary>
    /// Layout: Int16 entry count, one byte per entry (1 written, 0 not), Int16 group count, then
    /// each group's member count and member indices. Counts above 32767 do not fit the short casts.
    /// </summary>
    internal static void SaveNameTable(Writer x)
    {
        x.Write((short)EntryCount);
        for (int y = 0; y < EntryCount; y++)
        {
            if (IsWritten[y])
            {
                x.Write((byte)1);
            }
            else
            {
                x.Write((byte)0);
            }
        }
        x.Write((short)pendingGroups.Count);
        for (int @as = 0; @as < pendingGroups.Count; @as++)
        {
            _248 by = pendingGroups[@as] as _248;
            x.Write(by.aag.Count);
            for (int @do = 0; @do < by.aag.Count; @do++)
            {
                x.Write(by.aag[@do]);
            }
        }
    }

    /// <summary>
    /// Sets the table up for the locals of the entry about to be decompiled: their current names,
    /// nothing written yet, and one group per local type, in the order SaveNameTable and
    /// EmitPendingRenames expect.
    /// </summary>
    internal static void Prepare(EntryTable.EntryRecord x)
    {
        BaseIndex = x.Extent;
        EntryCount = x.Weight;
        Names = new string[EntryCount];
        NameLengths = new int[EntryCount];
        NameFlagBytes = new byte[EntryCount];
        IsPending = new bool[EntryCount];
        IsWritten = new bool[EntryCount];
        pendingGroups.Clear();
        nameCounter = 0;
        renameCount = 0;
        lastIndex = 0;
        System.Collections.ArrayList y = ResourceTable.AttributesTable.entries;
        for (int @as = 0; @as < EntryCount; @as++)
        {
            AttributeTable.AttributeEntry by = y[BaseIndex + @as] as AttributeTable.AttributeEntry;
            Names[@as] = AppGlobals.NamePool.GetAt(by.Index);
            NameLengths[@as] = Names[@as] == null ? 0 : Names[@as].Length;
            _248 @do = null;
            for (int @if = 0; @if < pendingGroups.Count; @if++)
            {
                _248 @in = pendingGroups[@if] as _248;
                if (@in._1 == by.Kind && @in.aab == by.Offset && @in.aac == by.Level)
                {
                    @do = @in;
                    break;
                }
            }
            if (@do == null)
            {
                @do = new _248();
                @do._1 = by.Kind;
                @do.aab = by.Offset;
                @do.aac = by.Level;
                pendingGroups.Add(@do);
            }
            @do.aag.Add((short)@as);
        }
    }

    internal static void LoadNameTable(CodeWriter x, ByteReader y, EntryTable.EntryRecord @as)
    {
        Names = new string[@as.Weight];
        System.Collections.ArrayList by = ResourceTable.AttributesTable.entries;
        BaseIndex = @as.Extent;
        for (int @do = 0; @do < @as.Weight; @do++)
        {
            AttributeTable.AttributeEntry @if = by[BaseIndex + @do] as AttributeTable.AttributeEntry;
            Names[@do] = AppGlobals.NamePool.GetAt(@if.Index);
        }
        int @in = y.ReadInt16();
        bool[] @is = new bool[@in];
        for (int @on = 0; @on < @in; @on++)
        {
            int @or = y.ReadByte();
            // Any byte other than 1 counts as not written.
            if (@or == 1)
            {
                @is[@on] = true;
            }
        }
        @in = y.ReadInt16();
        if (@in > 0)
        {
            bool @add = false;
            for (int @and = 0; @and < @in; @and++)
            {
                bool dqc = false;
                bool dqd = true;
                int dqe = y.ReadInt16();
                for (int dqf = 0; dqf < dqe; dqf++)
                {
                    int dqg = y.ReadInt16();
                    // dqg must be below the saved entry count, or this lookup throws.
                    if (!@is[dqg])
                    {
                        AttributeTable.AttributeEntry dqh = ResourceTable.AttributesTable.entries[BaseIndex + dqg] as AttributeTable.AttributeEntry;
                        // The group header comes from the first unwritten member. A group whose
                        // members are all written emits nothing.
                        if (dqd)
                        {
                            @add = true;
                            x._3();
                            IlWriter._1(x, dqh.Kind, dqh.Offset, (int)dqh.Level);
                            dqd = false;
                        }
                        else
                        {
                            x._1(SyntaxTokens.SyntaxToken15);
                        }
                        dqc = true;
                        x._1(new ItemNameSegment(BaseIndex + dqg));
                    }
                }
                if (dqc)
                {
                    x._1(SyntaxTokens.SyntaxToken19);
                }
            }
            if (@add)
            {
                x._3();
            }
        }
    }
}
