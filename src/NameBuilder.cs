/// <summary>
/// Formats the names of table rows either as strings or as CodeWriter segments. Each static Format
/// method resets one shared NameBuilder, lets a row push its parts into it and joins them. Each
/// Emit method clears a shared SegmentList, lets the row fill it and writes it to the writer.
/// Because shared, segments and buffer are static, each result must be taken before the next call.
/// A NameBuilder itself is a stack of string parts that ToString joins in reverse push order, with
/// separator between them.
/// </summary>
class NameBuilder
{
    private static NameBuilder shared = new NameBuilder();
    private static SegmentList segments = new SegmentList();
    private static System.Text.StringBuilder buffer = new System.Text.StringBuilder(120);
    private static string separator = Strings._688();

    /// <summary>
    /// Uses the current DisplayOptions.FullNames setting; the row fills the cleared shared segment
    /// list, which is then written to writer.
    /// </summary>
    internal static void EmitTypeName(CodeWriter writer, TableBuilder.MethodEntry type)
    {
        segments.Clear();
        type.WriteSegments(writer, segments, DisplayOptions.FullNames());
        segments.WriteTo(writer);
    }

    internal static void EmitTypeNameAt(CodeWriter writer, int index)
    {
        segments.Clear();
        (ResourceTable.TypeDefsTable.entries[index] as TableBuilder.MethodEntry).WriteSegments(writer, segments, DisplayOptions.FullNames());
        segments.WriteTo(writer);
    }

    internal static string FormatTypeName(TableBuilder.MethodEntry type)
    {
        shared.Reset();
        type.WriteName(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    /// <summary>
    /// Always formats with full names, then turns the last '.' into '+': "A.B.C" becomes "A.B+C",
    /// and a name with no dot is returned unchanged.
    /// </summary>
    internal static string FormatNestedTypeName(TableBuilder.MethodEntry type)
    {
        shared.Reset();
        type.WriteName(shared, true);
        buffer.Length = 0;
        buffer.Append(shared.ToString());
        for (int i = buffer.Length - 1; i >= 0; --i)
        {
            if (buffer[i] == '.')
            {
                buffer[i] = '+';
                break;
            }
        }
        return buffer.ToString();
    }

    /// <summary>
    /// The At variants look the row up by index in one specific table, and the entry there must be
    /// of the type it is cast to.
    /// </summary>
    internal static string FormatTypeNameAt(int index)
    {
        shared.Reset();
        (ResourceTable.TypeDefsTable.entries[index] as TableBuilder.MethodEntry).WriteName(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    internal static string FormatMemberName(TypeRefTable.TypeRefRow member)
    {
        shared.Reset();
        member.WriteName(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    internal static string FormatMemberNameAt(int index)
    {
        shared.Reset();
        (ResourceTable.TypeRefsTable.entries[index] as TypeRefTable.TypeRefRow).WriteName(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    /// <summary>
    /// Method names come from ImportsTable rows through Emit, property names from MemberRefsTable
    /// rows through EmitDefinition, and parameter names from MethodDefsTable rows through
    /// SerializeTo.
    /// </summary>
    internal static string FormatMethodName(RefTable.RefEntry entry)
    {
        shared.Reset();
        entry.Emit(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    internal static string FormatMethodNameAt(int index)
    {
        shared.Reset();
        (ResourceTable.ImportsTable.entries[index] as RefTable.RefEntry).Emit(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    internal static string FormatPropertyName(ModifierTable.ModifierEntry entry)
    {
        shared.Reset();
        entry.EmitDefinition(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    internal static string FormatPropertyNameAt(int index)
    {
        shared.Reset();
        (ResourceTable.MemberRefsTable.entries[index] as ModifierTable.ModifierEntry).EmitDefinition(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    internal static void EmitLocalName(CodeWriter writer, Layout.FieldRow local)
    {
        segments.Clear();
        local.WriteSegments(writer, segments, DisplayOptions.FullNames());
        segments.WriteTo(writer);
    }

    internal static string FormatLocalName(Layout.FieldRow local)
    {
        shared.Reset();
        local.WriteName(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    internal static string FormatLocalNameAt(int index)
    {
        shared.Reset();
        (ResourceTable.FieldsTable.entries[index] as Layout.FieldRow).WriteName(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    /// <summary>
    /// Serialize fills segments for a writer, while FormatParamName uses SerializeTo to get plain
    /// text.
    /// </summary>
    internal static void EmitParamName(CodeWriter writer, EntryTable.EntryRecord record)
    {
        segments.Clear();
        record.Serialize(writer, segments, DisplayOptions.FullNames());
        segments.WriteTo(writer);
    }

    internal static string FormatParamName(EntryTable.EntryRecord record)
    {
        shared.Reset();
        record.SerializeTo(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }

    internal static string FormatParamNameAt(int index)
    {
        shared.Reset();
        (ResourceTable.MethodDefsTable.entries[index] as EntryTable.EntryRecord).SerializeTo(shared, DisplayOptions.FullNames());
        return shared.ToString();
    }
    
    /// <summary>
    /// Per-instance state: parts is a stack of pushed strings with count of them in use, and text
    /// is reused by each ToString.
    /// </summary>
    private System.Text.StringBuilder text = new System.Text.StringBuilder(120);
    private string[] parts = new string[50];
    private int count;
    /// <summary>
    /// Reset clears HasPending; nothing in this class sets it.
    /// </summary>
    internal bool HasPending;

    internal void Reset()
    {
        count = 0;
        HasPending = false;
    }

    /// <summary>
    /// Grows by doubling when full, so the 51st push copies the 50 parts into an array of 100.
    /// </summary>
    internal void Push(string part)
    {
        if (count == parts.Length)
        {
            string[] old = parts;
            parts = new string[count * 2];
            for (int i = 0; i < old.Length; ++i)
            {
                parts[i] = old[i];
            }
        }
        parts[count] = part;
        ++count;
    }

    /// <summary>
    /// Joins parts in reverse push order with separator between them: pushing "a", "b", "c" yields
    /// "c", separator, "b", separator, "a". With no parts it returns an empty string.
    /// </summary>
    public override string ToString()
    {
        text.Length = 0;
        for (int i = 0; i < count; ++i)
        {
            if (i > 0)
            {
                text.Append(separator);
            }
            text.Append(parts[count - 1 - i]);
        }
        return text.ToString();
    }
}
