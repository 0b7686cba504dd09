/// <summary>
/// Shared process-wide state for the current document; both flags start cleared. Also writes the
/// metadata tokens that syntax-tree nodes keep (table number in the top byte, row below) as the
/// names they stand for.
/// </summary>
internal class SessionState {
	internal static bool isReady;
	internal static TreeItem currentDocument;
	internal static string currentPath;
	internal static int currentIndex;
	internal static bool isDirty = false;
	internal static bool isLocked = false;

	/// <summary>
	/// Writes what a token names: a type (type reference, definition or spec), a field or a method
	/// (definition or member reference, through CodeEmitter) or a string. A token of any other table
	/// is written as its number.
	/// </summary>
	internal static void WriteToken(CodeWriter writer, uint token) {
		int row = (int)(token & 0xFFFFFF);
		switch (token >> 24) {
		case 0x01:
			IlWriter.WriteType(writer, Token.ReferencedType, row);
			return;
		case 0x02:
			IlWriter.WriteType(writer, Token.DefinedType, row);
			return;
		case 0x1B:
			IlWriter.WriteType(writer, Token.SpecType, row);
			return;
		case 0x04:
			CodeEmitter.EmitOperand(writer, ResourceTable.FieldsTable.entries[row] as Layout.FieldRow);
			return;
		case 0x06:
			CodeEmitter.EmitCall(writer, ResourceTable.MethodDefsTable.entries[row] as EntryTable.EntryRecord);
			return;
		case 0x0A:
			// Member references are kept in two tables: methods (MemberRefsTable) and fields
			// (ImportsTable).
			ModifierTable.ModifierEntry method = SessionState.FindMethodRef(row);
			if (method != null) {
				CodeEmitter.EmitCallSite(writer, method);
				return;
			}
			CodeEmitter.EmitOperandRef(writer, ResourceTable.ImportsTable.entries[row] as RefTable.RefEntry);
			return;
		case 0x70:
			// A string operand: the loader keeps its index in the name table (DecodeBody).
			writer.Write(new LiteralText("\"" + NumberFormatter.EscapeString(AppGlobals.NamePool.GetAt(row)) + "\""));
			return;
		}
		writer.Write(new ResourceName(Prefix.Hex + token.ToString("X8")));
	}

	/// <summary>
	/// The type a constructor token belongs to (object creation).
	/// </summary>
	internal static void WriteConstructedType(CodeWriter writer, uint token) {
		int row = (int)(token & 0xFFFFFF);
		if (token >> 24 == 0x06) {
			EntryTable.EntryRecord constructor = ResourceTable.MethodDefsTable.entries[row] as EntryTable.EntryRecord;
			NameBuilder.EmitTypeName(writer, (constructor.Node.Parent as DefinitionNode).Definition);
			return;
		}
		ModifierTable.ModifierEntry reference = SessionState.FindMethodRef(row);
		if (token >> 24 == 0x0A && reference != null) {
			IlWriter.WriteType(writer, Token.ReferencedType, reference.DefinitionIndex);
			return;
		}
		SessionState.WriteToken(writer, token);
	}

	private static ModifierTable.ModifierEntry FindMethodRef(int row) {
		System.Collections.ArrayList entries = ResourceTable.MemberRefsTable.entries;
		if (row < entries.Count)
			return entries[row] as ModifierTable.ModifierEntry;
		return null;
	}

	/// <summary>
	/// The bare name of the field or method a token names, as code reaches it through an object.
	/// </summary>
	internal static void WriteMemberName(CodeWriter writer, uint token) {
		int row = (int)(token & 0xFFFFFF);
		switch (token >> 24) {
		case 0x04:
			Layout.FieldRow field = ResourceTable.FieldsTable.entries[row] as Layout.FieldRow;
			if (((RecordItem)field).Node != null)
				writer.Write(new FieldNameSegment(((RecordItem)field).Node));
			else
				writer.Write(new ResourceName(AppGlobals.NamePool.GetAt(field.NameIndex)));
			return;
		case 0x06:
			EntryTable.EntryRecord method = ResourceTable.MethodDefsTable.entries[row] as EntryTable.EntryRecord;
			if (((RecordItem)method).Node != null)
				writer.Write(new MethodNameSegment(((RecordItem)method).Node));
			else
				writer.Write(new ResourceName(AppGlobals.NamePool.GetAt(method.ResourceId)));
			return;
		case 0x0A:
			ModifierTable.ModifierEntry reference = SessionState.FindMethodRef(row);
			if (reference != null) {
				writer.Write(new ResourceName(AppGlobals.NamePool.GetAt(reference.NameIndex)));
				return;
			}
			break;
		}
		SessionState.WriteToken(writer, token);
	}

	/// <summary>
	/// A type as code names it, or a static member: its type, a dot and its name.
	/// </summary>
	internal static void WriteQualifiedName(CodeWriter writer, uint token) {
		int row = (int)(token & 0xFFFFFF);
		TreeItem member = null;
		switch (token >> 24) {
		case 0x04:
			member = ((RecordItem)(ResourceTable.FieldsTable.entries[row] as Layout.FieldRow)).Node;
			break;
		case 0x06:
			member = ((RecordItem)(ResourceTable.MethodDefsTable.entries[row] as EntryTable.EntryRecord)).Node;
			break;
		case 0x0A:
			ModifierTable.ModifierEntry reference = SessionState.FindMethodRef(row);
			if (reference == null)
				break;
			// The parent of a member reference by its table: 2 a type definition, 1 a type
			// reference, 27 a type specification (ModuleRewriter.ReadMemberRefSignatures).
			if (reference.SubFlags == 2)
				IlWriter.WriteType(writer, Token.DefinedType, reference.DefinitionIndex);
			else if (reference.SubFlags == 27)
				IlWriter.WriteType(writer, Token.SpecType, reference.DefinitionIndex);
			else
				IlWriter.WriteType(writer, Token.ReferencedType, reference.DefinitionIndex);
			writer.Write(SyntaxTokens.SyntaxToken13);
			SessionState.WriteMemberName(writer, token);
			return;
		}
		if (member != null && member.Parent is DefinitionNode) {
			NameBuilder.EmitTypeName(writer, (member.Parent as DefinitionNode).Definition);
			writer.Write(SyntaxTokens.SyntaxToken13);
			SessionState.WriteMemberName(writer, token);
			return;
		}
		SessionState.WriteToken(writer, token);
	}

	// The token writers under the names the code nodes use: a type or static member, or a member
	// reached through an object.
	internal static void WriteTypeOrStaticMember(CodeWriter writer, uint token) { SessionState.WriteQualifiedName(writer, token); }
	internal static void WriteObjectMemberName(CodeWriter writer, uint token) { SessionState.WriteMemberName(writer, token); }
	internal static void WriteMethodName(CodeWriter writer, uint token) { SessionState.WriteMemberName(writer, token); }
	internal static void WriteArrayElementType(CodeWriter writer, uint token) { SessionState.WriteToken(writer, token); }
	internal static void WriteAssignedFieldName(CodeWriter writer, uint token) { SessionState.WriteMemberName(writer, token); }
	internal static void WriteStaticFieldTarget(CodeWriter writer, uint token) { SessionState.WriteQualifiedName(writer, token); }
	internal static void EmitMemberName(CodeWriter writer, uint token) { SessionState.WriteMemberName(writer, token); }
	internal static void EmitTypeReference(CodeWriter writer, uint token) { SessionState.WriteToken(writer, token); }
	internal static void WritePosition(CodeWriter writer, uint token) { SessionState.WriteToken(writer, token); }

	/// <summary>
	/// An unsigned 32-bit literal, in hex when HexValues is on.
	/// </summary>
	internal static void WriteUnsigned(CodeWriter writer, uint value) {
		if (DisplayOptions.HexValues)
			writer.Write(new ResourceName(Prefix.Hex + value.ToString("X")));
		else
			writer.Write(new ResourceName(value.ToString()));
	}

	// A static field read (UIntLiteral).
	internal static void WriteStaticFieldName(CodeWriter writer, uint token) { SessionState.WriteQualifiedName(writer, token); }

	// The literal writer under the names its callers use.
	internal static void WriteNumber(CodeWriter writer, uint value) { SessionState.WriteUnsigned(writer, value); }
	internal static void WriteUInt32(CodeWriter writer, uint value) { SessionState.WriteUnsigned(writer, value); }
}
