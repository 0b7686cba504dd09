/// <summary>
/// A rename also clears the strings table default flag, so default names give way to stored ones.
/// </summary>
internal class AssemblyNameSegment : NamedSegment
{
	internal AssemblyNameSegment(TreeItem x)
		: base(x)
	{
	}

	protected override void ApplyEdit(string x)
	{
		base.ApplyEdit(x);
		ResourceTable.NamespacesTable.hasDefault = false;
	}

	protected override bool ValidateValue(string x)
	{
		return IdentifierValidator.IsQualifiedName(x);
	}
}
