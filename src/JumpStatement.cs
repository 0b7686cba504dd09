/*
 * A goto node with its target in Child. It writes the goto keyword, the target's header and the
 * statement end, and saves only Child's stamp. On reading, it queues itself and that stamp in
 * NodeRegistry and leaves Child unset.
 */
using System;

internal class JumpStatement : CodeNode
{
  internal override ElementKind Type
  {
    get {return ElementKind.Identifier;}
  }
  internal override void OnDetach(CodeNode newItem)
  {
    Child = newItem;
  }

  internal override void OnReplace(CodeNode origItem, CodeNode newItem)
  {
    Child = newItem;
  }

  internal override void EmitBody(CodeWriter text)
  {
    text.BeginLine(Keywords.Goto);
    Child.EmitHeader(text);
    text.Add(SyntaxTokens.StatementEnd);
  }

  internal override void SerializeBody(Writer writer)
  {
    writer.Write(Child.stamp);
  }

  internal override void DeserializeBody(ByteReader reader)
  {
    ushort stamp = reader.ReadUInt16();
    CodeNode.NodeRegistry.orphans.Add (this);
    CodeNode.NodeRegistry.primaryMap.Add(stamp);
  }

  internal CodeNode Child;
}
