/// <summary>
/// Field tree item of kind eg that reports itself as static; all of its output comes from
/// FieldItem.
/// </summary>
internal class FlaggedFieldItem : FieldItem
{
	internal override TreeItemKind Kind
	{
		get
		{
			return TreeItemKind.eg;
		}
	}
	internal override bool IsStatic
	{
		get
		{
			return true;
		}
	}
}
