/// <summary>
/// Reads and writes the name straight through the tree item, so the length follows every rename.
/// </summary>
internal abstract class NamedSegment : EditableSegment
{
	protected TreeItem item;

	internal NamedSegment(TreeItem treeItem)
	{
		item = treeItem;
	}

	/// <summary>
	/// The tree item this name stands for (read by the F2/F3 searches).
	/// </summary>
	internal TreeItem Item
	{
		get
		{
			return item;
		}
	}

	internal override int Length
	{
		get
		{
			return item.Name.Length;
		}
	}

	protected override void ApplyEdit(string name)
	{
		item.Name = name;
		// Refreshes the tree item so other views show the new name.
		ControlHelper.RefreshItem(item);
	}

	public override string ToString()
	{
		return item.Name;
	}
}
