/*
 * Switch statement node: Condition is the switched value and the case list holds the child nodes.
 * EmitBody writes switch (condition), then the cases one indent level deeper inside braces, with
 * an extra NewLine before every case after the first. Serialization writes Condition, a 16-bit
 * case count, each case, then Flags, Index and IsLoop. DeserializeBody reads them back in that
 * order and points each case's Target at this block.
 */
using System;
using System.Collections;

internal partial class SequenceBlock : CodeNode
{
  internal DataType Condition;
  private ArrayList cases;
  internal int Index;
  internal bool IsLoop;
  internal byte Flags;

  internal SequenceBlock()
  {
  }

  /// <summary>
  /// items becomes the case list as given, without a copy.
  /// </summary>
  internal SequenceBlock(DataType condition, ArrayList items)
  {
    this.Condition = condition;
    this.cases = items;
  }

  internal override ElementKind Type
  {
    get
    {
      return ElementKind.Switch;
    }
  }

  internal override bool IsBranch
  {
    get
    {
      return true;
    }
  }

  internal override ArrayList ChildNodes
  {
    get
    {
      return this.cases;
    }
  }

  internal override void EmitBody(CodeWriter writer)
  {
    writer.StartLine(Keywords.Switch);
    writer.Append(SyntaxTokens.ParenOpen);
    this.Condition.Emit(writer);
    writer.Append(SyntaxTokens.ParenClose);
    writer.StartLine(SyntaxTokens.BlockOpen);
    ++writer.IndentLevel;
    for (int index = 0; index < this.cases.Count; ++index)
    {
      if (index > 0)
        writer.NewLine();
      ((CodeNode) this.cases[index]).Emit(writer);
    }
    --writer.IndentLevel;
    writer.StartLine(SyntaxTokens.BlockClose);
  }

  internal override void SerializeBody(Writer writer)
  {
    this.Condition.Serialize(writer);
    writer.Write((ushort) this.cases.Count);
    for (int index = 0; index < this.cases.Count; ++index)
      ((CodeNode) this.cases[index]).Serialize(writer);
    writer.Write(this.Flags);
    writer.Write(this.Index);
    writer.Write(this.IsLoop);
  }

  internal override void DeserializeBody(ByteReader reader)
  {
    this.Condition = NodeFactory.ReadDataType(reader);
    int count = reader.ReadUInt16();
    this.cases = new ArrayList();
    for (int index = 0; index < count; ++index)
    {
      // Each case must read back as a CollectionNode; any other node makes the cast null and
      // setting Target then throws.
      CollectionNode node = NodeFactory.ReadStatement(reader) as CollectionNode;
      node.Target = this;
      this.cases.Add(node);
    }
    this.Flags = reader.ReadByte();
    this.Index = reader.ReadInt32();
    this.IsLoop = reader.ReadBool();
  }

  /// <summary>
  /// Only Condition is simplified and normalized; the cases are not visited.
  /// </summary>
  internal override CodeNode Normalize()
  {
    this.Condition = DecodeState.Simplify(this.Condition);
    this.Condition = this.Condition.NormalizeFinal();
    return this;
  }
}
