/// <summary>
/// Reads a yes/no flag for one table row into the shared isFlagSet field and returns whether the
/// row qualified. TryReadFlag takes bit 0 of the definition modifiers of an entry that has
/// security. TryReadState takes whether an enum type reference is a flags enum. Callers should read
/// isFlagSet only after a true return.
/// </summary>
internal class BitFlagChecker
{
    /// <summary>
    /// Written only by the two methods below, and left unchanged when they return false.
    /// </summary>
    internal static bool isFlagSet;
    internal static DataType currentOwner;

    internal static bool TryReadFlag(int index)
    {
        TableBuilder.MethodEntry entry = ResourceTable.TypeDefsTable.entries[index] as TableBuilder.MethodEntry;
        if (entry.HasSecurity())
        {
            DefinitionNode definition = entry.Node as DefinitionNode;
            if ((definition.Modifiers & 0x1) != 0)
            {
                isFlagSet = true;
            }
            else
            {
                isFlagSet = false;
            }
            return true;
        }
        return false;
    }

    internal static bool TryReadState(int index)
    {
        TypeRefTable.TypeRefRow entry = ResourceTable.TypeRefsTable.entries[index] as TypeRefTable.TypeRefRow;
        if (entry.IsEnum())
        {
            isFlagSet = entry.IsFlagsEnum();
            return true;
        }
        return false;
    }
}
