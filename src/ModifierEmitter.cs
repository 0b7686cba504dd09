/// <summary>
/// Writes the underlying type of an enum declaration. The enum node keeps it as one bit in
/// Modifiers (2 byte, 4 sbyte, 8 short, 16 ushort, 32 uint, 64 long, 128 ulong; none for int,
/// which is not written), the same bits TypeNameWriter.ReadConstant reads values by.
/// </summary>
internal class ModifierEmitter
{
    internal static void Emit(CodeWriter writer, byte modifiers)
    {
        IEmitItem keyword = null;
        if ((modifiers & 2) != 0)
            keyword = Keywords.Byte;
        else if ((modifiers & 4) != 0)
            keyword = Keywords.SByte;
        else if ((modifiers & 8) != 0)
            keyword = Keywords.Short;
        else if ((modifiers & 16) != 0)
            keyword = Keywords.UShort;
        else if ((modifiers & 32) != 0)
            keyword = Keywords.UInt;
        else if ((modifiers & 64) != 0)
            keyword = Keywords.Long;
        else if ((modifiers & 128) != 0)
            keyword = Keywords.ULong;
        if (keyword == null)
            return;
        writer.Write(SyntaxTokens.SyntaxToken18);
        writer.Write(keyword);
    }
}
