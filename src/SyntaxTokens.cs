/// <summary>
/// Operator and punctuation texts, each built once at class load.
/// </summary>
internal class SyntaxTokens
{
	internal static OperatorText SyntaxToken01 = new OperatorText(Strings._484());
	internal static OperatorText SyntaxToken02 = new OperatorText(Strings._533());
	internal static OperatorText SyntaxToken03 = new OperatorText(Strings._154());
	internal static OperatorText SyntaxToken04 = new OperatorText(Strings._121());
	/// <summary>
	/// A suffix " " variant adds a trailing space; " x " variants space binary operators on both
	/// sides.
	/// </summary>
	internal static OperatorText SyntaxToken05 = new OperatorText(Strings._121() + " ");
	internal static OperatorText SyntaxToken06 = new OperatorText(Strings._143());
	internal static OperatorText SyntaxToken07 = new OperatorText(Strings._143() + " ");
	internal static OperatorText SyntaxToken08 = new OperatorText(Strings._674());
	internal static OperatorText SyntaxToken09 = new OperatorText(Strings._625());
	internal static OperatorText SyntaxToken10 = new OperatorText(Strings._761());
	internal static OperatorText SyntaxToken11 = new OperatorText(Strings._761() + " ");
	internal static OperatorText SyntaxToken12 = new OperatorText(Strings._221());
	internal static OperatorText SyntaxToken13 = new OperatorText(Strings._688());
	internal static OperatorText SyntaxToken14 = new OperatorText(Strings._114());
	internal static OperatorText SyntaxToken15 = new OperatorText(Strings._114() + " ");
	internal static OperatorText SyntaxToken16 = new OperatorText(Strings._302());
	internal static OperatorText SyntaxToken17 = new OperatorText(Strings._302() + " ");
	/// <summary>
	/// The spaced forms must be built from the same base string as their bare counterpart so both
	/// stay in sync.
	/// </summary>
	internal static OperatorText SyntaxToken18 = new OperatorText(" " + Strings._302() + " ");
	internal static OperatorText SyntaxToken19 = new OperatorText(Strings._614());
	internal static OperatorText SyntaxToken20 = new OperatorText(Strings._614() + " ");
	internal static OperatorText SyntaxToken21 = new OperatorText(Strings._35());
	internal static OperatorText SyntaxToken22 = new OperatorText(Strings._758());
	internal static OperatorText SyntaxToken23 = new OperatorText(" " + Strings._758() + " ");
	internal static OperatorText SyntaxToken24 = new OperatorText(Strings._745());
	internal static OperatorText SyntaxToken25 = new OperatorText(" " + Strings._745() + " ");
	internal static OperatorText SyntaxToken26 = new OperatorText(Strings._600());
	internal static OperatorText SyntaxToken27 = new OperatorText(Strings._475());
	internal static OperatorText SyntaxToken28 = new OperatorText(" " + Strings._475() + " ");
	internal static OperatorText SyntaxToken29 = new OperatorText(Strings._735());
	internal static OperatorText SyntaxToken30 = new OperatorText(" " + Strings._735() + " ");
	internal static OperatorText SyntaxToken31 = new OperatorText(Strings._372());
	internal static OperatorText SyntaxToken32 = new OperatorText(" " + Strings._372() + " ");
	internal static OperatorText SyntaxToken33 = new OperatorText(Strings._349());
	internal static OperatorText SyntaxToken34 = new OperatorText(" " + Strings._349() + " ");
	internal static OperatorText SyntaxToken35 = new OperatorText(Strings._288());
	internal static OperatorText SyntaxToken36 = new OperatorText(" " + Strings._288() + " ");
	internal static OperatorText SyntaxToken37 = new OperatorText(Strings._47());
	internal static OperatorText SyntaxToken38 = new OperatorText(" " + Strings._47() + " ");
	internal static OperatorText SyntaxToken39 = new OperatorText(Strings._534());
	internal static OperatorText SyntaxToken40 = new OperatorText(" " + Strings._534() + " ");
	internal static OperatorText SyntaxToken41 = new OperatorText(Strings._584());
	internal static OperatorText SyntaxToken42 = new OperatorText(" " + Strings._584() + " ");
	internal static OperatorText SyntaxToken43 = new OperatorText(Strings._122());
	internal static OperatorText SyntaxToken44 = new OperatorText(" " + Strings._122() + " ");
	internal static OperatorText SyntaxToken45 = new OperatorText(Strings._151());
	internal static OperatorText SyntaxToken46 = new OperatorText(" " + Strings._151() + " ");
	internal static OperatorText SyntaxToken47 = new OperatorText(Strings._556());
	internal static OperatorText SyntaxToken48 = new OperatorText(" " + Strings._556() + " ");
	internal static OperatorText SyntaxToken49 = new OperatorText(Strings._806());
	internal static OperatorText SyntaxToken50 = new OperatorText(" " + Strings._806() + " ");
	internal static OperatorText SyntaxToken51 = new OperatorText(Strings._44());
	internal static OperatorText SyntaxToken52 = new OperatorText(" " + Strings._44() + " ");
	internal static OperatorText SyntaxToken53 = new OperatorText(Strings._557());
	internal static OperatorText SyntaxToken54 = new OperatorText(" " + Strings._557() + " ");
	internal static OperatorText SyntaxToken55 = new OperatorText(Strings._576());
	internal static OperatorText SyntaxToken56 = new OperatorText(" " + Strings._576() + " ");
	internal static OperatorText SyntaxToken57 = new OperatorText(Strings._303());
	internal static OperatorText SyntaxToken58 = new OperatorText(" " + Strings._303() + " ");
	internal static OperatorText SyntaxToken59 = new OperatorText(Strings._642());
	internal static OperatorText SyntaxToken60 = new OperatorText(Strings._60());
	internal static OperatorText SyntaxToken61 = new OperatorText(Strings._305());
	internal static OperatorText SyntaxToken62 = new OperatorText(" " + Strings._305() + " ");
	internal static OperatorText SyntaxToken63 = new OperatorText(Strings._243());
	internal static OperatorText SyntaxToken64 = new OperatorText(" " + Strings._243() + " ");
	internal static OperatorText SyntaxToken65 = new OperatorText(" " + Strings._109() + " ");
	internal static OperatorText SyntaxToken66 = new OperatorText(" " + Strings._262() + " ");
	internal static OperatorText SyntaxToken67 = new OperatorText(" " + Strings._838() + " ");
	internal static OperatorText SyntaxToken68 = new OperatorText(" " + Strings._125() + " ");
	internal static OperatorText SyntaxToken69 = new OperatorText(" " + Strings._731() + " ");
	internal static OperatorText SyntaxToken70 = new OperatorText(" " + Strings._762() + " ");
	internal static OperatorText SyntaxToken71 = new OperatorText(" " + Strings._474() + " ");
	internal static OperatorText SyntaxToken72 = new OperatorText(" " + Strings._342() + " ");
	internal static OperatorText SyntaxToken73 = new OperatorText(" " + Strings._747() + " ");
	internal static OperatorText SyntaxToken74 = new OperatorText(" " + Strings._644() + " ");
	internal static OperatorText SyntaxToken75 = new OperatorText(Strings._240());
}
