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
	/// (definition or member reference, through CodeEmitter). A token of any other table is written
	/// as its number.
	/// </summary>
	internal static void WriteToken(CodeWriter x, uint y) {
		int row = (int)(y & 0xFFFFFF);
		switch (y >> 24) {
		case 0x01:
			IlWriter._1(x, Token.ReferencedType, row);
			return;
		case 0x02:
			IlWriter._1(x, Token.DefinedType, row);
			return;
		case 0x1B:
			IlWriter._1(x, Token.SpecType, row);
			return;
		case 0x04:
			CodeEmitter.EmitOperand(x, ResourceTable.FieldsTable.entries[row] as Layout.FieldRow);
			return;
		case 0x06:
			CodeEmitter.EmitCall(x, ResourceTable.EnumTable.entries[row] as EntryTable.EntryRecord);
			return;
		case 0x0A:
			// Member references are kept in two tables: methods (ConstantsTable) and fields
			// (ImportsTable).
			ModifierTable.ModifierEntry method = SessionState.FindMethodRef(row);
			if (method != null) {
				CodeEmitter.EmitCallSite(x, method);
				return;
			}
			CodeEmitter.EmitOperandRef(x, ResourceTable.ImportsTable.entries[row] as RefTable.RefEntry);
			return;
		}
		x.Write(new ResourceName(Prefix.Hex + y.ToString("X8")));
	}

	/// <summary>
	/// The type a constructor token belongs to (object creation).
	/// </summary>
	internal static void _7(CodeWriter x, uint y) {
		int row = (int)(y & 0xFFFFFF);
		if (y >> 24 == 0x06) {
			EntryTable.EntryRecord constructor = ResourceTable.EnumTable.entries[row] as EntryTable.EntryRecord;
			NameBuilder.EmitTypeName(x, (constructor._1.Parent as DefinitionNode).Definition);
			return;
		}
		ModifierTable.ModifierEntry reference = SessionState.FindMethodRef(row);
		if (y >> 24 == 0x0A && reference != null) {
			IlWriter._1(x, Token.ReferencedType, reference.DefinitionIndex);
			return;
		}
		SessionState.WriteToken(x, y);
	}

	private static ModifierTable.ModifierEntry FindMethodRef(int row) {
		System.Collections.ArrayList entries = ResourceTable.ConstantsTable.entries;
		if (row < entries.Count)
			return entries[row] as ModifierTable.ModifierEntry;
		return null;
	}

	// The token writer under the names its callers use.
	internal static void _1(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }
	internal static void _3(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }
	internal static void _5(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }
	internal static void _8(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }
	internal static void _9(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }
	internal static void _10(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }
	internal static void EmitMemberName(CodeWriter x, uint y) { SessionState.WriteToken(x, y); }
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

	// The literal writer under the names its callers use.
	internal static void _4(CodeWriter x, uint y) { SessionState.WriteUnsigned(x, y); }
	internal static void WriteNumber(CodeWriter x, uint y) { SessionState.WriteUnsigned(x, y); }
	internal static void WriteUInt32(CodeWriter x, uint y) { SessionState.WriteUnsigned(x, y); }
}
