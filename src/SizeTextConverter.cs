using System;
using System.Drawing;
using System.Windows.Forms;

internal class SizeTextConverter
{
    protected static SizeConverter  sizeConverter = new SizeConverter();
    protected static PointConverter pointConverter = new PointConverter();
    /// <summary>
    /// Both converters produce and read the same string format. Strings from SizeToString and
    /// PointToString round-trip through the matching parse methods.
    /// </summary>
    protected static Type stringType = Type.GetType("System.String");

    /// <summary>
    /// Converts a System.Drawing.Size to a string.
    /// </summary>
    public static string SizeToString (
        Size size)
    {
        return (string) sizeConverter.ConvertTo( size , stringType );
    }

    /// <summary>
    /// Converts a string to a System.Drawing.Size.
    /// </summary>
    public static  Size StringToSize (
        string  text)
    {
        // Text that the converter cannot parse throws. A null result would also fail on the
        // unboxing cast.
        return (Size) sizeConverter.ConvertFrom( text );
    }

    /// <summary>
    /// Converts a System.Drawing.Point to a string.
    /// </summary>
    public static string PointToString (
        Point point)
    {
        return (string) pointConverter.ConvertTo( point , stringType );
    }

    /// <summary>
    /// Converts a string to a System.Drawing.Point.
    /// </summary>
    public static  Point StringToPoint (
        string  text)
    {
        return (Point) pointConverter.ConvertFrom( text );
    }
}
