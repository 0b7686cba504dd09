/*
 * A loop's statements live in a list that stays null until the first AddSubNode, or until a read
 * finds a body. Emitting and saving both treat a null list as an empty body; reading leaves it
 * null unless the marker says otherwise.
 */
using System;
using System.Collections;

/// <summary>
/// Endless loop: written as while (true) with its children in braces. It is always a locked branch.
/// </summary>
internal class InfiniteLoopNode : CodeNode
{
  internal InfiniteLoopNode()
  {
  }
  internal override ElementKind Type
  {
    get {return ElementKind.SequentialStatementList;}
  }
  internal override bool IsBranch
  {
    get {return true;}
  }
  internal override bool IsLocked
  {
    get {return true;}
  }
  internal override ArrayList ChildNodes
  {
    get {return items;}
  }
  internal override void AddSubNode(CodeNode element)
  {
    if (items == null)
      items = new ArrayList ();
    items.Add(element);
  }
  internal override void EmitBody(CodeWriter writer)
  {
    writer.BeginLine(Keywords.While);
    writer.Add(SyntaxTokens.ParenOpen);
    writer.Add(Keywords.True);
    writer.Add(SyntaxTokens.ParenClose);
    writer.BeginLine(SyntaxTokens.BlockOpen);
    // NestingLevel is raised only around the children, so they indent one level deeper than the
    // braces. It is lowered again before the closing brace.
    writer.NestingLevel ++;
    if (items != null)
    {
      for (int i = 0; i < items.Count; i ++)
      {
        CodeNode child = (CodeNode) items[i];
        child.Emit(writer);
      }
    }
    writer.NestingLevel --;
    writer.BeginLine(SyntaxTokens.BlockClose);
  }
  internal override void SerializeBody(Writer writer)
  {
    if (items != null)
    {
      // Marker 1 is followed by a ushort count and each statement; marker 0 stands alone when the
      // list is null. An empty but non-null list writes 1 and then count 0.
      writer.Write(((byte)1));
      writer.Write((ushort)items.Count);
      for (int i = 0; i < items.Count; i ++)
      {
        CodeNode child = (CodeNode) items[i];
        child.Serialize(writer);
      }
    }
    else
      writer.Write(((byte)0));
  }
  internal override void DeserializeBody(ByteReader reader)
  {
    byte marker;
    marker = reader.ReadByte();
    // Any marker other than 1 leaves items null. A body saved as null therefore reads back as
    // null, not as an empty list.
    if (marker == 1)
    {
      items = new ArrayList ();
      int count = reader.ReadUInt16();
      for (int i = 0; i < count; i ++)
      {
        CodeNode child = NodeFactory.ReadStatement(reader);
        items.Add(child);
      }
    }
  }
  private ArrayList items;
}
