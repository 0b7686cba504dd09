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
    /// <summary>
    /// Always reports as a reference, whatever its two operands are.
    /// </summary>
    internal override bool IsReference {
	get {
	    return true;
	}
    }
    internal override void Emit(CodeWriter x) {
	// Emitted as left, an opening token, right, then a closing token.
	this.left.Emit(x);
	x.Write(SyntaxTokens.BracketOpen);
	this.right.Emit(x);
	x.Write(SyntaxTokens.BracketClose);
    }
    internal override void SerializeBody(Writer x) {
	this.left.Serialize(x);
	this.right.Serialize(x);
    }
    internal override void DeserializeBody(ByteReader x) {
	this.left = NodeFactory.ReadDataType(x);
	this.right = NodeFactory.ReadDataType(x);
    }
    internal override DataType Normalize() {
	// Right is simplified before normalizing. Left and right go through different normalize steps.
	this.right = DecodeState.Simplify(this.right);
	this.left = this.left.Normalize();
	this.right = this.right.NormalizeFinal();
	return this;
    }
}
