/// <summary>
/// Expression node for a call. Tag selects the method or static member that is written, and
/// Elements are the arguments, comma-separated in parentheses. Serialization writes Tag and a
/// presence byte, then, if there are elements, a 16-bit count followed by each element. Normalize
/// first tries to fold the whole call into a constant. Otherwise it rebinds each argument to the
/// type the signature gives at its position, then simplifies and finalizes it.
/// </summary>
internal class CompositeValue : DataType {
    internal uint Tag;
    internal DataType[] Elements;
    internal CompositeValue() {
    }
    internal CompositeValue(uint tag, DataType[] elements) {
        this.Tag = tag;
        Elements = elements;
    }
    internal override NodeKind Type {
        get {
            return NodeKind.Invocation;
        }
    }
    internal override bool IsReference {
        get {
            return true;
        }
    }
    /// <summary>
    /// Written as the method named by Tag and the elements in parentheses.
    /// </summary>
    internal override void Emit(CodeWriter writer) {
        SessionState.WriteTypeOrStaticMember(writer, this.Tag);
        writer.Write(SyntaxTokens.ParenOpen);
        // Null Elements still emits empty parentheses, the same as an empty array.
        if (Elements != null) {
            for (int i = 0; i < Elements.Length; i++) {
                if (i > 0) {
                    writer.Write(SyntaxTokens.ListSeparatorTrailingSpace);
                }
                Elements[i].Emit(writer);
            }
        }
        writer.Write(SyntaxTokens.ParenClose);
    }
    internal override void SerializeBody(Writer writer) {
        writer.Write(this.Tag);
        if (Elements == null) {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        // The count is written as 16 bits, matching the ReadUInt16 in DeserializeBody.
        writer.Write((ushort)Elements.Length);
        for (int i = 0; i < Elements.Length; i++) {
            Elements[i].Serialize(writer);
        }
    }
    internal override void DeserializeBody(ByteReader reader) {
        this.Tag = reader.ReadUInt32();
        byte hasElements = reader.ReadByte();
        // Any byte other than 1 leaves Elements null, as written for a null array.
        if (hasElements == 1) {
            int count = reader.ReadUInt16();
            Elements = new DataType[count];
            for (int i = 0; i < count; i++) {
                Elements[i] = NodeFactory.ReadDataType(reader);
            }
        }
    }
    internal override DataType Normalize() {
        if (Elements != null) {
            // On a successful fold the folded result replaces this node and RewriteState.Changed
            // is set; the elements are not normalized.
            if (ConstantFolder.TryFold(this.Tag, this, Elements)) {
                RewriteState.Changed = true;
                return ConstantFolder.Result;
            }
            int signature = DecodeState.GetSignatureIndex(this.Tag);
            BlockKind kind = DecodeState.CurrentKind;
            for (int i = 0; i < Elements.Length; i++) {
                DataType element = Elements[i].Rebind(DecodeState.GetArgumentType(kind, signature, i));
                element = DecodeState.Simplify(element);
                Elements[i] = element.NormalizeFinal();
            }
        }
        return this;
    }
}
