/// <summary>
/// Writes the underlying type of an enum declaration. The enum node keeps it as one bit in
/// Modifiers (2 byte, 4 sbyte, 8 short, 16 ushort, 32 uint, 64 long, 128 ulong; none for int,
/// which is not written), the same bits TypeNameWriter.ReadConstant reads values by.
/// </summary>
internal class ModifierEmitter
{
    internal static void Emit(CodeWriter x, byte y)
    {
        IEmitItem keyword = null;
        if ((y & 2) != 0)
            keyword = Keywords.Byte;
        else if ((y & 4) != 0)
            keyword = Keywords.SByte;
        else if ((y & 8) != 0)
            keyword = Keywords.Short;
        else if ((y & 16) != 0)
            keyword = Keywords.UShort;
        else if ((y & 32) != 0)
            keyword = Keywords.UInt;
        else if ((y & 64) != 0)
            keyword = Keywords.Long;
        else if ((y & 128) != 0)
            keyword = Keywords.ULong;
        if (keyword == null)
            return;
        x.Write(SyntaxTokens.SyntaxToken18);
        x.Write(keyword);
    }
}
