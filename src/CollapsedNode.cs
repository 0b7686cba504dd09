/// <summary>
/// A statement node that emits an else-if branch. It writes the else keyword on its own line, then
/// if with its condition in parentheses, optional braces, and its children indented one level. The
/// child list is created only when AddSubNode first runs, so it may stay null, and every walk
/// checks for that. Serialization writes the condition, the brace flag, and then a marker byte. The
/// marker is 1 followed by a 16-bit count and the children, or 0 when there are none.
/// DeserializeBody reads these back in the same order.
/// </summary>
internal class CollapsedNode : CodeNode {
    internal DataType expression;
    private System.Collections.ArrayList subNodes;
    /// <summary>
    /// Braces are emitted unless this is cleared; DeserializeBody replaces it with the value read
    /// from the stream.
    /// </summary>
    internal bool hasBraces= true;
    internal CollapsedNode() {
    }
    internal CollapsedNode(DataType condition) {
	this.expression = condition;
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
    internal override void AddSubNode(CodeNode node) {
	if (this.subNodes == null) {
	    this.subNodes = new System.Collections.ArrayList();
	}
	this.subNodes.Add(node);
    }
    internal override void EmitBody(CodeWriter writer) {
	writer.WriteLine(Keywords.Else);
	writer.Write(Keywords.If);
	writer.Write(SyntaxTokens.ParenOpen);
	this.expression.Emit(writer);
	writer.Write(SyntaxTokens.ParenClose);
	if (this.hasBraces) {
	    writer.WriteLine(SyntaxTokens.BlockOpen);
	}
	if (this.subNodes != null) {
	    writer.Indent++;
	    for (int i=0; i< this.subNodes.Count; i++) {
		CodeNode child = this.subNodes[i] as CodeNode;
		child.Emit(writer);
	    }
	    writer.Indent--;
	}
	if (this.hasBraces) {
	    writer.WriteLine(SyntaxTokens.BlockClose);
	}
    }
    internal override void SerializeBody(Writer writer) {
	this.expression.Serialize(writer);
	writer.Write(this.hasBraces);
	if (this.subNodes != null) {
	    writer.Write((byte)1);
	    writer.Write((ushort)this.subNodes.Count);
	    for (int i=0; i< this.subNodes.Count; i++) {
		CodeNode child = this.subNodes[i] as CodeNode;
		child.Serialize(writer);
	    }
	} else {
	    writer.Write((byte)0);
	}
    }
    internal override void DeserializeBody(ByteReader reader) {
	this.expression = NodeFactory.ReadDataType(reader);
	this.hasBraces = reader.ReadBool();
	byte listMarker = reader.ReadByte();
	if (listMarker == 1) {
	    this.subNodes = new System.Collections.ArrayList();
	    for (int count = reader.ReadUInt16(), i = 0; i < count; i++) {
		CodeNode child = NodeFactory.ReadStatement(reader);
		this.subNodes.Add(child);
	    }
	}
    }
    internal override CodeNode Normalize() {
	// The condition is rebound to the boolean type before it is simplified and given final
	// normalization.
	this.expression = this.expression.Rebind(Token.Bool);
	this.expression = DecodeState.Simplify(this.expression);
	this.expression = this.expression.NormalizeFinal();
	return this;
    }
}
