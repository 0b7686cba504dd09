/// <summary>
/// Writes the declaration line of a struct (DefinitionEntry): attributes, modifiers, the keyword,
/// the name and the implemented interfaces.
/// </summary>
internal class DefinitionEmitter
{
    internal static void Emit(DefinitionEntry definition, CodeWriter writer, TableBuilder.MethodEntry type)
    {
        if (type.SmallTag > 0)
            ArgumentEmitter.Emit(writer, type, 0);
        writer.NewLine();
        // Nested structs (StaticDefinitionEntry) get the full access set.
        if (definition is StaticDefinitionEntry)
            Guard.WriteMemberModifiers(writer, type);
        else
            Guard.WriteFieldModifiers(writer, type);
        writer.Write(Keywords.Struct);
        writer.Write(new ClassNameSegment(definition));
        if (type.Interfaces != null)
            OperandWriter.WriteOperands(writer, type.Interfaces, OperandMode.Parameters);
    }
}
