using System.Collections;

/// <summary>
/// The fields of the module (section 5 of the records). Rows are numbered from 1 in metadata
/// order; each row keeps its name, its raw field attributes, its signature and the type the
/// signature decodes to, and the run of custom attributes that belong to it.
/// </summary>
internal class Layout : ResourceTable
{
    internal Layout(RecordContext context) : base(context)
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
            Layout.FieldRow row = entries[i] as Layout.FieldRow;
            writer.Write(row.Flags);
            writer.Write(row.NameIndex);
            writer.Write(row.Signature);
            writer.Write((byte)row.SourceId);
            writer.Write(row.Position);
            writer.Write(row.Modifiers);
            writer.Write(row.AttributeCount);
            writer.Write(row.AttributeStart);
            writer.Write((byte)row.ConstantKind);
            writer.Write(row.ConstantIndex);
        }
    }

    internal override void ReadTable(InputStream input)
    {
        int count = input.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            Layout.FieldRow row = new Layout.FieldRow();
            // Numbered from 1, like the rows read from the metadata.
            row.Number = i + 1;
            row.Flags = input.ReadUInt16();
            row.NameIndex = input.ReadInt32();
            row.Signature = input.ReadInt32();
            row.SourceId = (Token)input.ReadByte();
            row.Position = input.ReadInt32();
            row.Modifiers = input.ReadByte();
            row.AttributeCount = input.ReadInt16();
            row.AttributeStart = input.ReadInt32();
            row.ConstantKind = (Token)input.ReadByte();
            row.ConstantIndex = input.ReadInt32();
            entries.Add(row);
        }
    }

    /// <summary>
    /// Copies the field attributes that PairTableSection.Build collected, by row number.
    /// </summary>
    internal void ApplyFlags(LookupTables tables)
    {
        ushort[] flags = tables.Flags;
        for (int i = 1; i < entries.Count; i++)
        {
            (entries[i] as Layout.FieldRow).Flags = flags[i];
        }
    }

    internal class FieldRow : RecordItem
    {
        internal int Number;
        internal ushort Flags;
        internal int NameIndex;
        internal int Signature;
        // The field's type: its kind, its row in the table of that kind and its modifiers.
        internal Token SourceId;
        internal int Position;
        internal byte Modifiers;
        internal short AttributeCount;
        internal int AttributeStart;
        // The default value: its kind (a Token ...Value kind, or RawSignature for RVA data) and its
        // row in the table of that kind (see ModuleRewriter.ReadConstants).
        internal Token ConstantKind;
        internal int ConstantIndex;

        internal bool IsStaticField()
        {
            return (Flags & 16) != 0;
        }

        internal bool IsLiteral()
        {
            return (Flags & 64) != 0;
        }

        internal bool IsSpecial()
        {
            return (Flags & 512) != 0;
        }

        internal bool HasDefault()
        {
            return (Flags & 32768) != 0;
        }

        /// <summary>
        /// The field's own segment, then whatever its type generates for the qualifying part.
        /// </summary>
        internal void WriteSegments(CodeWriter writer, SegmentList segments, bool full)
        {
            segments.Add(new FieldNameSegment(base.Node));
            base.Node.Parent.TryGenerate(writer, segments, full);
        }

        internal void WriteName(NameBuilder builder, bool full)
        {
            builder.Push(AppGlobals.NamePool.GetAt(NameIndex));
            if (base.Node != null)
            {
                base.Node.Parent.TryRender(builder, full);
            }
        }
    }
}
