/// <summary>
/// A two-part data-type node that emits the left part, then the right part inside brackets, and
/// always reports itself as a reference. SerializeBody and DeserializeBody both handle left before
/// right, so the two must keep that order.
/// </summary>
internal class BracketedPair : DataType {
    internal DataType left;
    internal DataType right;
    internal BracketedPair() {
    }
    internal BracketedPair(DataType left, DataType right) {
	this.left = left;
	this.right = right;
    }
    internal override NodeKind Type {
	get {
	    return NodeKind.BracketedPair;
	}
    }
    internal override bool IsReference {
	get {
	    return true;
	}
    }
    internal override void Emit(CodeWriter writer) {
	this.left.Emit(writer);
	writer.Write(SyntaxTokens.BracketOpen);
	this.right.Emit(writer);
	writer.Write(SyntaxTokens.BracketClose);
    }
    internal override void SerializeBody(Writer writer) {
	this.left.Serialize(writer);
	this.right.Serialize(writer);
    }
    internal override void DeserializeBody(ByteReader reader) {
	this.left = NodeFactory.ReadDataType(reader);
	this.right = NodeFactory.ReadDataType(reader);
    }
    internal override DataType Normalize() {
	// The right part is simplified before its final normalization, while the left part only gets
	// Normalize.
	this.right = DecodeState.Simplify(this.right);
	this.left = this.left.Normalize();
	this.right = this.right.NormalizeFinal();
	return this;
    }
}
