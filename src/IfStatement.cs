/*
 * Branch statement node with three header expressions and a lazily created list of child
 * statements. Emit writes the header, then the children one nesting level deeper. Serialization
 * follows the same order: the header first, then an optional child list. Normalize touches only
 * the three header expressions.
 */
using System;
using System.Collections;
/// <summary>
/// For statement: the header shows the initializer, condition and iterator, then a braced, indented
/// block of children.
/// </summary>
internal class IfStatement : CodeNode
{
	internal DataType Initializer;
	internal DataType Condition;
	internal DataType Iterator;
	private ArrayList children;
	internal IfStatement()
	{
	}
	internal IfStatement(DataType condition)
	{
		this.Condition = condition;
	}
	internal override ElementKind Type
	{
		get
		{
			return ElementKind.If;
		}
	}
	internal override bool IsBranch
	{
		get
		{
			return true;
		}
	}
	internal override bool IsLocked
	{
		get
		{
			return true;
		}
	}
	internal override ArrayList ChildNodes
	{
		get
		{
			return this.children;
		}
	}
	/// <summary>
	/// children stays null until the first child is added, and everywhere else in the class null
	/// means there are no children.
	/// </summary>
	internal override void AddSubNode(CodeNode node)
	{
		if (this.children == null)
		{
			this.children = new ArrayList();
		}
		this.children.Add(node);
	}
	internal override void EmitBody(CodeWriter writer)
	{
		writer.BeginLine(Keywords._49);
		writer.Add(SyntaxTokens.ParenOpen);
		this.Initializer.Emit(writer);
		// StatementEndTrailingSpace separates the three header parts.
		writer.Add(SyntaxTokens.StatementEndTrailingSpace);
		this.Condition.Emit(writer);
		writer.Add(SyntaxTokens.StatementEndTrailingSpace);
		this.Iterator.Emit(writer);
		writer.Add(SyntaxTokens.ParenClose);
		writer.BeginLine(SyntaxTokens.BlockOpen);
		// The indent depth NestingLevel is raised around the children and must be restored before
		// the closing brace.
		writer.NestingLevel++;
		if (this.children != null)
		{
			for (int i = 0; i < this.children.Count; i++)
			{
				CodeNode child = this.children[i] as CodeNode;
				child.Emit(writer);
			}
		}
		writer.NestingLevel--;
		writer.BeginLine(SyntaxTokens.BlockClose);
	}
	internal override void SerializeBody(Writer writer)
	{
		this.Initializer.Serialize(writer);
		this.Condition.Serialize(writer);
		this.Iterator.Serialize(writer);
		// Layout: the three header expressions, a presence byte, then a 16-bit count and the
		// children only when the byte is 1. A list that exists but is empty still writes 1 and a
		// count of 0.
		if (this.children != null)
		{
			writer.Write((byte)1);
			writer.Write((ushort)this.children.Count);
			for (int i = 0; i < this.children.Count; i++)
			{
				CodeNode child = this.children[i] as CodeNode;
				child.Serialize(writer);
			}
			return;
		}
		writer.Write((byte)0);
	}
	internal override void DeserializeBody(ByteReader reader)
	{
		this.Initializer = NodeFactory.ReadExpressionNode(reader);
		this.Condition = NodeFactory.ReadExpressionNode(reader);
		this.Iterator = NodeFactory.ReadExpressionNode(reader);
		byte hasChildren = reader.ReadByte();
		if (hasChildren == 1)
		{
			this.children = new ArrayList();
			int count = reader.ReadUInt16();
			for (int i = 0; i < count; i++)
			{
				// Children are read as statements, while the header parts are read as expression
				// nodes.
				CodeNode child = NodeFactory.ReadStatement(reader);
				this.children.Add(child);
			}
		}
	}
	internal override CodeNode Normalize()
	{
		// Only the header is normalized here; the child statements are not visited.
		this.Initializer = this.Initializer.NormalizeFinal();
		this.Condition = this.Condition.NormalizeFinal();
		this.Iterator = this.Iterator.NormalizeFinal();
		return this;
	}
}
