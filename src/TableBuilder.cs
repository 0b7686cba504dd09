using System.Collections;


internal partial class TableBuilder : ResourceTable
{
	
	internal TableBuilder(RecordContext context)
		: base(context)
	{
	}

	/// <summary>
	/// Entry 0 is skipped. The field order must match ReadTable exactly, and ExtendsTable is read back as
	/// one byte.
	/// </summary>
	internal override void WriteTable(Writer writer)
	{
		writer.Write(entries.Count - 1);
		for (int i = 1; i < entries.Count; i++)
		{
			MethodEntry entry = entries[i] as MethodEntry;
			writer.Write(entry.FlagBits);
			writer.Write(entry.NameIndex);
			writer.Write(entry.NamespaceIndex);
			writer.Write(entry.ExtendsTable);
			writer.Write(entry.ExtendsIndex);
			writer.Write(entry.SmallTag);
			writer.Write(entry.Extra);
			writer.Write(entry.SmallTagB);
			writer.Write(entry.ExtraB);
			writer.Write(entry.SmallTagC);
			writer.Write(entry.ExtraC);
			// A null Interfaces is written as count 0. ReadTable leaves Interfaces null for 0, so null survives
			// a round trip.
			if (entry.Interfaces != null)
			{
				writer.Write(entry.Interfaces.Length);
				for (int j = 0; j < entry.Interfaces.Length; j++)
				{
					writer.Write(entry.Interfaces[j].Table);
					writer.Write(entry.Interfaces[j].Row);
				}
			}
			else
			{
				writer.Write(0);
			}
		}
	}

	internal override void ReadTable(InputStream input)
	{
		int count = input.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			MethodEntry entry = new MethodEntry();
			// Number is 1-based: the first row read gets 1.
			entry.Number = i + 1;
			entry.FlagBits = input.ReadUInt16();
			entry.NameIndex = input.ReadInt32();
			entry.NamespaceIndex = input.ReadInt32();
			entry.ExtendsTable = input.ReadByte();
			entry.ExtendsIndex = input.ReadInt32();
			entry.SmallTag = input.ReadInt16();
			entry.Extra = input.ReadInt32();
			entry.SmallTagB = input.ReadInt16();
			entry.ExtraB = input.ReadInt32();
			entry.SmallTagC = input.ReadInt16();
			entry.ExtraC = input.ReadInt32();

			int interfaceCount = input.ReadInt32();
			if (interfaceCount > 0)
			{
				entry.Interfaces = new ArrayEntry[interfaceCount];
				for (int j = 0; j < interfaceCount; j++)
				{
					entry.Interfaces[j].Table = input.ReadByte();
					entry.Interfaces[j].Row = input.ReadInt32();
				}
			}
			entries.Add(entry);
		}
	}


	/// <summary>
	/// Sets FlagBits from Checksums by row index, starting at 1. Bits are only added, never
	/// cleared. Low bits 0 and 5 give 8, 1 and 2 give 1, 3 gives 2, 4 gives 4, 6 and 7 give 12.
	/// Example: value = 0x23 adds 2|16 = 18.
	/// </summary>
	internal void ApplyFlags(LookupTables tables)
	{
		uint[] flags = tables.Checksums;

		for (int i = 1; i < entries.Count; i++)
		{
			MethodEntry entry = entries[i] as MethodEntry;
			// Checksums must have at least entries.Count elements.
			uint value = flags[i];

			uint visibility = value & 7;
			if (visibility == 0)
			{
				entry.FlagBits |= 8;
			}
			if (visibility == 1)
			{
				entry.FlagBits |= 1;
			}
			if (visibility == 2)
			{
				entry.FlagBits |= 1;
			}
			if (visibility == 3)
			{
				entry.FlagBits |= 2;
			}
			if (visibility == 4)
			{
				entry.FlagBits |= 4;
			}
			if (visibility == 5)
			{
				entry.FlagBits |= 8;
			}
			if (visibility == 6 || visibility == 7)
			{
				entry.FlagBits |= 4;
				entry.FlagBits |= 8;
			}
			// The remaining bits map as follows: 32 to 16, 128 to 32, 256 to 64, 8192 to 128, 8 to
			// 256, 16 to 512.
			if ((value & 32) != 0)
			{
				entry.FlagBits |= 16;
			}
			if ((value & 128) != 0)
			{
				entry.FlagBits |= 32;
			}
			if ((value & 256) != 0)
			{
				entry.FlagBits |= 64;
			}
			if ((value & 8192) != 0)
			{
				entry.FlagBits |= 128;
			}
			if ((value & 8) != 0)
			{
				entry.FlagBits |= 256;
			}
			if ((value & 16) != 0)
			{
				entry.FlagBits |= 512;
			}
		}
	}


	internal partial class MethodEntry : RecordItem
	{
		internal int Number;
		internal Hashtable Attributes;
		internal byte ExtendsTable;
		// The implemented interfaces.
		internal ArrayEntry[] Interfaces;
		internal ushort FlagBits;
		internal int NameIndex;
		internal int NamespaceIndex;
		internal int ExtendsIndex;
		internal short SmallTag;
		internal int Extra;
		internal short SmallTagB;
		internal int ExtraB;
		internal short SmallTagC;
		internal int ExtraC;

		internal bool IsPublic()
		{
			return (FlagBits & 1) != 0;
		}

		internal bool IsPrivate()
		{
			return (FlagBits & 2) != 0;
		}

		internal bool IsFamily()
		{
			return (FlagBits & 4) != 0;
		}

		internal bool IsAssembly()
		{
			return (FlagBits & 8) != 0;
		}

		/// <summary>
		/// Always the opposite of IsInterface.
		/// </summary>
		internal bool IsNotInterface()
		{
			return (FlagBits & 16) == 0;
		}

		internal bool IsInterface()
		{
			return (FlagBits & 16) != 0;
		}

		internal bool IsAbstract()
		{
			return (FlagBits & 32) != 0;
		}

		internal bool IsSealed()
		{
			return (FlagBits & 64) != 0;
		}

		internal bool IsSerializable()
		{
			return (FlagBits & 128) != 0;
		}

		/// <summary>
		/// True only when neither 256 nor 512 is set.
		/// </summary>
		internal bool IsAutoLayout()
		{
			return (FlagBits & (256 | 512)) == 0;
		}

		internal bool IsSequentialLayout()
		{
			return (FlagBits & 256) != 0;
		}

		internal bool IsExplicitLayout()
		{
			return (FlagBits & 512) != 0;
		}

		internal bool HasSecurity()
		{
			return (FlagBits & 4096) != 0;
		}

		internal bool HasDefault()
		{
			return (FlagBits & 8192) != 0;
		}

		internal bool IsUnmanaged()
		{
			return (FlagBits & 16384) != 0;
		}

		internal bool IsInherited()
		{
			return (FlagBits & 32768) != 0;
		}

		/// <summary>
		/// The class segment is always added first. If the parent generates the rest, nothing more
		/// is added. Otherwise the namespace name is added only when withNamespace is set.
		/// </summary>
		internal void WriteSegments(CodeWriter writer, SegmentList segments, bool withNamespace)
		{
			segments.Add(new ClassNameSegment(base.Node));

			if (base.Node.Parent.TryGenerate(writer, segments, withNamespace))
				return;

			StringPool pool = ResourceTable.NamespacesTable;

			if (withNamespace)
			{
				StringPool.StringEntry entry = pool.entries[NamespaceIndex] as StringPool.StringEntry;

				// DefaultNameSegment is used only when the pool has a default and NamespaceIndex is that
				// index.
				if (pool.hasDefault && NamespaceIndex == pool.defaultIndex)
					segments.Add(new DefaultNameSegment(entry.Offset, pool));
				else
					segments.Add(new IdentifierSegment(entry.Offset, entry.IsDefault));

			}

			// NamespaceIndex is marked whenever MarkUsedStrings is on, even if withNamespace was false.
			if (DisplayOptions.MarkUsedStrings)
				pool.marks[NamespaceIndex] = true;
		}

		/// <summary>
		/// Fetched once, when the class is initialized.
		/// </summary>
		private static string defaultName = Strings._45();
		private static string alternateName = Strings._1();

		/// <summary>
		/// The NameIndex text is always pushed. The rest needs a non-null base.Node whose parent does
		/// not render it.
		/// </summary>
		internal void WriteName(NameBuilder builder, bool full)
		{
			builder.Push(AppGlobals.NamePool.GetAt(NameIndex));

			if (base.Node != null)
			{
				if (false == base.Node.Parent.TryRender(builder, full))
				{
					StringPool pool = ResourceTable.NamespacesTable;

					if (full)
					{
						if (NamespaceIndex == pool.defaultIndex)
							builder.Push(defaultName);
						else
							builder.Push(pool[NamespaceIndex]);
					}

					if (DisplayOptions.MarkUsedStrings)
						pool.marks[NamespaceIndex] = true;
				}

			}
		}
	}
}
