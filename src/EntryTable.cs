internal partial class EntryTable : ResourceTable {
	internal EntryTable(RecordContext context) : base(context) {
	}

	/// <summary>
	/// Entry 0 is skipped. The field order must match ReadTable exactly; a null byte block is
	/// written as length 0, which ReadTable reads back as null.
	/// </summary>
	internal override void WriteTable(Writer writer) {
		// The count written leaves out entry 0, and the loop below starts at 1 to match. For
		// example, 4 entries write a count of 3 followed by records 1 to 3.
		writer.Write(this.entries.Count - 1);
		for (int index = 1; index < this.entries.Count; index++) {
			// Every entry from index 1 on is expected to be an EntryRecord. Any other type makes
			// the 'as' cast give null, and the field reads below then throw.
			EntryTable.EntryRecord record = this.entries[index] as EntryTable.EntryRecord;
			writer.Write(record.Flags);
			writer.Write(record.CallingConvention);
			writer.Write(record.ResourceId);
			writer.Write(record.Category);
			writer.Write(record.Group);
			writer.Write(record.Length);
			// ReturnKind is stored as a single byte, and ReadTable casts that byte back to Token.
			writer.Write((byte)record.ReturnKind);
			writer.Write(record.Size);
			writer.Write(record.Priority);
			writer.Write(record.Layer);
			writer.Write(record.Start);
			writer.Write(record.Weight);
			writer.Write(record.Extent);
			writer.Write(record.Rank);
			writer.Write(record.Limit);
			// The three byte blocks are written length-prefixed in a fixed order: Payload, Extra,
			// Tail.
			WriteBlock(writer, record.Payload);
			WriteBlock(writer, record.Extra);
			WriteBlock(writer, record.Tail);
			writer.Write(record.FailureStatus);
		}
	}

	/// <summary>
	/// Writes an Int32 length and then the bytes. Both null and an empty array produce length 0, so
	/// after a round trip through ReadTable an empty array comes back as null.
	/// </summary>
	private static void WriteBlock(Writer writer, byte[] block) {
		if (block == null) {
			writer.Write(0);
			return;
		}
		writer.Write(block.Length);
		writer.Write(block);
	}

	/// <summary>
	/// Reads records in the same field order and with the same widths that WriteTable writes, and
	/// appends each one to entries. EntryIndex starts at 1, matching WriteTable's skip of entry 0.
	/// </summary>
	internal override void ReadTable(InputStream input) {
		// A count of zero or a negative count reads no records.
		for (int count = input.ReadInt32(), index = 0; index < count; index++) {
			EntryTable.EntryRecord record = new EntryTable.EntryRecord();
			record.EntryIndex = index + 1;
			record.Flags = input.ReadUInt32();
			record.CallingConvention = input.ReadByte();
			record.ResourceId = input.ReadInt32();
			record.Category = input.ReadByte();
			record.Group = input.ReadInt16();
			record.Length = input.ReadInt32();
			record.ReturnKind = (Token)input.ReadByte();
			record.Size = input.ReadInt32();
			record.Priority = input.ReadByte();
			record.Layer = input.ReadInt16();
			record.Start = input.ReadInt32();
			record.Weight = input.ReadInt16();
			record.Extent = input.ReadInt32();
			record.Rank = input.ReadInt16();
			record.Limit = input.ReadInt32();
			// A block length of zero or less leaves the field null and reads no bytes.
			int blockLength = input.ReadInt32();
			if (blockLength > 0) {
				record.Payload = input.ReadBytes(blockLength);
			}
			blockLength = input.ReadInt32();
			if (blockLength > 0) {
				record.Extra = input.ReadBytes(blockLength);
			}
			blockLength = input.ReadInt32();
			if (blockLength > 0) {
				record.Tail = input.ReadBytes(blockLength);
			}
			record.FailureStatus = input.ReadByte();
			this.entries.Add(record);
		}
	}

	/// <summary>
	/// For each entry from index 1, reads lengths[index] and codes[index] at that same index, so
	/// both arrays need at least entries.Count elements. This method only ORs bits into Flags and
	/// never clears any. Example: attributes 37 has kind 5, which adds 4 and 8, and has bit 32 set,
	/// which adds 32, giving 44 in total.
	/// </summary>
	internal void ApplyFlags(LookupTables tables) {
		ushort[] codes = tables.Codes;
		ushort[] lengths = tables.Lengths;
		for (int index = 1; index < this.entries.Count; index++) {
			EntryTable.EntryRecord record = this.entries[index] as EntryTable.EntryRecord;
			ushort attributes = lengths[index];
			// The low three bits select a case: 1 maps to 2, 2 to 4|8, 3 to 8, 4 to 4, 5 to 4|8
			// and 6 to 1. Kinds 0 and 7 add nothing.
			int kind = attributes & 7;
			if (kind == 1) {
				record.Flags |= 2u;
			}
			if (kind == 2) {
				record.Flags |= 4u;
				record.Flags |= 8u;
			}
			if (kind == 3) {
				record.Flags |= 8u;
			}
			if (kind == 4) {
				record.Flags |= 4u;
			}
			if (kind == 5) {
				record.Flags |= 4u;
				record.Flags |= 8u;
			}
			if (kind == 6) {
				record.Flags |= 1u;
			}
			if ((attributes & 16) != 0) {
				record.Flags |= 16u;
			}
			bool hasBit32 = false;
			bool hasBit64 = false;
			if ((attributes & 32) != 0) {
				hasBit32 = true;
			}
			if ((attributes & 64) != 0) {
				hasBit64 = true;
			}
			// When attribute bits 32 and 64 are both set, neither is copied. When only one is set,
			// it maps to the Flags bit of the same value.
			if (!hasBit32 || !hasBit64) {
				if (hasBit32) {
					record.Flags |= 32u;
				}
				if (hasBit64) {
					record.Flags |= 64u;
				}
			}
			// Attribute bit 1024 maps to Flags 256, and attribute bit 8192 maps to Flags 512.
			if ((attributes & 1024) != 0) {
				record.Flags |= 256u;
			}
			if ((attributes & 8192) != 0) {
				record.Flags |= 512u;
			}
			ushort code = codes[index];
			// Both low bits of code must be set for this to apply. A code ending in 1 or 2 adds
			// nothing here.
			if ((code & 3) == 3) {
				record.Flags |= 262144u;
			}
			if ((code & 4096) != 0) {
				record.Flags |= 524288u;
			}
		}
	}

	/// <summary>
	/// Only bit 32 of value matters; when it is set, Flags bit 268435456 is added, which
	/// HasFlag268435456 reads. Other bits are ignored.
	/// </summary>
	internal static void ApplyExtendedFlag(EntryTable.EntryRecord record, byte value) {
		if ((value & 32) != 0) {
			record.Flags |= 268435456u;
		}
	}

	internal partial class EntryRecord : RecordItem {
		/// <summary>
		/// Set by ReadTable to this record's position in entries, starting at 1.
		/// </summary>
		internal int EntryIndex;

		/// <summary>
		/// Bit set that ApplyFlags, SetSource, MarkDeferred, SetFlag16384 and MarkFlag32768 add to
		/// and UpdateFlags partly clears. Each accessor below tests a single bit.
		/// </summary>
		internal uint Flags;

		// Calling convention byte of the signature.
		internal byte CallingConvention;

		// The return type: its kind (ReturnKind), its row (Size) and its modifiers (Priority).
		internal Token ReturnKind;

		// 0, or the LoadStatus of a body that could not be read or decoded.
		internal byte FailureStatus;

		internal int ResourceId;

		internal byte Category;

		internal short Group;

		internal int Length;

		internal int Size;

		internal byte Priority;

		internal short Layer;

		internal int Start;

		internal short Weight;

		internal int Extent;

		internal short Rank;

		internal int Limit;

		internal byte[] Payload;

		internal byte[] Extra;

		internal byte[] Tail;

		/// <summary>
		/// IsVirtual tests bit 64 and IsOverride tests bit 128; each accessor is keyed by the bit
		/// it reads, not by its position in this list.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsPublic() {
					return ((this.Flags & 1u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsPrivate() {
					return ((this.Flags & 2u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsFamily() {
					return ((this.Flags & 4u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsAssembly() {
					return ((this.Flags & 8u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsStatic() {
					return ((this.Flags & 16u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsFinal() {
					return ((this.Flags & 32u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsOverride() {
					return ((this.Flags & 128u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsVirtual() {
					return ((this.Flags & 64u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsAbstract() {
					return ((this.Flags & 256u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsPInvoke() {
					return ((this.Flags & 512u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool HasFlag1024() {
					return ((this.Flags & 1024u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool HasFlag268435456() {
					return ((this.Flags & 268435456u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool WasDeferred() {
					return ((this.Flags & 2048u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool HasLoadFailure() {
					return ((this.Flags & 4096u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsDeferred() {
					return ((this.Flags & 8192u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool HasFlag32768() {
					return ((this.Flags & 32768u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool HasFlag65536() {
					return ((this.Flags & 65536u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool HasFlag131072() {
					return ((this.Flags & 131072u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsRuntimeImplemented() {
					return ((this.Flags & 262144u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsInternalCall() {
					return ((this.Flags & 524288u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool LacksFlag1048576() {
					// Inverted test: this returns true when bit 1048576 is clear.
					return ((this.Flags & 1048576u) == 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool IsMethodImplBody() {
					return ((this.Flags & 2097152u) != 0u);
				}

		/// <summary>
		/// Sets bit 4096, so HasLoadFailure becomes true, and keeps the status byte that WriteTable
		/// saves as the last field of the record.
		/// </summary>
		internal void SetSource(LoadStatus source) {
			this.Flags |= 4096u;
			this.FailureStatus = (byte)source;
		}

		/// <summary>
		/// Category tells how the member is written: 0 with its own modifiers, other values
		/// through OperandWriter.
		/// </summary>
		internal void SetKind(int kind) {
			// The cast keeps only the low 8 bits, so 300 is stored as 44.
			this.Category = (byte)kind;
		}

		/// <summary>
		/// Bit 8192 is read by IsDeferred, and UpdateFlags turns it into bit 2048.
		/// </summary>
		internal void MarkDeferred() {
			this.Flags |= 8192u;
		}

		[System.Runtime.CompilerServices.SpecialName]
				internal bool HasFlag16384() {
					return ((this.Flags & 16384u) != 0u);
				}

		[System.Runtime.CompilerServices.SpecialName]
				internal void SetFlag16384(bool value) {
					if (value) {
						this.Flags |= 16384u;
						return;
					}
					// The mask is all ones except bit 16384, so only that bit is cleared.
					this.Flags &= 4294950911u;
				}

		internal void MarkFlag32768() {
			this.Flags |= 32768u;
		}

		/// <summary>
		/// The deferred test must run before the mask, because the mask clears 8192. The mask
		/// clears bits 4096, 8192, 65536 and 131072 and leaves FailureStatus unchanged.
		/// </summary>
		internal void UpdateFlags() {
			if (this.IsDeferred()) {
				this.Flags |= 2048u;
			}
			this.Flags &= 4294758399u;
		}

		/// <summary>
		/// Adds a segment for this record's own node, then hands the rest of the output to its
		/// parent. When that parent has children, the parent is skipped and the grandparent
		/// generates instead.
		/// </summary>
		internal void Serialize(CodeWriter writer, SegmentList segments, bool full) {
			segments.Add(new TypeNameSegment(base.Node));
			TreeItem parent = base.Node.Parent;
			if (parent.HasChildren) {
				parent.Parent.TryGenerate(writer, segments, full);
				return;
			}
			parent.TryGenerate(writer, segments, full);
		}

		internal void SerializeTo(NameBuilder builder, bool full) {
			// Pushes the name found at ResourceId in the shared name pool, then renders the parent
			// chain in the same way Serialize does.
			builder.Push(AppGlobals.NamePool.GetAt(this.ResourceId));
			TreeItem parent = base.Node.Parent;
			if (parent.HasChildren) {
				parent.Parent.TryRender(builder, full);
				return;
			}
			parent.TryRender(builder, full);
		}
	}
}
