internal class SeparatedPair : DataType {
    internal DataType left;
    internal DataType right;
    internal SeparatedPair() {
    }
    internal SeparatedPair(DataType x, DataType y) {
	this.left = x;
	this.right = y;
    }
    internal override NodeKind Type {
	get {
	    return NodeKind.SeparatedPair;
	}
    }
    /// <summary>
    /// Emitted as left, a separator token, right, with nothing closing the pair.
    /// </summary>
    internal override void Emit(CodeWriter x) {
	this.left.Emit(x);
	x.Write(SyntaxTokens.AssignOperatorPadded);
	this.right.Emit(x);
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
	this.right = this.right.Rebind(DecodeState.GetToken(this.left));
	this.right = DecodeState.Simplify(this.right);
	this.left = this.left.NormalizeFinal();
	this.right = this.right.NormalizeFinal();
	return this;
    }
}
