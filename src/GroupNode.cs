/*
 * A finally block node that writes itself as the finally keyword followed by its children,
 * indented inside braces. Serialization writes a presence byte, then a ushort count and each child
 * in order; DeserializeBody reads the same layout back and builds each child through
 * NodeFactory.ReadStatement.
 */
using System;
using System.Collections;

/// <summary>
/// Finally block node whose child list is created only when the first child is added.
/// </summary>
internal class GroupNode : CodeNode
{
  private ArrayList children;

  internal GroupNode()
  {
  }

  internal override ElementKind Type
  {
    get
    {
      return ElementKind.Group;
    }
  }

  internal override ArrayList ChildNodes
  {
    get
    {
      // Null until a child is added or read, so callers must check before iterating.
      return this.children;
    }
  }

  internal override void AddSubNode(CodeNode node)
  {
    if (this.children == null)
      this.children = new ArrayList();
    this.children.Add(node);
  }

  internal override void EmitBody(CodeWriter writer)
  {
    writer.StartLine(Keywords.Finally);
    writer.StartLine(SyntaxTokens.BlockOpen);
    // With no children only the braces are written, and the indent level is left unchanged.
    if (this.children != null)
    {
      ++writer.IndentLevel;
      for (int index = 0; index < this.children.Count; ++index)
        (this.children[index] as CodeNode).Emit(writer);
      --writer.IndentLevel;
    }
    writer.StartLine(SyntaxTokens.BlockClose);
  }

  internal override void SerializeBody(Writer writer)
  {
    if (this.children != null)
    {
      // The flag byte 1 is followed by the count as a ushort, so the reader knows how many
      // children to read.
      writer.Write((byte) 1);
      writer.Write((ushort) this.children.Count);
      for (int index = 0; index < this.children.Count; ++index)
        (this.children[index] as CodeNode).Serialize(writer);
    }
    else
      writer.Write((byte) 0);
  }

  internal override void DeserializeBody(ByteReader reader)
  {
    int hasChildren = reader.ReadByte();
    // Any byte other than 1 means no children, and the list stays null.
    if (hasChildren != 1)
      return;
    this.children = new ArrayList();
    int count = reader.ReadUInt16();
    for (int i = 0; i < count; ++i)
    {
      CodeNode node = NodeFactory.ReadStatement(reader);
      this.children.Add(node);
    }
  }
}
