/// <summary>
/// The type references of the module (section 3 of the records): resolution scope, name and
/// namespace, and what the rewrite learned about the referenced type.
/// </summary>
internal class TypeRefTable : ResourceTable
{
    internal TypeRefTable(RecordContext context) : base(context)
    {
    }

    /// <summary>
    /// The field order must match ReadTable exactly.
    /// </summary>
    internal override void WriteTable(Writer writer)
    {
        writer.Write(entries.Count - 1);
        for (int i = 1; i < entries.Count; i++)
        {
            TypeRefTable.TypeRefRow row = entries[i] as TypeRefTable.TypeRefRow;
            writer.Write(row.ScopeTable);
            writer.Write(row.ScopeIndex);
            writer.Write(row.NameIndex);
            writer.Write(row.NamespaceIndex);
            writer.Write(row.Flags);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        int count = input.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            TypeRefTable.TypeRefRow row = new TypeRefTable.TypeRefRow();
            row.ScopeTable = input.ReadInt32();
            row.ScopeIndex = input.ReadInt32();
            row.NameIndex = input.ReadInt32();
            row.NamespaceIndex = input.ReadInt32();
            row.Flags = input.ReadByte();
            entries.Add(row);
        }
    }

    internal class TypeRefRow
    {
        // ResolutionScope: table number (0 Module, 26 ModuleRef, 35 AssemblyRef, 1 TypeRef) and row.
        internal int ScopeTable;
        internal int ScopeIndex;
        internal int NameIndex;
        internal int NamespaceIndex;
        // 1: the type is an enum; 2: that enum is a set of flags.
        internal byte Flags;

        internal bool IsEnum()
        {
            return (Flags & 1) != 0;
        }

        internal bool IsFlagsEnum()
        {
            return (Flags & 2) != 0;
        }

        /// <summary>
        /// Pushes the name, then the enclosing type of a nested reference, or else the namespace
        /// when full names are wanted.
        /// </summary>
        internal void WriteName(NameBuilder builder, bool full)
        {
            builder.Push(AppGlobals.NamePool.GetAt(NameIndex));
            if (ScopeTable == (int)BlockKind.TypeRef)
            {
                (ResourceTable.TypeRefsTable.entries[ScopeIndex] as TypeRefTable.TypeRefRow).WriteName(builder, full);
                return;
            }
            if (full)
            {
                string namespaceName = ResourceTable.NamespacesTable[NamespaceIndex];
                if (namespaceName.Length > 0)
                {
                    builder.Push(namespaceName);
                }
            }
        }
    }
}
