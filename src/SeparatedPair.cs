/// <summary>
/// A two-part data-type node that emits the left part, the padded assignment operator, and then the
/// right part. Serialization handles left before right in both directions.
/// </summary>
internal class SeparatedPair : DataType {
    internal DataType left;
    internal DataType right;
    internal SeparatedPair() {
    }
    internal SeparatedPair(DataType left, DataType right) {
	this.left = left;
	this.right = right;
    }
    internal override NodeKind Type {
	get {
	    return NodeKind.SeparatedPair;
	}
    }
    internal override void Emit(CodeWriter writer) {
	this.left.Emit(writer);
	writer.Write(SyntaxTokens.AssignOperatorPadded);
	this.right.Emit(writer);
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
	// The right part is first rebound to the token type of the left part and then simplified,
	// before both parts get final normalization.
	this.right = this.right.Rebind(DecodeState.GetToken(this.left));
	this.right = DecodeState.Simplify(this.right);
	this.left = this.left.NormalizeFinal();
	this.right = this.right.NormalizeFinal();
	return this;
    }
}
