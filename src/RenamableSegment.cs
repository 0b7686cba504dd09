/// <summary>
/// Tree-item name segment whose edits go through ControlHelper.RenameItem rather than a direct name
/// set.
/// </summary>
internal class RenamableSegment : NamedSegment
{
	internal RenamableSegment(TreeItem item)
		: base(item)
	{
	}

	protected override void ApplyEdit(string name)
	{
		ControlHelper.RenameItem(item, name);
	}
}
