/// <summary>
/// ModelNode whose Name is its parent's: reading and setting it go straight to Parent. It reports
/// kind eb and one fixed icon and keeps the rest of ModelNode's behavior.
/// </summary>
class ProxyNode : ModelNode
{
    internal override string Name
    {
        get
        {
            return Parent.Name;
        }

        set
        {
            Parent.Name = value;
        }
    }

    internal override TreeItemKind Kind
    {
        get
        {
            return TreeItemKind.eb;
        }
    }

    internal override int ImageIndex
    {
        get
        {
            return Icons.ImageIndex4;
        }
    }
}
