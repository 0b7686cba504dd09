/// <summary>
/// Listing part of BranchBase: the mnemonic of an instruction.
/// </summary>
abstract partial class BranchBase
{
	/// <summary>
	/// Mnemonic of the instruction kind. SnippetTable holds them in Owner order, Owner 2 first
	/// (Snippet1); slots 155 and 193 are named Context and NodeReader.
	/// </summary>
	internal static IEmitItem FormatLabel(Owner label)
	{
		return Mnemonics[(int)label - 2];
	}

	private static IEmitItem[] mnemonics;

	private static IEmitItem[] Mnemonics
	{
		get
		{
			if (mnemonics == null)
			{
				mnemonics = new IEmitItem[] {
					SnippetTable.Snippet1, SnippetTable.Snippet2, SnippetTable.Snippet3, SnippetTable.Snippet4, SnippetTable.Snippet5, SnippetTable.Snippet6,
					SnippetTable.Snippet7, SnippetTable.Snippet8, SnippetTable.Snippet9, SnippetTable.Snippet10, SnippetTable.Snippet11, SnippetTable.Snippet12,
					SnippetTable.Snippet13, SnippetTable.Snippet14, SnippetTable.Snippet15, SnippetTable.Snippet16, SnippetTable.Snippet17, SnippetTable.Snippet18,
					SnippetTable.Snippet19, SnippetTable.Snippet20, SnippetTable.Snippet21, SnippetTable.Snippet22, SnippetTable.Snippet23, SnippetTable.Snippet24,
					SnippetTable.Snippet25, SnippetTable.Snippet26, SnippetTable.Snippet27, SnippetTable.Snippet28, SnippetTable.Snippet29, SnippetTable.Snippet30,
					SnippetTable.Snippet31, SnippetTable.Snippet32, SnippetTable.Snippet33, SnippetTable.Snippet34, SnippetTable.Snippet35, SnippetTable.Snippet36,
					SnippetTable.Snippet37, SnippetTable.Snippet38, SnippetTable.Snippet39, SnippetTable.Snippet40, SnippetTable.Snippet41, SnippetTable.Snippet42,
					SnippetTable.Snippet43, SnippetTable.Snippet44, SnippetTable.Snippet45, SnippetTable.Snippet46, SnippetTable.Snippet47, SnippetTable.Snippet48,
					SnippetTable.Snippet49, SnippetTable.Snippet50, SnippetTable.Snippet51, SnippetTable.Snippet52, SnippetTable.Snippet53, SnippetTable.Snippet54,
					SnippetTable.Snippet55, SnippetTable.Snippet56, SnippetTable.Snippet57, SnippetTable.Snippet58, SnippetTable.Snippet59, SnippetTable.Snippet60,
					SnippetTable.Snippet61, SnippetTable.Snippet62, SnippetTable.Snippet63, SnippetTable.Snippet64, SnippetTable.Snippet65, SnippetTable.Snippet66,
					SnippetTable.Snippet67, SnippetTable.Snippet68, SnippetTable.Snippet69, SnippetTable.Snippet70, SnippetTable.Snippet71, SnippetTable.Snippet72,
					SnippetTable.Snippet73, SnippetTable.Snippet74, SnippetTable.Snippet75, SnippetTable.Snippet76, SnippetTable.Snippet77, SnippetTable.Snippet78,
					SnippetTable.Snippet79, SnippetTable.Snippet80, SnippetTable.Snippet81, SnippetTable.Snippet82, SnippetTable.Snippet83, SnippetTable.Snippet84,
					SnippetTable.Snippet85, SnippetTable.Snippet86, SnippetTable.Snippet87, SnippetTable.Snippet88, SnippetTable.Snippet89, SnippetTable.Snippet90,
					SnippetTable.Snippet91, SnippetTable.Snippet92, SnippetTable.Snippet93, SnippetTable.Snippet94, SnippetTable.Snippet95, SnippetTable.Snippet96,
					SnippetTable.Snippet97, SnippetTable.Snippet98, SnippetTable.Snippet99, SnippetTable.Snippet100, SnippetTable.Snippet101, SnippetTable.Snippet102,
					SnippetTable.Snippet103, SnippetTable.Snippet104, SnippetTable.Snippet105, SnippetTable.Snippet106, SnippetTable.Snippet107, SnippetTable.Snippet108,
					SnippetTable.Snippet109, SnippetTable.Snippet110, SnippetTable.Snippet111, SnippetTable.Snippet112, SnippetTable.Snippet113, SnippetTable.Snippet114,
					SnippetTable.Snippet115, SnippetTable.Snippet116, SnippetTable.Snippet117, SnippetTable.Snippet118, SnippetTable.Snippet119, SnippetTable.Snippet120,
					SnippetTable.Snippet121, SnippetTable.Snippet122, SnippetTable.Snippet123, SnippetTable.Snippet124, SnippetTable.Snippet125, SnippetTable.Snippet126,
					SnippetTable.Snippet127, SnippetTable.Snippet128, SnippetTable.Snippet129, SnippetTable.Snippet130, SnippetTable.Snippet131, SnippetTable.Snippet132,
					SnippetTable.Snippet133, SnippetTable.Snippet134, SnippetTable.Snippet135, SnippetTable.Snippet136, SnippetTable.Snippet137, SnippetTable.Snippet138,
					SnippetTable.Snippet139, SnippetTable.Snippet140, SnippetTable.Snippet141, SnippetTable.Snippet142, SnippetTable.Snippet143, SnippetTable.Snippet144,
					SnippetTable.Snippet145, SnippetTable.Snippet146, SnippetTable.Snippet147, SnippetTable.Snippet148, SnippetTable.Snippet149, SnippetTable.Snippet150,
					SnippetTable.Snippet151, SnippetTable.Snippet152, SnippetTable.Snippet153, SnippetTable.Snippet154, SnippetTable.Context, SnippetTable.Snippet156,
					SnippetTable.Snippet157, SnippetTable.Snippet158, SnippetTable.Snippet159, SnippetTable.Snippet160, SnippetTable.Snippet161, SnippetTable.Snippet162,
					SnippetTable.Snippet163, SnippetTable.Snippet164, SnippetTable.Snippet165, SnippetTable.Snippet166, SnippetTable.Snippet167, SnippetTable.Snippet168,
					SnippetTable.Snippet169, SnippetTable.Snippet170, SnippetTable.Snippet171, SnippetTable.Snippet172, SnippetTable.Snippet173, SnippetTable.Snippet174,
					SnippetTable.Snippet175, SnippetTable.Snippet176, SnippetTable.Snippet177, SnippetTable.Snippet178, SnippetTable.Snippet179, SnippetTable.Snippet180,
					SnippetTable.Snippet181, SnippetTable.Snippet182, SnippetTable.Snippet183, SnippetTable.Snippet184, SnippetTable.Snippet185, SnippetTable.Snippet186,
					SnippetTable.Snippet187, SnippetTable.Snippet188, SnippetTable.Snippet189, SnippetTable.Snippet190, SnippetTable.Snippet191, SnippetTable.Snippet192,
					SnippetTable.NodeReader, SnippetTable.Snippet194, SnippetTable.Snippet195, SnippetTable.Snippet196, SnippetTable.Snippet197, SnippetTable.Snippet198,
					SnippetTable.Snippet199, SnippetTable.Snippet200, SnippetTable.Snippet201, SnippetTable.Snippet202, SnippetTable.Snippet203, SnippetTable.Snippet204,
					SnippetTable.Snippet205, SnippetTable.Snippet206, SnippetTable.Snippet207, SnippetTable.Snippet208, SnippetTable.Snippet209, SnippetTable.Snippet210,
					SnippetTable.Snippet211, SnippetTable.Snippet212, SnippetTable.Snippet213
				};
			}
			return mnemonics;
		}
	}
}
