/// <summary>
/// Table of 32 consecutive Int32 entries starting at the offset given to the constructor. It spans
/// 128 bytes.
/// </summary>
internal class SectionOffsets
{
  internal int Entry33;
  internal int Header;
  internal int Entry02;
  internal int Entry03;
  internal int Entry04;
  internal int Entry05;
  internal int Entry06;
  internal int Entry07;
  internal int Entry08;
  internal int Entry09;
  internal int Entry10;
  internal int Entry11;
  internal int Entry12;
  internal int Entry13;
  internal int Entry14;
  internal int Entry15;
  internal int Entry16;
  internal int Entry17;
  internal int Entry18;
  internal int Entry19;
  internal int Entry20;
  internal int Entry21;
  internal int Entry22;
  internal int Entry23;
  internal int Entry24;
  internal int Entry25;
  internal int Entry26;
  internal int Entry27;
  internal int Entry28;
  internal int Entry29;
  internal int Entry30;
  internal int Entry31;
  internal int Entry32;
  internal SectionOffsets(int offset)
  {
    this.Entry33 = offset;
  }
  internal void ReadEntries(ByteReader qs)
  {
    // The entries are read in field order. Reordering the fields or the reads shifts every value
    // after the change.
    qs.SetPosition(Entry33);
    Header = qs.ReadInt32();
    Entry02 = qs.ReadInt32();
    Entry03 = qs.ReadInt32();
    Entry04 = qs.ReadInt32();
    Entry05 = qs.ReadInt32();
    Entry06 = qs.ReadInt32();
    Entry07 = qs.ReadInt32();
    Entry08 = qs.ReadInt32();
    Entry09 = qs.ReadInt32();
    Entry10 = qs.ReadInt32();
    Entry11 = qs.ReadInt32();
    Entry12 = qs.ReadInt32();
    Entry13 = qs.ReadInt32();
    Entry14 = qs.ReadInt32();
    Entry15 = qs.ReadInt32();
    Entry16 = qs.ReadInt32();
    Entry17 = qs.ReadInt32();
    Entry18 = qs.ReadInt32();
    Entry19 = qs.ReadInt32();
    Entry20 = qs.ReadInt32();
    Entry21 = qs.ReadInt32();
    Entry22 = qs.ReadInt32();
    Entry23 = qs.ReadInt32();
    Entry24 = qs.ReadInt32();
    Entry25 = qs.ReadInt32();
    Entry26 = qs.ReadInt32();
    Entry27 = qs.ReadInt32();
    Entry28 = qs.ReadInt32();
    Entry29 = qs.ReadInt32();
    Entry30 = qs.ReadInt32();
    Entry31 = qs.ReadInt32();
    Entry32 = qs.ReadInt32();
  }
}
