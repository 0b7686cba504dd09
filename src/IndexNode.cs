/// <summary>
/// An expression node holding a 16-bit value. It emits an item name numbered Constants.BaseIndex
/// plus that value and serializes as the bare ushort. Normalize reports the value to ScopeTracker
/// once, and only while the tracker is active; pending then turns false so later passes skip the
/// report. The node itself is always returned.
/// </summary>
internal class IndexNode : DataType
{
    internal ushort Value;
    internal bool pending = true;

    internal IndexNode()
    {
    }

    internal IndexNode(ushort offset)
    {
        this.Value = offset;
    }

    internal override NodeKind Type
    {
        get
        {
            return NodeKind.Index;
        }
    }

    internal override bool IsReference
    {
        get
        {
            return true;
        }
    }

    internal override void Emit(CodeWriter writer)
    {
        writer.Add(new ItemNameSegment(Constants.BaseIndex + this.Value));
    }

    internal override void SerializeBody(Writer writer)
    {
        writer.Write(this.Value);
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        this.Value = reader.ReadUInt16();
    }

    internal override DataType Normalize()
    {
        if (this.pending && ScopeTracker.IsActive)
        {
            ScopeTracker.RecordLocalUse(this.Value);
            this.pending = false;
        }

        return this;
    }
}
