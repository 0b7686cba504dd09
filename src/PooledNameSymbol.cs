internal partial class PooledNameSymbol : TreeItem {
	/// <summary>
	/// Index of the name in AppGlobals.NamePool; the Name setter goes through ControlHelper.Rename
	/// instead of changing this index here.
	/// </summary>
	internal int NameIndex;
	// The type: its kind, its row (Flags) and its modifiers (Modifier).
	internal Token Attributes;
	internal int Flags;
	internal byte Modifier;
	internal byte Visibility;
	internal short Offset;
	internal int Token;
	internal override string Name {
		get {
			return AppGlobals.NamePool.GetAt(this.NameIndex);
		}
		set {
			ControlHelper.Rename(this, value);
		}
	}
	internal override TreeItemKind Kind {
		get {
			return TreeItemKind.PooledName;
		}
	}
	internal override bool IsCollapsible {
		get {
			return true;
		}
	}
	internal override bool IsExpandable {
		get {
			return false;
		}
	}
	internal override bool HasChildren {
		get {
			return true;
		}
	}
	/// <summary>
	/// Load reads the fields back in this exact order and width, with Attributes narrowed to one
	/// byte, so both methods must change together.
	/// </summary>
	internal override void Save(Writer writer) {
		writer.Write(this.NameIndex);
		writer.Write((byte)this.Attributes);
		writer.Write(this.Flags);
		writer.Write(this.Modifier);
		writer.Write(this.Visibility);
		writer.Write(this.Offset);
		writer.Write(this.Token);
	}
	internal override void Load(InputStream reader) {
		this.NameIndex = reader.ReadInt32();
		this.Attributes = (Token)reader.ReadByte();
		this.Flags = reader.ReadInt32();
		this.Modifier = reader.ReadByte();
		this.Visibility = reader.ReadByte();
		this.Offset = reader.ReadInt16();
		this.Token = reader.ReadInt32();
	}
	internal override bool IsPersistent {
		get {
			return true;
		}
	}
	/// <summary>
	/// Bound unless its parent is a NullNode; IsRelevant follows this value.
	/// </summary>
	internal override bool IsBound {
		get {
			return !(this.Parent is NullNode);
		}
	}
	internal override bool IsRelevant {
		get {
			return this.IsBound;
		}
	}
	internal override bool IsModifiable {
		get {
			return true;
		}
	}
	/// <summary>
	/// Emits through ClassEmitter with the shared TreeItem.Context and always reports success.
	/// </summary>
	internal override bool Activate() {
		ClassEmitter.Emit(this, TreeItem.Context);
		return true;
	}
	/// <summary>
	/// Entry, body and exit are all written by ClassEmitter with this item.
	/// </summary>
	internal override void EmitEntry(CodeWriter writer) {
		ClassEmitter.EmitEntry(this, writer);
	}
	internal override void EmitBody(CodeWriter writer) {
		ClassEmitter.EmitBody(this, writer);
	}
	internal override void EmitExit(CodeWriter writer) {
		ClassEmitter.EmitExit(this, writer);
	}
}
