/// <summary>
/// Static ResourceName constants for built-in type names, each built from a resource string when
/// the class is first used. IntPtr, UIntPtr and TypedReference each have a full and a short form.
/// The numeric types, Boolean, Char, String and Object each have a single name.
/// </summary>
internal class PrimitiveNames
{
    /// <summary>
    /// The initializers run in declaration order, and each calls its Strings accessor exactly once
    /// for the lifetime of the class.
    /// </summary>
    internal static ResourceName IntPtrFullName = new ResourceName(Strings.Text68());
    internal static ResourceName IntPtrShortName = new ResourceName(Strings.Text507());
    internal static ResourceName UIntPtrFullName = new ResourceName(Strings.Text379());
    internal static ResourceName UIntPtrShortName = new ResourceName(Strings.Text819());
    internal static ResourceName TypedReferenceFullName = new ResourceName(Strings.Text857());
    internal static ResourceName TypedReferenceShortName = new ResourceName(Strings.Text196());
    internal static ResourceName BooleanName = new ResourceName(Strings.Text725());
    internal static ResourceName CharName = new ResourceName(Strings.Text118());
    internal static ResourceName SByteName = new ResourceName(Strings.Text530());
    internal static ResourceName ByteName = new ResourceName(Strings.Text686());
    internal static ResourceName Int16Name = new ResourceName(Strings.Text254());
    internal static ResourceName UInt16Name = new ResourceName(Strings.Text776());
    internal static ResourceName Int32Name = new ResourceName(Strings.Text632());
    internal static ResourceName UInt32Name = new ResourceName(Strings.Text238());
    internal static ResourceName Int64Name = new ResourceName(Strings.Text795());
    internal static ResourceName UInt64Name = new ResourceName(Strings.Text661());
    internal static ResourceName SingleName = new ResourceName(Strings.Text188());
    internal static ResourceName DoubleName = new ResourceName(Strings.Text743());
    internal static ResourceName StringName = new ResourceName(Strings.Text568());
    internal static ResourceName ObjectName = new ResourceName(Strings.Text301());
}
