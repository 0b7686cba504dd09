/// <summary>
/// Holds twenty-six tables of one ProjectModule as sections, each built with a reference back to
/// this context. WriteAll and ReadAll visit them in the same fixed order, Section1 to Section26.
/// Data written by WriteAll reads back with ReadAll only while both keep that order. The named
/// properties return the same section objects under other names. Sections 10, 11, 15 to 19 and 23
/// have no name.
/// </summary>
internal class RecordContext
{
  internal ProjectModule Source;
  internal StringPool Section1;
  internal TableBuilder Section2;
  internal TypeRefTable Section3;
  internal ByteRecordStore Section4;
  internal Layout Section5;
  internal EventRecordTable Section6;
  internal PropertyRecordTable Section7;
  internal EntryTable Section8;
  internal FlagRecordCollection Section9;
  internal TableSerializer Section10;
  internal RefTable Section11;
  internal ModifierTable Section12;
  internal DataRecordTable Section13;
  internal ReferenceTable Section14;
  internal SingleTable Section15;
  internal DoubleTable Section16;
  internal UintTable Section17;
  internal IndexRecordTable Section18;
  internal ULongTable Section19;
  internal ByteBlobTable Section20;
  internal AttributeTable Section21;
  internal RangeTable Section22;
  internal CustomAttributeTable Section23;
  internal LocalTable Section24;
  internal BinaryBlobCollection Section25;
  internal ProjectData Section26;

  // The sections under the names the rewrite fills them by.
  internal StringPool Namespaces { get { return this.Section1; } }
  internal TableBuilder TypeDefs { get { return this.Section2; } }
  internal TypeRefTable TypeRefs { get { return this.Section3; } }
  internal ByteRecordStore Signatures { get { return this.Section4; } }
  internal Layout Fields { get { return this.Section5; } }
  internal EventRecordTable Events { get { return this.Section6; } }
  internal PropertyRecordTable Properties { get { return this.Section7; } }
  internal EntryTable Methods { get { return this.Section8; } }
  internal FlagRecordCollection Params { get { return this.Section9; } }
  internal ModifierTable MemberRefs { get { return this.Section12; } }
  internal DataRecordTable ParamTypes { get { return this.Section13; } }
  internal ReferenceTable Descriptors { get { return this.Section14; } }
  internal ByteBlobTable Blobs { get { return this.Section20; } }
  internal AttributeTable Locals { get { return this.Section21; } }
  internal RangeTable Clauses { get { return this.Section22; } }
  internal LocalTable Layouts { get { return this.Section24; } }
  internal BinaryBlobCollection Resources { get { return this.Section25; } }
  internal ProjectData AssemblyRefs { get { return this.Section26; } }

  /// <summary>
  /// Source is assigned first, and each section is built in order. A section constructor can reach
  /// Source and the sections created before it, while later section fields are still null.
  /// </summary>
  internal RecordContext(ProjectModule source)
  {
    this.Source = source;
    this.Section1 = new StringPool(this);
    this.Section2 = new TableBuilder(this);
    this.Section3 = new TypeRefTable(this);
    this.Section4 = new ByteRecordStore(this);
    this.Section5 = new Layout(this);
    this.Section6 = new EventRecordTable(this);
    this.Section7 = new PropertyRecordTable(this);
    this.Section8 = new EntryTable(this);
    this.Section9 = new FlagRecordCollection(this);
    this.Section10 = new TableSerializer(this);
    this.Section11 = new RefTable(this);
    this.Section12 = new ModifierTable(this);
    this.Section13 = new DataRecordTable(this);
    this.Section14 = new ReferenceTable(this);
    this.Section15 = new SingleTable(this);
    this.Section16 = new DoubleTable(this);
    this.Section17 = new UintTable(this);
    this.Section18 = new IndexRecordTable(this);
    this.Section19 = new ULongTable(this);
    this.Section20 = new ByteBlobTable(this);
    this.Section21 = new AttributeTable(this);
    this.Section22 = new RangeTable(this);
    this.Section23 = new CustomAttributeTable(this);
    this.Section24 = new LocalTable(this);
    this.Section25 = new BinaryBlobCollection(this);
    this.Section26 = new ProjectData(this);
  }

  /// <summary>
  /// Nothing is written between sections, so where one section ends depends only on what its own
  /// WriteTable writes.
  /// </summary>
  internal void WriteAll(Writer writer)
  {
    this.Section1.WriteTable(writer);
    this.Section2.WriteTable(writer);
    this.Section3.WriteTable(writer);
    this.Section4.WriteTable(writer);
    this.Section5.WriteTable(writer);
    this.Section6.WriteTable(writer);
    this.Section7.WriteTable(writer);
    this.Section8.WriteTable(writer);
    this.Section9.WriteTable(writer);
    this.Section10.WriteTable(writer);
    this.Section11.WriteTable(writer);
    this.Section12.WriteTable(writer);
    this.Section13.WriteTable(writer);
    this.Section14.WriteTable(writer);
    this.Section15.WriteTable(writer);
    this.Section16.WriteTable(writer);
    this.Section17.WriteTable(writer);
    this.Section18.WriteTable(writer);
    this.Section19.WriteTable(writer);
    this.Section20.WriteTable(writer);
    this.Section21.WriteTable(writer);
    this.Section22.WriteTable(writer);
    this.Section23.WriteTable(writer);
    this.Section24.WriteTable(writer);
    this.Section25.WriteTable(writer);
    this.Section26.WriteTable(writer);
  }

  /// <summary>
  /// Reads in the same order as WriteAll. When a section's ReadTable runs, every earlier section is
  /// already filled and every later one is not.
  /// </summary>
  internal void ReadAll(InputStream input)
  {
    this.Section1.ReadTable(input);
    this.Section2.ReadTable(input);
    this.Section3.ReadTable(input);
    this.Section4.ReadTable(input);
    this.Section5.ReadTable(input);
    this.Section6.ReadTable(input);
    this.Section7.ReadTable(input);
    this.Section8.ReadTable(input);
    this.Section9.ReadTable(input);
    this.Section10.ReadTable(input);
    this.Section11.ReadTable(input);
    this.Section12.ReadTable(input);
    this.Section13.ReadTable(input);
    this.Section14.ReadTable(input);
    this.Section15.ReadTable(input);
    this.Section16.ReadTable(input);
    this.Section17.ReadTable(input);
    this.Section18.ReadTable(input);
    this.Section19.ReadTable(input);
    this.Section20.ReadTable(input);
    this.Section21.ReadTable(input);
    this.Section22.ReadTable(input);
    this.Section23.ReadTable(input);
    this.Section24.ReadTable(input);
    this.Section25.ReadTable(input);
    this.Section26.ReadTable(input);
  }
}
