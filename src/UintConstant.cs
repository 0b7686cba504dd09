/// <summary>
/// A uint constant expression that reports IsReference true. It is emitted through
/// SessionState.WriteUInt32, in hex after the prefix when HexValues is on and in decimal otherwise,
/// and it is serialized as its uint value.
/// </summary>
internal class UintConstant : DataType {
	internal uint Value;
	internal UintConstant() {
	}
	internal UintConstant(uint value) {
		this.Value = value;
	}
	internal override NodeKind Type {
		get {
			return NodeKind.UIntConstant;
		}
	}
	internal override bool IsReference {
		get {
			return true;
		}
	}
	internal override void Emit(CodeWriter writer) {
		SessionState.WriteUInt32(writer, this.Value);
	}
	internal override void SerializeBody(Writer writer) {
		writer.Write(this.Value);
	}
	internal override void DeserializeBody(ByteReader reader) {
		this.Value = reader.ReadUInt32();
	}
}
