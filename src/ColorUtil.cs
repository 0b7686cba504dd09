using System.Drawing;

internal class ColorUtil
{
  /// <summary>
  /// Two specific colours map to fixed light shades; any other colour moves halfway toward white,
  /// e.g. R 100 becomes 255 - 155/2 = 178.
  /// </summary>
  public static Color Lighten(Color baseColor)
  {
    Color color;
    if ((int) baseColor.R == 212 && (int) baseColor.G == 208 && (int) baseColor.B == 200)
    {
      color = Color.FromArgb(247, 243, 233);
    }
    else
    {
      if ((int) baseColor.R == 236 && (int) baseColor.G == 233 && (int) baseColor.B == 216)
        return Color.FromArgb(255, 251, 233);
      int red = 255 - (255 - (int) baseColor.R) / 2;
      int green = 255 - (255 - (int) baseColor.G) / 2;
      int blue = 255 - (255 - (int) baseColor.B) / 2;
      color = Color.FromArgb(red, green, blue);
    }
    return color;
  }

  /// <summary>
  /// z is the weight of x from 0 to 255; 255 gives x, 0 gives y. Alpha is forced to opaque on the
  /// inputs and the result.
  /// </summary>
  public static Color Blend(Color first, Color second, int weight)
  {
    Color opaqueFirst = Color.FromArgb(255, first);
    Color opaqueSecond = Color.FromArgb(255, second);
    float firstRed = (float) opaqueFirst.R;
    float firstGreen = (float) opaqueFirst.G;
    float firstBlue = (float) opaqueFirst.B;
    float secondRed = (float) opaqueSecond.R;
    float secondGreen = (float) opaqueSecond.G;
    float secondBlue = (float) opaqueSecond.B;
    float red = firstRed * (float) weight / 255f + secondRed * ((float) (255 - weight) / 255f);
    float green = firstGreen * (float) weight / 255f + secondGreen * ((float) (255 - weight) / 255f);
    float blue = firstBlue * (float) weight / 255f + secondBlue * ((float) (255 - weight) / 255f);
    // The cast truncates instead of rounding, e.g. 127.9 becomes 127.
    byte redByte = (byte) red;
    byte greenByte = (byte) green;
    byte blueByte = (byte) blue;
    return Color.FromArgb(255, (int) redByte, (int) greenByte, (int) blueByte);
  }
}
