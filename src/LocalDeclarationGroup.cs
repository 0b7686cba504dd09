/// <summary>
/// A group of locals of one type (its Token, offset and level as in AttributesTable) whose
/// declarations Constants writes together; Members holds the local indexes, relative to
/// Constants.BaseIndex.
/// </summary>
internal class LocalDeclarationGroup
{
	internal Token Kind;
	internal int Offset;
	internal byte Level;
	internal ShortList Members = new ShortList();
}
