/// <summary>
/// Section 18 of the records: one row per pinned type, holding the type that is pinned; rows as in
/// PropertyRecordTable.
/// </summary>
internal class IndexRecordTable : PropertyRecordTable
{
    internal IndexRecordTable(RecordContext context) : base(context)
    {
    }
}
