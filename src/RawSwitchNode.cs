using System;
using System.Collections;

/// <summary>
/// Sequence node that holds its items by reference to other nodes, not by ownership; on save only
/// their stamps are written.
/// </summary>
internal class RawSwitchNode : CodeNode
{
  internal DataType Owner;
  internal ArrayList items = new ArrayList();

  internal RawSwitchNode()
  {
  }

  internal RawSwitchNode(DataType x)
  {
    this.Owner = x;
  }

  internal override ElementKind Type
  {
    get
    {
      return ElementKind.Sequence;
    }
  }

  /// <summary>
  /// Each node detached from the tree is recorded here as an item of this sequence.
  /// </summary>
  internal override void OnDetach(CodeNode x)
  {
    this.items.Add(x);
  }

  /// <summary>
  /// Swaps a replaced node in place so item order stays the same; a node not in the list is
  /// ignored.
  /// </summary>
  internal override void OnReplace(CodeNode x, CodeNode y)
  {
    int index = this.items.IndexOf(x);
    if (index == -1)
      return;
    this.items[index] = y;
  }

  internal override void EmitBody(CodeWriter x)
  {
    x.StartLine(Keywords.RawSwitch);
    x.Append(SyntaxTokens.ParenOpen);
    this.Owner.Emit(x);
    x.Append(SyntaxTokens.ParenClose);
    x.Append(SyntaxTokens.ParenOpen);
    for (int index = 0; index < this.items.Count; ++index)
    {
      if (index > 0)
        x.Append(SyntaxTokens.ListSeparator);
      (this.items[index] as CodeNode).EmitHeader(x);
    }
    x.Append(SyntaxTokens.ParenClose);
  }

  internal override void SerializeBody(Writer x)
  {
    this.Owner.Serialize(x);
    // The count is cast to ushort, so more than 65535 items would wrap on save.
    x.Write((ushort) this.items.Count);
    for (int index = 0; index < this.items.Count; ++index)
      x.Write((this.items[index] as CodeNode).stamp);
  }

  /// <summary>
  /// Items are not rebuilt here: each saved id is queued in the registry together with this node,
  /// to be matched up later.
  /// </summary>
  internal override void DeserializeBody(ByteReader x)
  {
    this.Owner = NodeFactory.ReadType(x);
    int count = x.ReadUInt16();
    for (int index = 0; index < count; ++index)
    {
      ushort id = x.ReadUInt16();
      // One entry is added to orphans per id, so orphans and primaryMap stay the same length and
      // pair up by position.
      CodeNode.NodeRegistry.orphans.Add(this);
      CodeNode.NodeRegistry.primaryMap.Add(id);
    }
  }

  internal override CodeNode Normalize()
  {
    this.Owner = this.Owner.NormalizeFinal();
    return this;
  }
}
