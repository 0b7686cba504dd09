/// <summary>
/// Tree item for a MethodDefsTable record. Name reads and writes through the shared string store.
/// </summary>
class ModelNode : TreeItem
{
    internal EntryTable.EntryRecord Definition;

    internal override string Name
    {
        get
        {
            return AppGlobals.NamePool.GetAt(Definition.ResourceId);
        }

        set
        {
            AppGlobals.NamePool.SetAt(Definition.ResourceId, value);
        }
    }

    internal override TreeItemKind Kind
    {
        get
        {
            return TreeItemKind.ea;
        }
    }

    internal override int ImageIndex
    {
        get
        {
            // Flags are tested in this order, 512 then 64 then 16, and the first match picks the
            // icon.
            if (Definition.IsPInvoke())
            {
                return Icons.ImageIndex9;
            }

            if (Definition.IsVirtual())
            {
                return Icons.ImageIndex35;
            }

            if (Definition.IsStatic())
            {
                return Icons.ImageIndex27;
            }

            return Icons.ImageIndex16;
        }
    }

    internal override void Save(Writer writer)
    {
        // Only the table index is saved. The record itself comes from MethodDefsTable on load.
        writer.Write(Definition.EntryIndex);
    }

    internal override void Load(InputStream input)
    {
        int index = input.ReadInt32();
        // MethodDefsTable must already be loaded before the tree is. The record is then linked back
        // to this node.
        Definition = ResourceTable.MethodDefsTable.entries[index] as EntryTable.EntryRecord;
        ((RecordItem)Definition).Node = this;
    }

    internal override bool IsPersistent
    {
        get
        {
            return true;
        }
    }

    internal override bool IsBound
    {
        get
        {
            // Bound whenever the parent is not a NullNode.
            return !(Parent is NullNode);
        }
    }

    internal override bool IsRelevant
    {
        get
        {
            return IsBound;
        }
    }

    internal override bool IsModifiable
    {
        get
        {
            return true;
        }
    }

    internal override bool Activate()
    {
        MethodWriter.EmitHeader(this, Context, Definition);
        return true;
    }

    internal override void EmitEntry(CodeWriter writer)
    {
        MethodWriter.EmitFull(this, writer, Definition);
    }

    internal override void EmitBody(CodeWriter writer)
    {
        MethodWriter.EmitShort(this, writer, Definition);
    }

    internal override void EmitExit(CodeWriter writer)
    {
        MethodWriter.EmitSynced(this, writer, Definition);
    }
}
