internal partial class LocalTable : ResourceTable {
	internal LocalTable(RecordContext context) : base(context) {
	}
	/// <summary>
	/// Row 0 is skipped, so the count written is one less than the list size. ReadTable appends
	/// rows after whatever is already in the list.
	/// </summary>
	internal override void WriteTable(Writer writer) {
		writer.Write(this.entries.Count - 1);
		for (int i = 1; i < this.entries.Count; i++) {
			LocalTable.LocalEntry entry = this.entries[i] as LocalTable.LocalEntry;
			writer.Write(entry.LayoutKind);
			writer.Write((byte)entry.CharSet);
			writer.Write(entry.CallingConvention);
			writer.Write(entry.Storage);
			writer.Write(entry.Kind);
			writer.Write(entry.Value);
			writer.Write(entry.Extra);
			// Field order must match ReadTable exactly.
			writer.Write(entry.SetLastError);
		}
	}
	internal override void ReadTable(InputStream input) {
		for (int count = input.ReadInt32(), i = 0; i < count; i++) {
			LocalTable.LocalEntry entry = new LocalTable.LocalEntry();
			entry.LayoutKind = input.ReadByte();
			entry.CharSet = (CharSetKind)input.ReadByte();
			entry.CallingConvention = input.ReadByte();
			entry.Storage = input.ReadByte();
			entry.Kind = input.ReadByte();
			entry.Value = input.ReadInt32();
			entry.Extra = input.ReadInt32();
			entry.SetLastError = input.ReadBoolean();
			this.entries.Add(entry);
		}
	}
	/// <summary>
	/// Kind 0 is a class layout (Value the class size, Extra the packing), 1 a field offset
	/// (Value), 2 a field's marshalling (Value its descriptor), 3 a P/Invoke import (Value the
	/// module name, Extra the entry point name when it differs).
	/// </summary>
	internal partial class LocalEntry {
		internal byte LayoutKind;
		internal CharSetKind CharSet;
		internal byte CallingConvention;
		internal byte Storage;
		internal byte Kind;
		internal int Value;
		internal int Extra;
		internal bool SetLastError;
	}
}
