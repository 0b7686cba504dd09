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

  /// <summary>
  /// Null when no child has been added.
  /// </summary>
  internal override ArrayList ChildNodes
  {
    get
    {
      return this.children;
    }
  }

  internal override void AddSubNode(CodeNode x)
  {
    if (this.children == null)
      this.children = new ArrayList();
    this.children.Add(x);
  }

  internal override void EmitBody(CodeWriter x)
  {
    x.StartLine(Keywords.Finally);
    x.StartLine(SyntaxTokens.BlockOpen);
    if (this.children != null)
    {
      ++x.IndentLevel;
      for (int index = 0; index < this.children.Count; ++index)
        (this.children[index] as CodeNode).Emit(x);
      --x.IndentLevel;
    }
    x.StartLine(SyntaxTokens.BlockClose);
  }

  /// <summary>
  /// The byte 1 or 0 tells whether a child list follows, so an empty but allocated list still saves
  /// as 1 with a count of 0.
  /// </summary>
  internal override void SerializeBody(Writer x)
  {
    if (this.children != null)
    {
      x.Write((byte) 1);
      x.Write((ushort) this.children.Count);
      for (int index = 0; index < this.children.Count; ++index)
        (this.children[index] as CodeNode).Serialize(x);
    }
    else
      x.Write((byte) 0);
  }

  /// <summary>
  /// Any byte other than 1 leaves children null, matching a node saved without a list.
  /// </summary>
  internal override void DeserializeBody(ByteReader x)
  {
    int hasChildren = x.ReadByte();
    if (hasChildren != 1)
      return;
    this.children = new ArrayList();
    int count = x.ReadUInt16();
    for (int i = 0; i < count; ++i)
    {
      CodeNode node = NodeFactory.ReadStatement(x);
      this.children.Add(node);
    }
  }
}
