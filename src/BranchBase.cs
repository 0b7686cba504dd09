/// <summary>
/// Listing part of BranchBase: the mnemonic of an instruction.
/// </summary>
abstract partial class BranchBase
{
	/// <summary>
	/// Mnemonic of the instruction kind. SnippetTable holds them in Owner order, Owner 2 first
	/// (Nop); slots 155 and 193 are Stelem_I2 and Clt.
	/// </summary>
	internal static IEmitItem FormatLabel(Owner label)
	{
		// Owner values start at 2, so subtracting 2 maps the first value to slot 0. Owner 2 gives
		// Nop, and Owner 44 gives slot 42, Br_S. A value below 2 or above 214 falls outside the
		// 213 slots, and the array access throws IndexOutOfRangeException.
		return Mnemonics[(int)label - 2];
	}

	/// <summary>
	/// Cache for the table. It stays null until Mnemonics is first read, and after that the same
	/// array is returned on every read.
	/// </summary>
	private static IEmitItem[] mnemonics;

	/// <summary>
	/// Filled on first read, so the SnippetTable items are read only when a mnemonic is first
	/// needed.
	/// </summary>
	private static IEmitItem[] Mnemonics
	{
		get
		{
			// Only the first read builds the array; later reads skip straight to the return.
			if (mnemonics == null)
			{
				// Position is the whole contract here: entry i is the mnemonic for Owner value i +
				// 2. Inserting, removing or reordering an item shifts every later mnemonic by one
				// slot. Each row holds six items and the last holds three, for 213 in all, with
				// Refanytype last at slot 212 (Owner 214). A new Owner value needs its item at the
				// matching position, or FormatLabel returns a neighbour's mnemonic.
				mnemonics = new IEmitItem[] {
					SnippetTable.Nop, SnippetTable.Break, SnippetTable.Ldarg_0, SnippetTable.Ldarg_1, SnippetTable.Ldarg_2, SnippetTable.Ldarg_3,
					SnippetTable.Ldloc_0, SnippetTable.Ldloc_1, SnippetTable.Ldloc_2, SnippetTable.Ldloc_3, SnippetTable.Stloc_0, SnippetTable.Stloc_1,
					SnippetTable.Stloc_2, SnippetTable.Stloc_3, SnippetTable.Ldarg_S, SnippetTable.Ldarga_S, SnippetTable.Starg_S, SnippetTable.Ldloc_S,
					SnippetTable.Ldloca_S, SnippetTable.Stloc_S, SnippetTable.Ldnull, SnippetTable.Ldc_I4_M1, SnippetTable.Ldc_I4_0, SnippetTable.Ldc_I4_1,
					SnippetTable.Ldc_I4_2, SnippetTable.Ldc_I4_3, SnippetTable.Ldc_I4_4, SnippetTable.Ldc_I4_5, SnippetTable.Ldc_I4_6, SnippetTable.Ldc_I4_7,
					SnippetTable.Ldc_I4_8, SnippetTable.Ldc_I4_S, SnippetTable.Ldc_I4, SnippetTable.Ldc_I8, SnippetTable.Ldc_R4, SnippetTable.Ldc_R8,
					SnippetTable.Dup, SnippetTable.Pop, SnippetTable.Jmp, SnippetTable.Call, SnippetTable.Calli, SnippetTable.Ret,
					SnippetTable.Br_S, SnippetTable.Brfalse_S, SnippetTable.Brtrue_S, SnippetTable.Beq_S, SnippetTable.Bge_S, SnippetTable.Bgt_S,
					SnippetTable.Ble_S, SnippetTable.Blt_S, SnippetTable.Bne_Un_S, SnippetTable.Bge_Un_S, SnippetTable.Bgt_Un_S, SnippetTable.Ble_Un_S,
					SnippetTable.Blt_Un_S, SnippetTable.Br, SnippetTable.Brfalse, SnippetTable.Brtrue, SnippetTable.Beq, SnippetTable.Bge,
					SnippetTable.Bgt, SnippetTable.Ble, SnippetTable.Blt, SnippetTable.Bne_Un, SnippetTable.Bge_Un, SnippetTable.Bgt_Un,
					SnippetTable.Ble_Un, SnippetTable.Blt_Un, SnippetTable.Switch, SnippetTable.Ldind_I1, SnippetTable.Ldind_U1, SnippetTable.Ldind_I2,
					SnippetTable.Ldind_U2, SnippetTable.Ldind_I4, SnippetTable.Ldind_U4, SnippetTable.Ldind_I8, SnippetTable.Ldind_I, SnippetTable.Ldind_R4,
					SnippetTable.Ldind_R8, SnippetTable.Ldind_Ref, SnippetTable.Stind_Ref, SnippetTable.Stind_I1, SnippetTable.Stind_I2, SnippetTable.Stind_I4,
					SnippetTable.Stind_I8, SnippetTable.Stind_R4, SnippetTable.Stind_R8, SnippetTable.Add, SnippetTable.Sub, SnippetTable.Mul,
					SnippetTable.Div, SnippetTable.Div_Un, SnippetTable.Rem, SnippetTable.Rem_Un, SnippetTable.And, SnippetTable.Or,
					SnippetTable.Xor, SnippetTable.Shl, SnippetTable.Shr, SnippetTable.Shr_Un, SnippetTable.Neg, SnippetTable.Not,
					SnippetTable.Conv_I1, SnippetTable.Conv_I2, SnippetTable.Conv_I4, SnippetTable.Conv_I8, SnippetTable.Conv_R4, SnippetTable.Conv_R8,
					SnippetTable.Conv_U4, SnippetTable.Conv_U8, SnippetTable.Callvirt, SnippetTable.Cpobj, SnippetTable.Ldobj, SnippetTable.Ldstr,
					SnippetTable.Newobj, SnippetTable.Castclass, SnippetTable.Isinst, SnippetTable.Conv_R_Un, SnippetTable.Unbox, SnippetTable.Throw,
					SnippetTable.Ldfld, SnippetTable.Ldflda, SnippetTable.Stfld, SnippetTable.Ldsfld, SnippetTable.Ldsflda, SnippetTable.Stsfld,
					SnippetTable.Stobj, SnippetTable.Conv_Ovf_I1_Un, SnippetTable.Conv_Ovf_I2_Un, SnippetTable.Conv_Ovf_I4_Un, SnippetTable.Conv_Ovf_I8_Un, SnippetTable.Conv_Ovf_U1_Un,
					SnippetTable.Conv_Ovf_U2_Un, SnippetTable.Conv_Ovf_U4_Un, SnippetTable.Conv_Ovf_U8_Un, SnippetTable.Conv_Ovf_I_Un, SnippetTable.Conv_Ovf_U_Un, SnippetTable.Box,
					SnippetTable.Newarr, SnippetTable.Ldlen, SnippetTable.Ldelema, SnippetTable.Ldelem_I1, SnippetTable.Ldelem_U1, SnippetTable.Ldelem_I2,
					SnippetTable.Ldelem_U2, SnippetTable.Ldelem_I4, SnippetTable.Ldelem_U4, SnippetTable.Ldelem_I8, SnippetTable.Ldelem_I, SnippetTable.Ldelem_R4,
					SnippetTable.Ldelem_R8, SnippetTable.Ldelem_Ref, SnippetTable.Stelem_I, SnippetTable.Stelem_I1, SnippetTable.Stelem_I2, SnippetTable.Stelem_I4,
					SnippetTable.Stelem_I8, SnippetTable.Stelem_R4, SnippetTable.Stelem_R8, SnippetTable.Stelem_Ref, SnippetTable.Conv_Ovf_I1, SnippetTable.Conv_Ovf_U1,
					SnippetTable.Conv_Ovf_I2, SnippetTable.Conv_Ovf_U2, SnippetTable.Conv_Ovf_I4, SnippetTable.Conv_Ovf_U4, SnippetTable.Conv_Ovf_I8, SnippetTable.Conv_Ovf_U8,
					SnippetTable.Refanyval, SnippetTable.Ckfinite, SnippetTable.Mkrefany, SnippetTable.Ldtoken, SnippetTable.Conv_U2, SnippetTable.Conv_U1,
					SnippetTable.Conv_I, SnippetTable.Conv_Ovf_I, SnippetTable.Conv_Ovf_U, SnippetTable.Add_Ovf, SnippetTable.Add_Ovf_Un, SnippetTable.Mul_Ovf,
					SnippetTable.Mul_Ovf_Un, SnippetTable.Sub_Ovf, SnippetTable.Sub_Ovf_Un, SnippetTable.Endfinally, SnippetTable.Leave, SnippetTable.Leave_S,
					SnippetTable.Stind_I, SnippetTable.Conv_U, SnippetTable.Arglist, SnippetTable.Ceq, SnippetTable.Cgt, SnippetTable.Cgt_Un,
					SnippetTable.Clt, SnippetTable.Clt_Un, SnippetTable.Ldftn, SnippetTable.Ldvirtftn, SnippetTable.Ldarg, SnippetTable.Ldarga,
					SnippetTable.Starg, SnippetTable.Ldloc, SnippetTable.Ldloca, SnippetTable.Stloc, SnippetTable.Localloc, SnippetTable.Endfilter,
					SnippetTable.Unaligned, SnippetTable.Volatile, SnippetTable.Tailcall, SnippetTable.Initobj, SnippetTable.Cpblk, SnippetTable.Initblk,
					SnippetTable.Rethrow, SnippetTable.Sizeof, SnippetTable.Refanytype
				};
			}
			// The shared array itself is returned, so a write into it changes what every later
			// FormatLabel call gives.
			return mnemonics;
		}
	}
}
