/// <summary>
/// Renames through ControlHelper instead of setting the tree item name.
/// </summary>
internal class RenamableSegment : NamedSegment
{
	internal RenamableSegment(TreeItem x)
		: base(x)
	{
	}

	protected override void ApplyEdit(string x)
	{
		ControlHelper.RenameItem(item, x);
	}
}
