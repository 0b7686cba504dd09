/*
 * A goto node that keeps its target in inner. It writes the goto keyword, the target's header and
 * the statement end, and saves only the target's stamp. On reading, it queues itself and that
 * stamp in NodeRegistry and leaves inner unset at that point.
 */
using System;
using System.Windows.Forms;

class GotoStatement : CodeNode
{
	internal CodeNode inner;

	internal override ElementKind Type
	{
		get { return ElementKind.Goto; }
	}

	internal override CodeNode Parent
	{
		get { return inner; }
	}

	internal override void OnDetach(CodeNode node)
	{
		inner = node;
	}

	internal override void OnReplace(CodeNode oldNode, CodeNode newNode)
	{
		inner = newNode;
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.BeginLine (Keywords.Goto); inner.EmitHeader(writer); writer.Add (SyntaxTokens.StatementEnd);
	}

	internal override void SerializeBody(Writer writer)
	{
		writer.Write (inner.stamp);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		ushort targetStamp = reader.ReadUInt16(); CodeNode.NodeRegistry.orphans.Add (this); CodeNode.NodeRegistry.primaryMap.Add(targetStamp);
	}

	internal ResourceEmitter Assign()
	{
		// Assign and Migrate follow the same steps. The replacement takes over this node's
		// children and isEmpty, then this node is removed from inner's children.
		ResourceEmitter blankStmt = new ResourceEmitter (); blankStmt.children = children; blankStmt.isEmpty = isEmpty; this.Detach (blankStmt); inner.RemoveChild (this); return blankStmt;
	}

	internal ContinueStatement Migrate()
	{
		ContinueStatement continueStmt = new ContinueStatement (); continueStmt.children = children; continueStmt.isEmpty = isEmpty; this.Detach (continueStmt); inner.RemoveChild (this); return continueStmt;
	}
}
