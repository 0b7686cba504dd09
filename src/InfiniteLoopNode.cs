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
  /// <summary>
  /// The list is created on the first child, so a node that never gets a child keeps items null.
  /// </summary>
  internal override void AddSubNode(CodeNode element)
  {
    if (items == null)
      items = new ArrayList ();
    items.Add(element);
  }
  internal override void EmitBody(CodeWriter result)
  {
    result.BeginLine(Keywords.While);
    result.Add(SyntaxTokens.ParenOpen);
    result.Add(Keywords.True);
    result.Add(SyntaxTokens.ParenClose);
    result.BeginLine(SyntaxTokens.BlockOpen);
    // Indentation goes up for the children and comes back down before the closing token. The
    // closing token is emitted even when the list is empty.
    result.NestingLevel ++;
    if (items != null)
    {
      for (int i = 0; i < items.Count; i ++)
      {
        CodeNode e = (CodeNode) items[i];
        e.Emit(result);
      }
    }
    result.NestingLevel --;
    result.BeginLine(SyntaxTokens.BlockClose);
  }
  internal override void SerializeBody(Writer writer)
  {
    // A flag byte of 1 means a ushort count and the children follow. A flag of 0 means a null
    // list. Counts above 65535 are truncated by the cast.
    if (items != null)
    {
      writer.Write(((byte)1));
      writer.Write((ushort)items.Count);
      for (int i = 0; i < items.Count; i ++)
      {
        CodeNode e = (CodeNode) items[i];
        e.Serialize(writer);
      }
    }
    else
      writer.Write(((byte)0));
  }
  internal override void DeserializeBody(ByteReader r)
  {
    byte flag;
    flag = r.ReadByte();
    // Any flag other than 1 leaves items null, which matches the 0 written for an empty node.
    if (flag == 1)
    {
      items = new ArrayList ();
      int count = r.ReadUInt16();
      for (int i = 0; i < count; i ++)
      {
        CodeNode e = NodeFactory.ReadStatement(r);
        items.Add(e);
      }
    }
  }
  private ArrayList items;
}
