/// <summary>
/// Writes the declaration line of a struct (DefinitionEntry): attributes, modifiers, the keyword,
/// the name and the implemented interfaces.
/// </summary>
internal class DefinitionEmitter
{
    internal static void Emit(DefinitionEntry x, CodeWriter y, TableBuilder.MethodEntry z)
    {
        if (z.SmallTag > 0)
            ArgumentEmitter.Emit(y, z, 0);
        y.NewLine();
        // Nested structs (StaticDefinitionEntry) get the full access set.
        if (x is StaticDefinitionEntry)
            Guard.WriteMemberModifiers(y, z);
        else
            Guard.WriteFieldModifiers(y, z);
        y.Write(Keywords.Struct);
        y.Write(new ClassNameSegment(x));
        if (z.Interfaces != null)
            OperandWriter.WriteOperands(y, z.Interfaces, OperandMode.Parameters);
    }
}
