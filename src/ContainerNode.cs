/*
 * A statement node that holds a child list created on first add. It is written out as a scope
 * keyword, then an optional parenthesised position and extra value, then its children indented
 * between braces. SerializeBody and DeserializeBody use the same field order and must change
 * together.
 */
using System;
using System.Collections;

internal class ContainerNode : CodeNode
{
	internal uint Position;

	internal bool HasExtra;

	internal ushort ExtraValue;

	private ArrayList children;

	internal ContainerNode()
	{
	}

	internal override ElementKind Type
	{
		get
		{
			return ElementKind.Container;
		}
	}

	internal override ArrayList ChildNodes
	{
		get
		{
			return children;
		}
	}

	internal override void AddSubNode(CodeNode node)
	{
		if (children == null)
		{
			children = new ArrayList();
		}
		children.Add(node);
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.WriteLine(Keywords.Scope);
		// The parentheses are left out when Position equals the session's AltSeed. The extra value
		// is written only inside them, and only when HasExtra is set.
		if (Position != AppGlobals.Session.AltSeed)
		{
			writer.Write(SyntaxTokens.ParenOpen);
			SessionState.WritePosition(writer, Position);
			if (HasExtra)
			{
				writer.Write(KnownNames.NoneValue);
				writer.Write(new ItemNameSegment(Constants.BaseIndex + ExtraValue));
			}
			writer.Write(SyntaxTokens.ParenClose);
		}
		writer.WriteLine(SyntaxTokens.BlockOpen);
		if (children != null)
		{
			writer.Indent++;
			for (int i = 0; i < children.Count; i++)
			{
				CodeNode node = children[i] as CodeNode;
				node.Emit(writer);
			}
			writer.Indent--;
		}
		writer.WriteLine(SyntaxTokens.BlockClose);
	}

	/// <summary>
	/// Layout: uint Position, a flag byte, ushort ExtraValue (written even when HasExtra is false),
	/// then a byte. That byte is 1 when a child count and the children follow, and 0 when there are
	/// none.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		writer.Write(Position);
		writer.Write((byte)(HasExtra ? 1 : 0));
		writer.Write(ExtraValue);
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
		Position = reader.ReadUInt32();
		byte marker = reader.ReadByte();
		HasExtra = (marker == 1);
		ExtraValue = reader.ReadUInt16();
		marker = reader.ReadByte();
		if (marker == 1)
		{
			children = new ArrayList();
			ushort count = reader.ReadUInt16();
			for (int i = 0; i < count; i++)
			{
				CodeNode child = NodeFactory.ReadStatement(reader);
				children.Add(child);
			}
		}
	}
}
