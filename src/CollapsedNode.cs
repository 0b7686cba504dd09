internal class CollapsedNode : CodeNode {
    internal DataType expression;
    private System.Collections.ArrayList subNodes;
    /// <summary>
    /// Braces are written by default; they are turned off only when this flag is cleared.
    /// </summary>
    internal bool hasBraces= true;
    internal CollapsedNode() {
    }
    internal CollapsedNode(DataType x) {
	this.expression = x;
    }
    internal override ElementKind Type {
	get {
	    return ElementKind.Collapsed;
	}
    }
    internal override System.Collections.ArrayList ChildNodes {
	get {
	    return this.subNodes;
	}
    }
    internal override void AddSubNode(CodeNode x) {
	if (this.subNodes == null) {
	    this.subNodes = new System.Collections.ArrayList();
	}
	this.subNodes.Add(x);
    }
    internal override void EmitBody(CodeWriter x) {
	x.WriteLine(Keywords.Else);
	x.Write(Keywords.If);
	x.Write(SyntaxTokens.ParenOpen);
	this.expression.Emit(x);
	x.Write(SyntaxTokens.ParenClose);
	// With hasBraces false, the child nodes are still indented but are not wrapped in braces.
	if (this.hasBraces) {
	    x.WriteLine(SyntaxTokens.BlockOpen);
	}
	if (this.subNodes != null) {
	    x.Indent++;
	    for (int y=0; y< this.subNodes.Count; y++) {
		CodeNode child = this.subNodes[y] as CodeNode;
		child.Emit(x);
	    }
	    x.Indent--;
	}
	if (this.hasBraces) {
	    x.WriteLine(SyntaxTokens.BlockClose);
	}
    }
    internal override void SerializeBody(Writer x) {
	this.expression.Serialize(x);
	x.Write(this.hasBraces);
	if (this.subNodes != null) {
	    // The byte 1 or 0 marks whether a child list exists, so a null list and an empty list stay
	    // different after a round trip.
	    x.Write((byte)1);
	    // The child count is written as 16 bits, so lists longer than 65535 would not read back
	    // correctly.
	    x.Write((ushort)this.subNodes.Count);
	    for (int y=0; y< this.subNodes.Count; y++) {
		CodeNode child = this.subNodes[y] as CodeNode;
		child.Serialize(x);
	    }
	} else {
	    x.Write((byte)0);
	}
    }
    internal override void DeserializeBody(ByteReader x) {
	this.expression = NodeFactory.ReadDataType(x);
	this.hasBraces = x.ReadBool();
	byte y = x.ReadByte();
	// Any byte other than 1 leaves subNodes null.
	if (y == 1) {
	    this.subNodes = new System.Collections.ArrayList();
	    for (int count = x.ReadUInt16(), i = 0; i < count; i++) {
		CodeNode child = NodeFactory.ReadStatement(x);
		this.subNodes.Add(child);
	    }
	}
    }
    internal override CodeNode Normalize() {
	// The expression is rebound, then simplified, then finalized, in that order.
	this.expression = this.expression.Rebind(Token.Bool);
	this.expression = DecodeState.Simplify(this.expression);
	this.expression = this.expression.NormalizeFinal();
	return this;
    }
}
