/*
 * A switch statement over the value in Owner that keeps, in items, the nodes it leads to. Nodes
 * reach the list through OnDetach, and OnReplace swaps a kept node in place so the list follows
 * later changes. EmitBody writes the keyword, the value in parentheses and then each item's header
 * in a second pair of parentheses. Serializing writes the value, a ushort count and each item's
 * stamp, and deserializing hands the stamps read back to CodeNode.NodeRegistry.
 */
using System;
using System.Collections;

internal class RawSwitchNode : CodeNode
{
  internal DataType Owner;
  internal ArrayList items = new ArrayList();

  internal RawSwitchNode()
  {
  }

  internal RawSwitchNode(DataType value)
  {
    this.Owner = value;
  }

  internal override ElementKind Type
  {
    get
    {
      return ElementKind.Sequence;
    }
  }

  internal override void OnDetach(CodeNode node)
  {
    this.items.Add(node);
  }

  /// <summary>
  /// A node that is not in items is ignored.
  /// </summary>
  internal override void OnReplace(CodeNode oldNode, CodeNode newNode)
  {
    int index = this.items.IndexOf(oldNode);
    if (index == -1)
      return;
    this.items[index] = newNode;
  }

  internal override void EmitBody(CodeWriter writer)
  {
    writer.StartLine(Keywords.RawSwitch);
    writer.Append(SyntaxTokens.ParenOpen);
    this.Owner.Emit(writer);
    writer.Append(SyntaxTokens.ParenClose);
    writer.Append(SyntaxTokens.ParenOpen);
    for (int index = 0; index < this.items.Count; ++index)
    {
      if (index > 0)
        writer.Append(SyntaxTokens.ListSeparator);
      (this.items[index] as CodeNode).EmitHeader(writer);
    }
    writer.Append(SyntaxTokens.ParenClose);
  }

  internal override void SerializeBody(Writer writer)
  {
    this.Owner.Serialize(writer);
    writer.Write((ushort) this.items.Count);
    for (int index = 0; index < this.items.Count; ++index)
      writer.Write((this.items[index] as CodeNode).stamp);
  }

  internal override void DeserializeBody(ByteReader reader)
  {
    this.Owner = NodeFactory.ReadType(reader);
    int count = reader.ReadUInt16();
    for (int index = 0; index < count; ++index)
    {
      ushort id = reader.ReadUInt16();
      // For each id read, this node is added to orphans and the id to primaryMap, so the two lists
      // grow together one entry per item.
      CodeNode.NodeRegistry.orphans.Add(this);
      CodeNode.NodeRegistry.primaryMap.Add(id);
    }
  }

  /// <summary>
  /// Only the value is finalized; the kept items are left to their own normalization.
  /// </summary>
  internal override CodeNode Normalize()
  {
    this.Owner = this.Owner.NormalizeFinal();
    return this;
  }
}
