/// <summary>
/// Catch block header with a typed value and optional children; children are written as an
/// indented body between braces.
/// </summary>
internal class TypedBlockNode : CodeNode {
	internal ushort Index;
	internal DataType Value;
	/// <summary>
	/// Stays null until the first AddSubNode, so ChildNodes returns null for a block with no body.
	/// </summary>
	private System.Collections.ArrayList children;
	internal TypedBlockNode() {
	}
	internal TypedBlockNode(ushort index, DataType value) {
		this.Index = index;
		this.Value = value;
	}
	internal override ElementKind Type {
		get {
			return ElementKind.TypedBlock;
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
			return this.children;
		}
	}
	internal override void AddSubNode(CodeNode node) {
		if (this.children == null) {
			this.children = new System.Collections.ArrayList();
		}
		this.children.Add(node);
	}
	/// <summary>
	/// Writes the catch keyword, then in parentheses the entry's type signature, the item's name, a
	/// keyword and Value. After that come braces holding the children, indented one level.
	/// </summary>
	internal override void EmitBody(CodeWriter writer) {
		// The tag row is found by adding Index to Constants.BaseIndex, so Index is relative to that
		// base.
		AttributeTable.AttributeEntry entry = ResourceTable.AttributesTable.entries[Constants.BaseIndex + this.Index] as AttributeTable.AttributeEntry;
		writer.WriteOnNewLine(Keywords.Catch);
		writer.Write(SyntaxTokens.ParenOpen);
		IlWriter.WriteSignature(writer, entry.Kind, entry.TypeRow, entry.Modifiers);
		writer.Write(new ItemNameSegment(Constants.BaseIndex + this.Index));
		writer.Write(Keywords.Keyword60);
		this.Value.Emit(writer);
		writer.Write(SyntaxTokens.ParenClose);
		// The braces are written even when there are no children, so an empty block still shows
		// its body.
		writer.WriteOnNewLine(SyntaxTokens.BlockOpen);
		if (this.children != null) {
			writer.Indent++;
			for (int i = 0; i < this.children.Count; i++) {
				CodeNode node = this.children[i] as CodeNode;
				node.Emit(writer);
			}
			writer.Indent--;
		}
		writer.WriteOnNewLine(SyntaxTokens.BlockClose);
	}
	/// <summary>
	/// Layout: the ushort Index, then Value, then a flag byte. Flag 1 is followed by a ushort child
	/// count and each child, flag 0 by nothing. DeserializeBody reads the same fields in the same
	/// order.
	/// </summary>
	internal override void SerializeBody(Writer writer) {
		writer.Write(this.Index);
		this.Value.Serialize(writer);
		if (this.children != null) {
			writer.Write((byte)1);
			writer.Write((ushort)this.children.Count);
			for (int i = 0; i < this.children.Count; i++) {
				CodeNode node = this.children[i] as CodeNode;
				node.Serialize(writer);
			}
			return;
		}
		writer.Write((byte)0);
	}
	internal override void DeserializeBody(ByteReader reader) {
		this.Index = reader.ReadUInt16();
		this.Value = NodeFactory.ReadExpression(reader);
		// Any flag other than 1 leaves children null, matching the 0 written for a block without
		// children.
		byte hasChildren = reader.ReadByte();
		if (hasChildren == 1) {
			this.children = new System.Collections.ArrayList();
			int count = reader.ReadUInt16();
			for (int i = 0; i < count; i++) {
				CodeNode node = NodeFactory.ReadStatement(reader);
				this.children.Add(node);
			}
		}
	}
	/// <summary>
	/// Only Value is normalized here; the children are returned unchanged.
	/// </summary>
	internal override CodeNode Normalize() {
		this.Value = this.Value.NormalizeFinal();
		return this;
	}
}
