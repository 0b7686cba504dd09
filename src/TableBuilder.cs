using System.Collections;


internal partial class TableBuilder : ResourceTable
{
	
	internal TableBuilder(RecordContext x)
		: base(x)
	{
	}

	/// <summary>
	/// Entry 0 is skipped. The field order must match ReadTable exactly, and bws is read back as
	/// one byte.
	/// </summary>
	internal override void WriteTable(Writer x)
	{
		x.Write(entries.Count - 1);
		for (int i = 1; i < entries.Count; i++)
		{
			MethodEntry g = entries[i] as MethodEntry;
			x.Write(g.FlagBits);
			x.Write(g.NameIndex);
			x.Write(g.Slot);
			x.Write(g.bws);
			x.Write(g.Token);
			x.Write(g.SmallTag);
			x.Write(g.Extra);
			x.Write(g.SmallTagB);
			x.Write(g.ExtraB);
			x.Write(g.SmallTagC);
			x.Write(g.ExtraC);
			// A null bxa is written as count 0. ReadTable leaves bxa null for 0, so null survives
			// a round trip.
			if (g.bxa != null)
			{
				x.Write(g.bxa.Length);
				for (int j = 0; j < g.bxa.Length; j++)
				{
					x.Write(g.bxa[j].Table);
					x.Write(g.bxa[j].Row);
				}
			}
			else
			{
				x.Write(0);
			}
		}
	}

	internal override void ReadTable(InputStream x)
	{
		int g = x.ReadInt32();
		for (int i = 0; i < g; i++)
		{
			MethodEntry h = new MethodEntry();
			// Number is 1-based: the first row read gets 1.
			h.Number = i + 1;
			h.FlagBits = x.ReadUInt16();
			h.NameIndex = x.ReadInt32();
			h.Slot = x.ReadInt32();
			h.bws = x.ReadByte();
			h.Token = x.ReadInt32();
			h.SmallTag = x.ReadInt16();
			h.Extra = x.ReadInt32();
			h.SmallTagB = x.ReadInt16();
			h.ExtraB = x.ReadInt32();
			h.SmallTagC = x.ReadInt16();
			h.ExtraC = x.ReadInt32();

			int f = x.ReadInt32();
			if (f > 0)
			{
				h.bxa = new ArrayEntry[f];
				for (int j = 0; j < f; j++)
				{
					h.bxa[j].Table = x.ReadByte();
					h.bxa[j].Row = x.ReadInt32();
				}
			}
			entries.Add(h);
		}
	}


	/// <summary>
	/// Sets FlagBits from Checksums by row index, starting at 1. Bits are only added, never
	/// cleared. Low bits 0 and 5 give 8, 1 and 2 give 1, 3 gives 2, 4 gives 4, 6 and 7 give 12.
	/// Example: v = 0x23 adds 2|16 = 18.
	/// </summary>
	internal void ApplyFlags(LookupTables x)
	{
		uint[] jir = x.Checksums;

		for (int i = 1; i < entries.Count; i++)
		{
			MethodEntry a = entries[i] as MethodEntry;
			// Checksums must have at least entries.Count elements.
			uint v = jir[i];

			uint vis = v & 7;
			if (vis == 0)
			{
				a.FlagBits |= 8;
			}
			if (vis == 1)
			{
				a.FlagBits |= 1;
			}
			if (vis == 2)
			{
				a.FlagBits |= 1;
			}
			if (vis == 3)
			{
				a.FlagBits |= 2;
			}
			if (vis == 4)
			{
				a.FlagBits |= 4;
			}
			if (vis == 5)
			{
				a.FlagBits |= 8;
			}
			if (vis == 6 || vis == 7)
			{
				a.FlagBits |= 4;
				a.FlagBits |= 8;
			}
			// The remaining bits map as follows: 32 to 16, 128 to 32, 256 to 64, 8192 to 128, 8 to
			// 256, 16 to 512.
			if ((v & 32) != 0)
			{
				a.FlagBits |= 16;
			}
			if ((v & 128) != 0)
			{
				a.FlagBits |= 32;
			}
			if ((v & 256) != 0)
			{
				a.FlagBits |= 64;
			}
			if ((v & 8192) != 0)
			{
				a.FlagBits |= 128;
			}
			if ((v & 8) != 0)
			{
				a.FlagBits |= 256;
			}
			if ((v & 16) != 0)
			{
				a.FlagBits |= 512;
			}
		}
	}


	internal partial class MethodEntry : RecordItem
	{
		internal int Number;
		internal Hashtable Attributes;
		internal byte bws;
		// The implemented interfaces.
		internal ArrayEntry[] bxa;
		internal ushort FlagBits;
		internal int NameIndex;
		internal int Slot;
		internal int Token;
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

		internal bool IsStatic()
		{
			return (FlagBits & 8) != 0;
		}

		/// <summary>
		/// Always the opposite of IsSealed.
		/// </summary>
		internal bool IsNotSealed()
		{
			return (FlagBits & 16) == 0;
		}

		internal bool IsSealed()
		{
			return (FlagBits & 16) != 0;
		}

		internal bool IsInitOnly()
		{
			return (FlagBits & 32) != 0;
		}

		internal bool IsLiteral()
		{
			return (FlagBits & 64) != 0;
		}

		internal bool IsSpecial()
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

		internal bool IsHideBySig()
		{
			return (FlagBits & 256) != 0;
		}

		internal bool IsNewSlot()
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
		/// is added. Otherwise the Slot name is added only when z is set.
		/// </summary>
		internal void WriteSegments(CodeWriter x, SegmentList y, bool z)
		{
			y.Add(new ClassNameSegment(base.Node));

			if (base.Node.Parent.TryGenerate(x, y, z))
				return;

			StringPool a = ResourceTable.NamespacesTable;

			if (z)
			{
				StringPool.StringEntry b = a.entries[Slot] as StringPool.StringEntry;

				// DefaultNameSegment is used only when the pool has a default and Slot is that
				// index.
				if (a.hasDefault && Slot == a.defaultIndex)
					y.Add(new DefaultNameSegment(b.Offset, a));
				else
					y.Add(new IdentifierSegment(b.Offset, b.IsDefault));

			}

			// Slot is marked whenever OptionFlag21 is on, even if z was false.
			if (DisplayOptions.MarkUsedStrings)
				a.marks[Slot] = true;
		}

		/// <summary>
		/// Fetched once, when the class is initialized.
		/// </summary>
		private static string defaultName = Strings._45();
		private static string alternateName = Strings._1();

		/// <summary>
		/// The NameIndex text is always pushed. The rest needs a non-null base._1 whose parent does
		/// not render it.
		/// </summary>
		internal void WriteName(NameBuilder x, bool y)
		{
			x.Push(AppGlobals.NamePool.GetAt(NameIndex));

			if (base.Node != null)
			{
				if (false == base.Node.Parent.TryRender(x, y))
				{
					StringPool a = ResourceTable.NamespacesTable;

					if (y)
					{
						if (Slot == a.defaultIndex)
							x.Push(defaultName);
						else
							x.Push(a[Slot]);
					}

					if (DisplayOptions.MarkUsedStrings)
						a.marks[Slot] = true;
				}

			}
		}
	}
}
