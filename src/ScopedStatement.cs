using System;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// A block statement with two expressions and an optional body of child statements; subNodes stays
/// null until the first child is added.
/// </summary>
class ScopedStatement : CodeNode
{
	internal DataType left;
	internal DataType right;
	private ArrayList subNodes = null;

	internal ScopedStatement() : base() {}

	internal ScopedStatement(DataType expr1, DataType expr2) : base()
	{
		left = expr1; right = expr2;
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

	internal override void AddSubNode(CodeNode s)
	{
		if (subNodes == null) subNodes = new ArrayList (); subNodes.Add (s);
	}

	internal override void EmitBody(CodeWriter x)
	{
		// left must be an IndexNode. Its Value, offset by the layout base dbt, selects the
		// attribute entry printed in the header. Children are emitted one indent level deeper
		// between the opening and closing tokens.
		IndexNode local = left as IndexNode; AttributeTable.AttributeEntry entry = ResourceTable.AttributesTable.entries[AppGlobals.CurrentMethod.Extent + local.Value] as AttributeTable.AttributeEntry; x.BeginLine (Keywords._135); x.Add (SyntaxTokens.ParenOpen); IlWriter.WriteDeclarationType(x, entry.Kind, entry.TypeRow, entry.Modifiers); left.Emit(x); x.Add (SyntaxTokens.AssignOperatorPadded); right.Emit(x); x.Add (SyntaxTokens.ParenClose); x.BeginLine (SyntaxTokens.BlockOpen); if (subNodes != null)
		{
			++ x.IndentLevel; for (int i = 0; i < subNodes.Count; ++ i)
			{
				CodeNode stmt = subNodes[i] as CodeNode; stmt.Emit(x);
			}
			-- x.IndentLevel;
		}
		x.BeginLine (SyntaxTokens.BlockClose);
	}

	internal override void SerializeBody(Writer w)
	{
		// A flag byte of 1 followed by a ushort count marks a body, and 0 marks none.
		// DeserializeBody then leaves subNodes null, keeping a missing body distinct from an empty
		// one.
		left.Serialize(w); right.Serialize(w); if (subNodes != null)
		{
			w.Write ((byte)1); w.Write ((ushort)(subNodes.Count)); for (int i = 0; i < subNodes.Count; ++ i)
			{
				CodeNode stmt = subNodes[i] as CodeNode; stmt.Serialize(w);
			}
		}
		else
		{
			w.Write ((byte)0);
		}
	}

	internal override void DeserializeBody(ByteReader r)
	{
		left = NodeFactory.ReadExpressionNode(r); right = NodeFactory.ReadExpressionNode(r); byte flag = r.ReadByte(); if (flag == 1)
		{
			subNodes = new ArrayList (); int n = r.ReadUInt16(); for (int i = 0; i < n; ++ i)
			{
				CodeNode stmt = NodeFactory.ReadStatement(r); subNodes.Add (stmt);
			}
		}
	}

	internal override CodeNode Normalize()
	{
		// Only the two expressions are normalized; child statements are left as they are.
		left = left.NormalizeFinal(); right = right.NormalizeFinal(); return this;
	}
}
