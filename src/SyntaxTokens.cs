/// <summary>
/// Static OperatorText tokens, built once at type initialization from Strings accessors. Most
/// operators come in a bare form and a Padded form with one space on each side, and some
/// punctuation also has a TrailingSpace form, so emitters choose the spacing by choosing the field.
/// CallStatement separates arguments with ListSeparatorTrailingSpace and assigns with
/// AssignOperatorPadded, and IfStatement separates its header parts with StatementEndTrailingSpace.
/// SyntaxToken16, 17 and 18 are the bare, trailing-space and padded forms of one accessor. The
/// compound assignments exist only in padded form, and ReferenceMarker, PointerMarker, NotOperator
/// and ComplementOperator only in bare form.
/// </summary>
internal class SyntaxTokens
{
	internal static OperatorText SyntaxToken01 = new OperatorText(Strings._484());
	internal static OperatorText SyntaxToken02 = new OperatorText(Strings._533());
	internal static OperatorText StringDelimiter = new OperatorText(Strings._154());
	internal static OperatorText BlockOpen = new OperatorText(Strings._121());
	internal static OperatorText BlockOpenTrailingSpace = new OperatorText(Strings._121() + " ");
	internal static OperatorText BlockClose = new OperatorText(Strings._143());
	internal static OperatorText BlockCloseTrailingSpace = new OperatorText(Strings._143() + " ");
	internal static OperatorText BracketOpen = new OperatorText(Strings._674());
	internal static OperatorText BracketClose = new OperatorText(Strings._625());
	internal static OperatorText ParenOpen = new OperatorText(Strings._761());
	internal static OperatorText ParenOpenTrailingSpace = new OperatorText(Strings._761() + " ");
	internal static OperatorText ParenClose = new OperatorText(Strings._221());
	internal static OperatorText SyntaxToken13 = new OperatorText(Strings._688());
	internal static OperatorText ListSeparator = new OperatorText(Strings._114());
	internal static OperatorText ListSeparatorTrailingSpace = new OperatorText(Strings._114() + " ");
	internal static OperatorText SyntaxToken16 = new OperatorText(Strings._302());
	internal static OperatorText SyntaxToken17 = new OperatorText(Strings._302() + " ");
	internal static OperatorText SyntaxToken18 = new OperatorText(" " + Strings._302() + " ");
	internal static OperatorText StatementEnd = new OperatorText(Strings._614());
	internal static OperatorText StatementEndTrailingSpace = new OperatorText(Strings._614() + " ");
	internal static OperatorText SyntaxToken21 = new OperatorText(Strings._35());
	internal static OperatorText EqualOperator = new OperatorText(Strings._758());
	internal static OperatorText EqualOperatorPadded = new OperatorText(" " + Strings._758() + " ");
	internal static OperatorText NotEqualOperator = new OperatorText(Strings._745());
	internal static OperatorText NotEqualOperatorPadded = new OperatorText(" " + Strings._745() + " ");
	internal static OperatorText NotOperator = new OperatorText(Strings._600());
	internal static OperatorText AssignOperator = new OperatorText(Strings._475());
	internal static OperatorText AssignOperatorPadded = new OperatorText(" " + Strings._475() + " ");
	internal static OperatorText LessOperator = new OperatorText(Strings._735());
	internal static OperatorText LessOperatorPadded = new OperatorText(" " + Strings._735() + " ");
	internal static OperatorText LessOrEqualOperator = new OperatorText(Strings._372());
	internal static OperatorText LessOrEqualOperatorPadded = new OperatorText(" " + Strings._372() + " ");
	internal static OperatorText GreaterOperator = new OperatorText(Strings._349());
	internal static OperatorText GreaterOperatorPadded = new OperatorText(" " + Strings._349() + " ");
	internal static OperatorText GreaterOrEqualOperator = new OperatorText(Strings._288());
	internal static OperatorText GreaterOrEqualOperatorPadded = new OperatorText(" " + Strings._288() + " ");
	internal static OperatorText LogicalAndOperator = new OperatorText(Strings._47());
	internal static OperatorText LogicalAndOperatorPadded = new OperatorText(" " + Strings._47() + " ");
	internal static OperatorText LogicalOrOperator = new OperatorText(Strings._534());
	internal static OperatorText LogicalOrOperatorPadded = new OperatorText(" " + Strings._534() + " ");
	internal static OperatorText ShiftLeftOperator = new OperatorText(Strings._584());
	internal static OperatorText ShiftLeftOperatorPadded = new OperatorText(" " + Strings._584() + " ");
	internal static OperatorText AddOperator = new OperatorText(Strings._122());
	internal static OperatorText AddOperatorPadded = new OperatorText(" " + Strings._122() + " ");
	internal static OperatorText MinusOperator = new OperatorText(Strings._151());
	internal static OperatorText MinusOperatorPadded = new OperatorText(" " + Strings._151() + " ");
	internal static OperatorText MultiplyOperator = new OperatorText(Strings._556());
	internal static OperatorText MultiplyOperatorPadded = new OperatorText(" " + Strings._556() + " ");
	internal static OperatorText DivideOperator = new OperatorText(Strings._806());
	internal static OperatorText DivideOperatorPadded = new OperatorText(" " + Strings._806() + " ");
	internal static OperatorText RemainderOperator = new OperatorText(Strings._44());
	internal static OperatorText RemainderOperatorPadded = new OperatorText(" " + Strings._44() + " ");
	internal static OperatorText AndOperator = new OperatorText(Strings._557());
	internal static OperatorText AndOperatorPadded = new OperatorText(" " + Strings._557() + " ");
	internal static OperatorText OrOperator = new OperatorText(Strings._576());
	internal static OperatorText OrOperatorPadded = new OperatorText(" " + Strings._576() + " ");
	internal static OperatorText ConditionalOperator = new OperatorText(Strings._303());
	internal static OperatorText ConditionalOperatorPadded = new OperatorText(" " + Strings._303() + " ");
	internal static OperatorText ReferenceMarker = new OperatorText(Strings._642());
	internal static OperatorText PointerMarker = new OperatorText(Strings._60());
	internal static OperatorText XorOperator = new OperatorText(Strings._305());
	internal static OperatorText XorOperatorPadded = new OperatorText(" " + Strings._305() + " ");
	internal static OperatorText ShiftRightOperator = new OperatorText(Strings._243());
	internal static OperatorText ShiftRightOperatorPadded = new OperatorText(" " + Strings._243() + " ");
	internal static OperatorText AddAssignOperatorPadded = new OperatorText(" " + Strings._109() + " ");
	internal static OperatorText SubtractAssignOperatorPadded = new OperatorText(" " + Strings._262() + " ");
	internal static OperatorText MultiplyAssignOperatorPadded = new OperatorText(" " + Strings._838() + " ");
	internal static OperatorText DivideAssignOperatorPadded = new OperatorText(" " + Strings._125() + " ");
	internal static OperatorText RemainderAssignOperatorPadded = new OperatorText(" " + Strings._731() + " ");
	internal static OperatorText AndAssignOperatorPadded = new OperatorText(" " + Strings._762() + " ");
	internal static OperatorText OrAssignOperatorPadded = new OperatorText(" " + Strings._474() + " ");
	internal static OperatorText XorAssignOperatorPadded = new OperatorText(" " + Strings._342() + " ");
	internal static OperatorText ShiftLeftAssignOperatorPadded = new OperatorText(" " + Strings._747() + " ");
	internal static OperatorText ShiftRightAssignOperatorPadded = new OperatorText(" " + Strings._644() + " ");
	internal static OperatorText ComplementOperator = new OperatorText(Strings._240());
}
