/*
 * Models a block statement that declares and initializes one local and holds nested statements. It
 * is written as a keyword, then the declared type and "variable = initializer" in parentheses,
 * then an indented braced body. Serialization writes left, right, a flag byte, then a ushort count
 * and each child. DeserializeBody reads these in that order. Normalize finalizes only the two
 * expressions, not the body.
 */
using System;
using System.Collections;
using System.Windows.Forms;

class ScopedStatement : CodeNode
{
	internal DataType left;
	internal DataType right;
	private ArrayList subNodes = null;

	internal ScopedStatement() : base() {}

	internal ScopedStatement(DataType variable, DataType initializer) : base()
	{
		left = variable; right = initializer;
	}

	internal override ElementKind Type
	{
		get { return ElementKind.Scoped; }
	}

	internal override bool IsBranch
	{
		get { return true; }
	}

	internal override ArrayList ChildNodes
	{
		get { return subNodes; }
	}

	internal override void AddSubNode(CodeNode node)
	{
		// The list is created on the first add, so ChildNodes stays null until then; EmitBody and
		// SerializeBody both check for null.
		if (subNodes == null) subNodes = new ArrayList (); subNodes.Add (node);
	}

	internal override void EmitBody(CodeWriter writer)
	{
		// left must be an IndexNode. Its Value, offset by the current method's Extent, picks the
		// attributes row that gives the declared type's kind, type row and modifiers. For example,
		// Extent 40 and local 3 read entry 43.
		IndexNode local = left as IndexNode; AttributeTable.AttributeEntry entry = ResourceTable.AttributesTable.entries[AppGlobals.CurrentMethod.Extent + local.Value] as AttributeTable.AttributeEntry; writer.BeginLine (Keywords._135); writer.Add (SyntaxTokens.ParenOpen); IlWriter.WriteDeclarationType(writer, entry.Kind, entry.TypeRow, entry.Modifiers); left.Emit(writer); writer.Add (SyntaxTokens.AssignOperatorPadded); right.Emit(writer); writer.Add (SyntaxTokens.ParenClose); writer.BeginLine (SyntaxTokens.BlockOpen); if (subNodes != null)
		{
			++ writer.IndentLevel; for (int i = 0; i < subNodes.Count; ++ i)
			{
				CodeNode stmt = subNodes[i] as CodeNode; stmt.Emit(writer);
			}
			-- writer.IndentLevel;
		}
		writer.BeginLine (SyntaxTokens.BlockClose);
	}

	internal override void SerializeBody(Writer writer)
	{
		left.Serialize(writer); right.Serialize(writer); if (subNodes != null)
		{
			writer.Write ((byte)1); writer.Write ((ushort)(subNodes.Count)); for (int i = 0; i < subNodes.Count; ++ i)
			{
				CodeNode stmt = subNodes[i] as CodeNode; stmt.Serialize(writer);
			}
		}
		else
		{
			writer.Write ((byte)0);
		}
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		left = NodeFactory.ReadExpressionNode(reader); right = NodeFactory.ReadExpressionNode(reader); byte hasBody = reader.ReadByte(); if (hasBody == 1)
		{
			// A body saved with zero children has flag 1 and count 0, so it reads back as an empty
			// list rather than null.
			subNodes = new ArrayList (); int count = reader.ReadUInt16(); for (int i = 0; i < count; ++ i)
			{
				CodeNode stmt = NodeFactory.ReadStatement(reader); subNodes.Add (stmt);
			}
		}
	}

	internal override CodeNode Normalize()
	{
		left = left.NormalizeFinal(); right = right.NormalizeFinal(); return this;
	}
}
