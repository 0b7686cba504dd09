internal partial class CollectionNode : CodeNode {
	internal CodeNode Target;
	internal System.Collections.ArrayList Items;
	internal int[] Indices;
	internal ushort Level;
	internal CollectionFlags Flags;
	internal CollectionMode Mode;
	internal CollectionNode() {
	}
	internal CollectionNode(CodeNode target, System.Collections.ArrayList items, int[] indices, CollectionFlags flags, CollectionMode mode, int level) {
		this.Target = target;
		this.Items = items;
		this.Indices = indices;
		this.Flags = flags;
		this.Mode = mode;
		// A negative level is stored as 0, so -1 gives Level 0; other values are cast to ushort.
		if (level < 0) {
			this.Level = 0;
		}
		else {
			this.Level = (ushort)level;
		}
	}
	internal override ElementKind Type {
		get {
			return ElementKind.Collection;
		}
	}
	/// <summary>
	/// Returns the Items list itself, so changes made through ChildNodes change this node's
	/// statements.
	/// </summary>
	internal override System.Collections.ArrayList ChildNodes {
		get {
			return this.Items;
		}
	}
	/// <summary>
	/// The hex form writes the hex prefix, then uppercase digits, so 255 gives FF after the prefix;
	/// otherwise the value is written in decimal.
	/// </summary>
	private void WriteNumber(CodeWriter writer, int value) {
		if (DisplayOptions.HexValues) {
			writer.Write(new ResourceName(Prefix.Hex + value.ToString("X")));
			return;
		}
		writer.Write(new ResourceName(value.ToString()));
	}
	/// <summary>
	/// Writes a case label per index (and the default label when flagged), then the statements one
	/// level deeper, ending with a break when the mode asks for one.
	/// </summary>
	internal override void EmitBody(CodeWriter writer) {
		// One case label per entry of Indices, each closed by the same label token; with no
		// indices and the Default flag set, only the default label is written.
		for (int i = 0; i < this.Indices.Length; i++) {
			writer.StartLine(Keywords.Case);
			writer.Write(KnownNames.NoneValue);
			this.WriteNumber(writer, this.Indices[i]);
			writer.Write(SyntaxTokens.SyntaxToken16);
		}
		if ((this.Flags & CollectionFlags.Default) != 0) {
			writer.StartLine(Keywords.Default);
			writer.Write(SyntaxTokens.SyntaxToken16);
		}
		// The statements and the optional break sit one indent level deeper, and the level is
		// restored after them.
		writer.IndentLevel++;
		for (int i = 0; i < this.Items.Count; i++) {
			CodeNode node = this.Items[i] as CodeNode;
			node.Emit(writer);
		}
		if (this.Mode == CollectionMode.Break) {
			writer.StartLine(Keywords.Break);
			writer.Write(SyntaxTokens.StatementEnd);
		}
		writer.IndentLevel--;
	}
	/// <summary>
	/// Mirrors DeserializeBody.
	/// </summary>
	internal override void SerializeBody(Writer writer) {
		// Order: statement count and statements, index count and each index as an int, then Flags
		// and Mode as one byte each, then Level.
		writer.Write((ushort)this.Items.Count);
		for (int i = 0; i < this.Items.Count; i++) {
			CodeNode node = this.Items[i] as CodeNode;
			node.Serialize(writer);
		}
		writer.Write((ushort)this.Indices.Length);
		for (int i = 0; i < this.Indices.Length; i++) {
			writer.Write(this.Indices[i]);
		}
		// Flags and Mode are narrowed to a byte, so only their low 8 bits are stored.
		writer.Write((byte)this.Flags);
		writer.Write((byte)this.Mode);
		writer.Write(this.Level);
	}
	internal override void DeserializeBody(ByteReader reader) {
		int count = reader.ReadUInt16();
		this.Items = new System.Collections.ArrayList();
		for (int i = 0; i < count; i++) {
			// Items are read back with ReadStatement, matching the CodeNode statements
			// SerializeBody wrote.
			CodeNode node = NodeFactory.ReadStatement(reader);
			this.Items.Add(node);
		}
		count = reader.ReadUInt16();
		this.Indices = new int[count];
		for (int i = 0; i < count; i++) {
			this.Indices[i] = reader.ReadInt32();
		}
		this.Flags = (CollectionFlags)reader.ReadByte();
		this.Mode = (CollectionMode)reader.ReadByte();
		this.Level = reader.ReadUInt16();
	}
}
