/*
 * Computes shades of a Color: Lighten halves each channel's distance to white, except for two
 * exact colors that map to fixed tints, and Blend mixes two colors by a 0 to 255 weight, always
 * returning an opaque result.
 */
using System.Drawing;

internal class ColorUtil
{
  public static Color Lighten(Color baseColor)
  {
    Color color;
    // Only this exact RGB value (alpha is not checked) gets a fixed tint instead of the halving
    // formula below.
    if (baseColor.R == 212 && baseColor.G == 208 && baseColor.B == 200)
    {
      color = Color.FromArgb(247, 243, 233);
    }
    else
    {
      if (baseColor.R == 236 && baseColor.G == 233 && baseColor.B == 216)
        return Color.FromArgb(255, 251, 233);
      // Integer division halves the distance to 255, rounding down, so a channel of 100 becomes
      // 255 - 155 / 2 = 255 - 77 = 178.
      int red = 255 - (255 - baseColor.R) / 2;
      int green = 255 - (255 - baseColor.G) / 2;
      int blue = 255 - (255 - baseColor.B) / 2;
      color = Color.FromArgb(red, green, blue);
    }
    return color;
  }

  /// <summary>
  /// weight is the share of first from 0 to 255; 255 gives first, 0 gives second. Alpha is
  /// forced to opaque on the inputs and the result.
  /// </summary>
  public static Color Blend(Color first, Color second, int weight)
  {
    Color opaqueFirst = Color.FromArgb(255, first);
    Color opaqueSecond = Color.FromArgb(255, second);
    float firstRed = opaqueFirst.R;
    float firstGreen = opaqueFirst.G;
    float firstBlue = opaqueFirst.B;
    float secondRed = opaqueSecond.R;
    float secondGreen = opaqueSecond.G;
    float secondBlue = opaqueSecond.B;
    // With weight 128, a red of 255 in first and 0 in second gives 255 * 128 / 255 + 0 = 128.
    float red = firstRed * weight / 255f + secondRed * ((255 - weight) / 255f);
    float green = firstGreen * weight / 255f + secondGreen * ((255 - weight) / 255f);
    float blue = firstBlue * weight / 255f + secondBlue * ((255 - weight) / 255f);
    // The cast drops the fraction, so 127.9 becomes 127.
    byte redByte = (byte) red;
    byte greenByte = (byte) green;
    byte blueByte = (byte) blue;
    return Color.FromArgb(255, redByte, greenByte, blueByte);
  }
}
