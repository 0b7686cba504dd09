/// <summary>
/// A group of locals of one type (its Token, offset and level as in the tags table) whose
/// declarations Constants writes together; aag holds the local indexes, relative to
/// Constants.BaseIndex.
/// </summary>
internal class _248
{
	internal Token _1;
	internal int aab;
	internal byte aac;
	internal ShortList aag = new ShortList();
}
