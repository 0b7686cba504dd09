using System;
using System.Collections;

/// <summary>
/// Scope node holding an optional child list and, when it differs from the project default, a
/// position suffix.
/// </summary>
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

	internal override void AddSubNode(CodeNode x)
	{
		if (children == null)
		{
			children = new ArrayList();
		}
		children.Add(x);
	}

	internal override void EmitBody(CodeWriter x)
	{
		x.WriteLine(Keywords.Scope);
		if (Position != AppGlobals.Session.AltSeed)
		{
			x.Write(SyntaxTokens.ParenOpen);
			SessionState.WritePosition(x, Position);
			if (HasExtra)
			{
				x.Write(KnownNames.NoneValue);
				x.Write(new ItemNameSegment(Constants.BaseIndex + ExtraValue));
			}
			x.Write(SyntaxTokens.ParenClose);
		}
		x.WriteLine(SyntaxTokens.BlockOpen);
		if (children != null)
		{
			x.Indent++;
			for (int i = 0; i < children.Count; i++)
			{
				CodeNode node = children[i] as CodeNode;
				node.Emit(x);
			}
			x.Indent--;
		}
		x.WriteLine(SyntaxTokens.BlockClose);
	}

	internal override void SerializeBody(Writer x)
	{
		x.Write(Position);
		// Layout: position, extra flag byte, extra value, a byte saying whether children follow,
		// then a 16-bit count and the children. The reader must use this same order.
		x.Write((byte)(HasExtra ? 1 : 0));
		x.Write(ExtraValue);
		if (children != null)
		{
			x.Write((byte)1);
			// The count is written as 16 bits, so more than 65535 children would be cut short on
			// reload.
			x.Write((ushort)children.Count);
			for (int i = 0; i < children.Count; i++)
			{
				CodeNode child = children[i] as CodeNode;
				child.Serialize(x);
			}
			return;
		}
		// A zero byte means no children, and the list stays null after reading, distinct from an
		// empty list.
		x.Write((byte)0);
	}

	internal override void DeserializeBody(ByteReader x)
	{
		Position = x.ReadUInt32();
		byte b = x.ReadByte();
		HasExtra = (b == 1);
		ExtraValue = x.ReadUInt16();
		b = x.ReadByte();
		if (b == 1)
		{
			children = new ArrayList();
			ushort count = x.ReadUInt16();
			for (int i = 0; i < count; i++)
			{
				CodeNode child = NodeFactory.ReadStatement(x);
				children.Add(child);
			}
		}
	}
}
