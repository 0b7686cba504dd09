/// <summary>
/// Models a do-while statement: Content is the loop condition, and the child nodes are the body.
/// EmitBody writes do and an opening brace on their own lines, then the children one level deeper,
/// then the closing brace followed by while, the parenthesised condition and a semicolon.
/// SerializeBody writes the condition, a presence byte and a 16-bit child count before the
/// children, and DeserializeBody reads that layout back. Normalize changes only the condition.
/// </summary>
internal class DoWhileStatement : CodeNode {
	internal DataType Content;

	private System.Collections.ArrayList childNodes;

	internal DoWhileStatement() {
	}

	internal DoWhileStatement(DataType content) {
		this.Content = content;
	}

	internal override ElementKind Type {
		get {
			return ElementKind.DoWhile;
		}
	}

	internal override bool IsBranch {
		get {
			return true;
		}
	}

	internal override bool IsLocked {
		get {
			return true;
		}
	}

	internal override System.Collections.ArrayList ChildNodes {
		get {
			return this.childNodes;
		}
	}

	internal override void AddSubNode(CodeNode node) {
		// The list is created with the first child, so a loop with no body keeps childNodes null
		// and ChildNodes returns null.
		if (this.childNodes == null) {
			this.childNodes = new System.Collections.ArrayList();
		}
		this.childNodes.Add(node);
	}

	internal override void EmitBody(CodeWriter writer) {
		writer.BeginLine(Keywords.Do);
		writer.BeginLine(SyntaxTokens.BlockOpen);
		if (this.childNodes != null) {
			writer.NestingLevel += 1;
			for (int index = 0; index < this.childNodes.Count; index++) {
				CodeNode child = this.childNodes[index] as CodeNode;
				child.Emit(writer);
			}
			writer.NestingLevel -= 1;
		}
		writer.BeginLine(SyntaxTokens.BlockCloseTrailingSpace);
		writer.Add(Keywords.While);
		writer.Add(SyntaxTokens.ParenOpen);
		this.Content.Emit(writer);
		writer.Add(SyntaxTokens.ParenClose);
		writer.Add(SyntaxTokens.StatementEnd);
	}

	internal override void SerializeBody(Writer writer) {
		this.Content.Serialize(writer);
		if (this.childNodes != null) {
			writer.Write((byte)1);
			writer.Write((ushort)this.childNodes.Count);
			for (int index = 0; index < this.childNodes.Count; index++) {
				CodeNode child = this.childNodes[index] as CodeNode;
				child.Serialize(writer);
			}
			return;
		}
		// A null list is written as a 0 byte with no count. An existing empty list writes 1 and
		// count 0, so each reads back as it was.
		writer.Write((byte)0);
	}

	internal override void DeserializeBody(ByteReader reader) {
		this.Content = NodeFactory.ReadExpressionNode(reader);
		byte hasChildren = reader.ReadByte();
		if (hasChildren == 1) {
			this.childNodes = new System.Collections.ArrayList();
			for (int count = reader.ReadUInt16(), index = 0; index < count; index++) {
				CodeNode child = NodeFactory.ReadStatement(reader);
				this.childNodes.Add(child);
			}
		}
	}

	internal override CodeNode Normalize() {
		this.Content = DecodeState.Simplify(this.Content);
		this.Content = this.Content.NormalizeFinal();
		return this;
	}
}
