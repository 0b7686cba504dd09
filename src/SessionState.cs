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
	internal static void WriteToken(CodeWriter x, uint y) {
		int row = (int)(y & 0xFFFFFF);
		switch (y >> 24) {
		case 0x01:
			IlWriter.WriteType(x, Token.ReferencedType, row);
			return;
		case 0x02:
			IlWriter.WriteType(x, Token.DefinedType, row);
			return;
		case 0x1B:
			IlWriter.WriteType(x, Token.SpecType, row);
			return;
		case 0x04:
			CodeEmitter.EmitOperand(x, ResourceTable.FieldsTable.entries[row] as Layout.FieldRow);
			return;
		case 0x06:
			CodeEmitter.EmitCall(x, ResourceTable.MethodDefsTable.entries[row] as EntryTable.EntryRecord);
			return;
		case 0x0A:
			// Member references are kept in two tables: methods (MemberRefsTable) and fields
			// (ImportsTable).
			ModifierTable.ModifierEntry method = SessionState.FindMethodRef(row);
			if (method != null) {
				CodeEmitter.EmitCallSite(x, method);
				return;
			}
			CodeEmitter.EmitOperandRef(x, ResourceTable.ImportsTable.entries[row] as RefTable.RefEntry);
			return;
		case 0x70:
			// A string operand: the loader keeps its index in the name table (DecodeBody).
			x.Write(new LiteralText("\"" + NumberFormatter.EscapeString(AppGlobals.NamePool.GetAt(row)) + "\""));
			return;
		}
		x.Write(new ResourceName(Prefix.Hex + y.ToString("X8")));
	}

	/// <summary>
	/// The type a constructor token belongs to (object creation).
	/// </summary>
	internal static void WriteConstructedType(CodeWriter x, uint y) {
		int row = (int)(y & 0xFFFFFF);
		if (y >> 24 == 0x06) {
			EntryTable.EntryRecord constructor = ResourceTable.MethodDefsTable.entries[row] as EntryTable.EntryRecord;
			NameBuilder.EmitTypeName(x, (constructor.Node.Parent as DefinitionNode).Definition);
			return;
		}
		ModifierTable.ModifierEntry reference = SessionState.FindMethodRef(row);
		if (y >> 24 == 0x0A && reference != null) {
			IlWriter.WriteType(x, Token.ReferencedType, reference.DefinitionIndex);
			return;
		}
		SessionState.WriteToken(x, y);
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
	internal static void WriteMemberName(CodeWriter x, uint y) {
		int row = (int)(y & 0xFFFFFF);
		switch (y >> 24) {
		case 0x04:
			Layout.FieldRow field = ResourceTable.FieldsTable.entries[row] as Layout.FieldRow;
			if (((RecordItem)field).Node != null)
				x.Write(new FieldNameSegment(((RecordItem)field).Node));
			else
				x.Write(new ResourceName(AppGlobals.NamePool.GetAt(field.NameIndex)));
			return;
		case 0x06:
			EntryTable.EntryRecord method = ResourceTable.MethodDefsTable.entries[row] as EntryTable.EntryRecord;
			if (((RecordItem)method).Node != null)
				x.Write(new MethodNameSegment(((RecordItem)method).Node));
			else
				x.Write(new ResourceName(AppGlobals.NamePool.GetAt(method.ResourceId)));
			return;
		case 0x0A:
			ModifierTable.ModifierEntry reference = SessionState.FindMethodRef(row);
			if (reference != null) {
				x.Write(new ResourceName(AppGlobals.NamePool.GetAt(reference.NameIndex)));
				return;
			}
			break;
		}
		SessionState.WriteToken(x, y);
	}

	/// <summary>
	/// A type as code names it, or a static member: its type, a dot and its name.
	/// </summary>
	internal static void WriteQualifiedName(CodeWriter x, uint y) {
		int row = (int)(y & 0xFFFFFF);
		TreeItem member = null;
		switch (y >> 24) {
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
				IlWriter.WriteType(x, Token.DefinedType, reference.DefinitionIndex);
			else if (reference.SubFlags == 27)
				IlWriter.WriteType(x, Token.SpecType, reference.DefinitionIndex);
			else
				IlWriter.WriteType(x, Token.ReferencedType, reference.DefinitionIndex);
			x.Write(SyntaxTokens.SyntaxToken13);
			SessionState.WriteMemberName(x, y);
			return;
		}
		if (member != null && member.Parent is DefinitionNode) {
			NameBuilder.EmitTypeName(x, (member.Parent as DefinitionNode).Definition);
			x.Write(SyntaxTokens.SyntaxToken13);
			SessionState.WriteMemberName(x, y);
			return;
		}
		SessionState.WriteToken(x, y);
	}

	// The token writers under the names the code nodes use: a type or static member, or a member
	// reached through an object.
	internal static void WriteTypeOrStaticMember(CodeWriter x, uint y) { SessionState.WriteQualifiedName(x, y); }
	internal static void WriteObjectMemberName(CodeWriter x, uint y) { SessionState.WriteMemberName(x, y); }
	internal static void WriteMethodName(CodeWriter x, uint y) { SessionState.WriteMemberName(x, y); }
	internal static void WriteArrayElementType(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }
	internal static void WriteAssignedFieldName(CodeWriter x, uint y) { SessionState.WriteMemberName(x, y); }
	internal static void WriteStaticFieldTarget(CodeWriter x, uint y) { SessionState.WriteQualifiedName(x, y); }
	internal static void EmitMemberName(CodeWriter x, uint y) { SessionState.WriteMemberName(x, y); }
	internal static void EmitTypeReference(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }
	internal static void WritePosition(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }

	/// <summary>
	/// An unsigned 32-bit literal, in hex when HexValues is on.
	/// </summary>
	internal static void WriteUnsigned(CodeWriter x, uint y) {
		if (DisplayOptions.HexValues)
			x.Write(new ResourceName(Prefix.Hex + y.ToString("X")));
		else
			x.Write(new ResourceName(y.ToString()));
	}

	// A static field read (UIntLiteral).
	internal static void WriteStaticFieldName(CodeWriter x, uint y) { SessionState.WriteQualifiedName(x, y); }

	// The literal writer under the names its callers use.
	internal static void WriteNumber(CodeWriter x, uint y) { SessionState.WriteUnsigned(x, y); }
	internal static void WriteUInt32(CodeWriter x, uint y) { SessionState.WriteUnsigned(x, y); }
}
