using System.Drawing;

internal class ColorUtil
{
  /// <summary>
  /// Two specific colours map to fixed light shades; any other colour moves halfway toward white,
  /// e.g. R 100 becomes 255 - 155/2 = 178.
  /// </summary>
  public static Color Lighten(Color x)
  {
    Color color;
    if ((int) x.R == 212 && (int) x.G == 208 && (int) x.B == 200)
    {
      color = Color.FromArgb(247, 243, 233);
    }
    else
    {
      if ((int) x.R == 236 && (int) x.G == 233 && (int) x.B == 216)
        return Color.FromArgb(255, 251, 233);
      int num1 = 255 - (255 - (int) x.R) / 2;
      int num2 = 255 - (255 - (int) x.G) / 2;
      int num3 = 255 - (255 - (int) x.B) / 2;
      color = Color.FromArgb(num1, num2, num3);
    }
    return color;
  }

  /// <summary>
  /// z is the weight of x from 0 to 255; 255 gives x, 0 gives y. Alpha is forced to opaque on the
  /// inputs and the result.
  /// </summary>
  public static Color Blend(Color x, Color y, int z)
  {
    Color color1 = Color.FromArgb(255, x);
    Color color2 = Color.FromArgb(255, y);
    float num1 = (float) color1.R;
    float num2 = (float) color1.G;
    float num3 = (float) color1.B;
    float num4 = (float) color2.R;
    float num5 = (float) color2.G;
    float num6 = (float) color2.B;
    float f1 = num1 * (float) z / 255f + num4 * ((float) (255 - z) / 255f);
    float f2 = num2 * (float) z / 255f + num5 * ((float) (255 - z) / 255f);
    float f3 = num3 * (float) z / 255f + num6 * ((float) (255 - z) / 255f);
    // The cast truncates instead of rounding, e.g. 127.9 becomes 127.
    byte num7 = (byte) f1;
    byte num8 = (byte) f2;
    byte num9 = (byte) f3;
    return Color.FromArgb(255, (int) num7, (int) num8, (int) num9);
  }
}
