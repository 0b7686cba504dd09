/// <summary>
/// Names are built once, when the class is first used.
/// </summary>
internal class PrimitiveNames
{
    internal static ResourceName Primitive1 = new ResourceName(Strings.Text68());
    internal static ResourceName Primitive2 = new ResourceName(Strings.Text507());
    internal static ResourceName Primitive3 = new ResourceName(Strings.Text379());
    internal static ResourceName Primitive4 = new ResourceName(Strings.Text819());
    internal static ResourceName Primitive5 = new ResourceName(Strings.Text857());
    internal static ResourceName Primitive6 = new ResourceName(Strings.Text196());
    internal static ResourceName Primitive7 = new ResourceName(Strings.Text725());
    internal static ResourceName Primitive8 = new ResourceName(Strings.Text118());
    internal static ResourceName Primitive9 = new ResourceName(Strings.Text530());
    internal static ResourceName Primitive10 = new ResourceName(Strings.Text686());
    internal static ResourceName Primitive11 = new ResourceName(Strings.Text254());
    internal static ResourceName Primitive12 = new ResourceName(Strings.Text776());
    internal static ResourceName Primitive13 = new ResourceName(Strings.Text632());
    internal static ResourceName Primitive14 = new ResourceName(Strings.Text238());
    internal static ResourceName Primitive15 = new ResourceName(Strings.Text795());
    internal static ResourceName Primitive16 = new ResourceName(Strings.Text661());
    internal static ResourceName Primitive17 = new ResourceName(Strings.Text188());
    internal static ResourceName Primitive18 = new ResourceName(Strings.Text743());
    internal static ResourceName Primitive19 = new ResourceName(Strings.Text568());
    internal static ResourceName Primitive20 = new ResourceName(Strings.Text301());
}
