/// <summary>
/// Tree-item name segment that accepts dotted identifiers only; applying an edit also clears the
/// namespaces table's default flag.
/// </summary>
internal class AssemblyNameSegment : NamedSegment
{
	internal AssemblyNameSegment(TreeItem item)
		: base(item)
	{
	}

	protected override void ApplyEdit(string name)
	{
		base.ApplyEdit(name);
		ResourceTable.NamespacesTable.hasDefault = false;
	}

	protected override bool ValidateValue(string name)
	{
		return IdentifierValidator.IsQualifiedName(name);
	}
}
