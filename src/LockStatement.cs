/*
 * Holds a lock statement node, with the locked expression in Target and the block's statements as
 * children. It writes the node as source text, serializes it to bytes and reads it back.
 */
using System.Collections;

/// <summary>
/// Lock statement: the monitor enter/exit pair around a protected block, folded by
/// CommaExpressionPass into the locked expression and the block's statements.
/// </summary>
internal class LockStatement : CodeNode
{
	internal DataType Target;
	private ArrayList children;

	internal LockStatement()
	{
	}

	internal LockStatement(DataType target)
	{
		Target = target;
	}

	internal override ElementKind Type
	{
		get { return ElementKind.Lock; }
	}

	internal override bool IsBranch
	{
		// Reports true for every lock node, whatever its children.
		get { return true; }
	}

	internal override ArrayList ChildNodes
	{
		get { return children; }
	}

	internal override void AddSubNode(CodeNode node)
	{
		// The list is created with the first child. A lock with no children keeps it null, which
		// EmitBody writes as an empty block and SerializeBody as a 0 byte.
		if (children == null)
			children = new ArrayList();
		children.Add(node);
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.StartLine(Keywords.Lock);
		writer.Write(SyntaxTokens.ParenOpen);
		Target.Emit(writer);
		writer.Write(SyntaxTokens.ParenClose);
		writer.StartLine(SyntaxTokens.BlockOpen);
		if (children != null)
		{
			writer.IndentLevel++;
			for (int i = 0; i < children.Count; i++)
			{
				CodeNode child = children[i] as CodeNode;
				child.Emit(writer);
			}
			writer.IndentLevel--;
		}
		writer.StartLine(SyntaxTokens.BlockClose);
	}

	/// <summary>
	/// Target, then a presence byte (1 = children follow), a ushort count and the children.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		Target.Serialize(writer);
		if (children != null)
		{
			writer.Write((byte)1);
			writer.Write((ushort)children.Count);
			for (int i = 0; i < children.Count; i++)
			{
				CodeNode child = children[i] as CodeNode;
				child.Serialize(writer);
			}
			return;
		}
		writer.Write((byte)0);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		Target = NodeFactory.ReadExpressionNode(reader);
		// A 0 byte leaves children null, matching a node that had none when it was written.
		if (reader.ReadByte() == 1)
		{
			children = new ArrayList();
			int count = reader.ReadUInt16();
			for (int i = 0; i < count; i++)
				children.Add(NodeFactory.ReadStatement(reader));
		}
	}

	internal override CodeNode Normalize()
	{
		// Target is simplified and then given its final normalization. The child statements are
		// not normalized here.
		Target = DecodeState.Simplify(Target);
		Target = Target.NormalizeFinal();
		return this;
	}
}
