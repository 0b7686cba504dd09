/// <summary>
/// Section 6 of the records: one row per by-reference type, holding the type it refers to; rows
/// as in PropertyRecordTable.
/// </summary>
internal class EventRecordTable : PropertyRecordTable
{
    internal EventRecordTable(RecordContext context) : base(context)
    {
    }
}
