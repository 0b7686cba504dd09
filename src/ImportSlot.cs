/// <summary>
/// What a member reference of the module resolved to, when it names a member of one of the
/// module's own types.
/// </summary>
internal struct ImportSlot
{
    internal TreeItem Node;
    internal BindingKind Binding;
}
