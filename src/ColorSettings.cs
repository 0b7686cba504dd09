/*
 * Holds the ten display colors the program uses, each addressed by a profile number from 0 to 9,
 * in static fields that start at the defaults. GetColor and SetColor read and write those slots;
 * the options methods copy between the slots, the defaults and an OptionsObject, and the registry
 * methods persist the slots under one subkey. Each slot is stored as two registry values, a
 * known-color number and an ARGB integer, whose names end in the slot number plus one.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Support class for color resources.  Converts colors into
/// values and vice versa.
/// </summary>
internal class ColorSettings
{
    /// <summary>
    /// One field per profile number; each begins with GetDefaultColor's value, so GetColor returns
    /// defaults until SetColor or LoadFromRegistry changes the slot.
    /// </summary>
    private static Color  treeBackColor       = GetDefaultColor(0),
                          treeForeColor       = GetDefaultColor(1),
                          textBackColor       = GetDefaultColor(2),
                          defaultColor        = GetDefaultColor(3),
                          keywordColor        = GetDefaultColor(4),
                          labelColor          = GetDefaultColor(5),
                          commentColor        = GetDefaultColor(6),
                          stringColor         = GetDefaultColor(7),
                          editableColor       = GetDefaultColor(8),
                          textSelectionColor  = GetDefaultColor(9);
                          
    
    /// <summary>
    /// Name prefixes for the two registry values kept per slot: colorValuePrefix names the ARGB
    /// value and knownColorPrefix the known-color number.
    /// </summary>
    private static      string     colorValuePrefix = Strings._167(),
                                   knownColorPrefix = Strings._649();

    /// <summary>
    /// Returns the default color for the given resource number.
    /// </summary>
    internal static  Color GetDefaultColor (
        int resId  )
    {
        // Profile numbers outside 0 to 9 throw InvalidColorIdException. The same range applies
        // to GetColor and SetColor.
        switch (resId)
        {
            case 0:  return SystemColors.Window;    // TreeBackColor;
            case 1:  return SystemColors.ControlText;  // TreeForeColor;
            case 2:  return SystemColors.Window;    // TextBackColor;
            case 3:  return Color.DimGray;           // DefaultColor
            case 4:  return Color.Blue;              // KeywordColor
            case 5:  return Color.DarkBlue;          // LabelColor
            case 6:  return Color.DarkGray;          // CommentColor
            case 7:  return Color.Black;             // StringColor
            case 8:  return Color.Black;             // EditableColor
            case 9:  return Color.Beige;             // TextSelectionColor
            default: throw new InvalidColorIdException();
        }
    }

    /// <summary>
    /// Returns a color for the given profile number.
    /// </summary>
    internal static  Color GetColor (
        int resId  )
    {
        // Maps each profile number to its field; this numbering must stay in step with
        // GetDefaultColor and SetColor, or colors land in the wrong slot.
        switch (resId)
        {
            case 0:  return treeBackColor;
            case 1:  return treeForeColor;
            case 2:  return textBackColor;
            case 3:  return defaultColor;
            case 4:  return keywordColor;
            case 5:  return labelColor;
            case 6:  return commentColor;
            case 7:  return stringColor;
            case 8:  return editableColor;
            case 9:  return textSelectionColor;
            default: throw new InvalidColorIdException();
        }
    }

    /// <summary>
    /// Sets a color for the given profile number.
    /// </summary>
    internal static  void SetColor (
        int   resId ,
        Color color  )
    {
        switch (resId)
        {
            case 0:  treeBackColor = color; break;
            case 1:  treeForeColor = color; break;
            case 2:  textBackColor  = color; break;
            case 3:  defaultColor  = color; break;
            case 4:  keywordColor  = color; break;
            case 5:  labelColor  = color; break;
            case 6:  commentColor  = color; break;
            case 7:  stringColor  = color; break;
            case 8:  editableColor  = color; break;
            case 9:  textSelectionColor  = color; break;
            default: throw new InvalidColorIdException();
        }
    }

    /// <summary>
    /// Copies the current colors into the options.
    /// </summary>
    internal static  void ApplyColorsToOptions (
        DisSharp.OptionsObject options)
    {
        options.TreeBackColor = GetColor(0);
        options.TreeForeColor = GetColor(1);
        options.TextBackColor = GetColor(2);
        options.DefaultColor = GetColor(3);
        options.KeywordColor = GetColor(4);
        options.LabelColor = GetColor(5);
        options.CommentColor = GetColor(6);
        options.StringColor = GetColor(7);
        options.EditableColor = GetColor(8);
        options.TextSelectionColor = GetColor(9);
    }


    /// <summary>
    /// Copies the default colors into the options.
    /// </summary>
    internal static  void LoadColorsFromOptions (
        DisSharp.OptionsObject options)
    {
        // Only the options change here: the slots keep their current colors, and they change only
        // when SaveColorsToOptions copies these values back.
        options.TreeBackColor = GetDefaultColor(0);
        options.TreeForeColor = GetDefaultColor(1);
        options.TextBackColor = GetDefaultColor(2);
        options.DefaultColor = GetDefaultColor(3);
        options.KeywordColor = GetDefaultColor(4);
        options.LabelColor = GetDefaultColor(5);
        options.CommentColor = GetDefaultColor(6);
        options.StringColor = GetDefaultColor(7);
        options.EditableColor = GetDefaultColor(8);
        options.TextSelectionColor = GetDefaultColor(9);
    }

    /// <summary>
    /// Loads current settings as custom colors.
    /// </summary>
    internal static  void SaveColorsToOptions (
        DisSharp.OptionsObject from)
    {
        // Data flows from the options into the slots: each option property overwrites the slot
        // with the matching profile number.
        SetColor(0, from.TreeBackColor);
        SetColor(1, from.TreeForeColor);
        SetColor(2, from.TextBackColor);
        SetColor(3, from.DefaultColor);
        SetColor(4, from.KeywordColor);
        SetColor(5, from.LabelColor);
        SetColor(6, from.CommentColor);
        SetColor(7, from.StringColor);
        SetColor(8, from.EditableColor);
        SetColor(9, from.TextSelectionColor);
    }
        
    /// <summary>
    /// Retrieves custom colors from the user-specified registry.
    /// </summary>
    internal static  void LoadFromRegistry (
        Microsoft.Win32.RegistryKey reg )
    {
        // CreateSubKey opens the subkey if it exists and creates it otherwise, so loading also
        // leaves an empty subkey behind on first use.
        Microsoft.Win32.RegistryKey hkey =
                reg.CreateSubKey(Strings._167() + Symbols.KeyChar7());

        for (int index=0 ; index < 10 ; index++)
        {
            // Value names use the slot number plus one: slot 0 reads the values whose names end in
            // 1, slot 9 those ending in 10.
            string attr = (index+1).ToString();
            
            // A missing ARGB value falls back to the slot's current color, so an absent entry
            // cannot change it.
            int argb = (int) hkey.GetValue( colorValuePrefix + attr , GetColor(index).ToArgb() );

            // cant use fromknowncolor because it fails on ints outside the range (1-167)
            int knownColorValue = (int) hkey.GetValue( knownColorPrefix + attr , 14540253 );

            // The default passed to GetValue marks a missing known-color value; then the slot
            // keeps its color and the ARGB value read above goes unused.
            if (knownColorValue != 14540253)
            {
                // 0 is what SaveToRegistry writes for a color that is not a known color, and
                // numbers above 167 fall outside the range noted above, so both rebuild the color
                // from ARGB. Example: a slot saved as Color.Blue stores its KnownColor number and
                // comes back through FromKnownColor with its name kept, while a custom color
                // stores 0 and comes back from its ARGB value.
                if (knownColorValue == 0 || knownColorValue > 167)
                     SetColor(index, Color.FromArgb(argb));
                else
                     SetColor(index, Color.FromKnownColor((KnownColor) knownColorValue));
            }
        }
        hkey.Close();
    }

    /// <summary>
    /// Writes custom colors to the registry.
    /// </summary>
    internal static  void SaveToRegistry (
        Microsoft.Win32.RegistryKey reg )
    {
        // Same subkey as LoadFromRegistry, so a save followed by a load brings back all ten slots.
        Microsoft.Win32.RegistryKey hkey =
                reg.CreateSubKey(Strings._167() + Symbols.KeyChar7());

        for (int index=0 ; index < 10 ; index++)
        {
            string attr = (index+1).ToString();

            Color color = GetColor(index);

            // A known color records its KnownColor number and anything else records 0, which
            // LoadFromRegistry reads as the signal to use the ARGB value.
            if (color.IsKnownColor)
                 hkey.SetValue(knownColorPrefix + attr, (int) (color.ToKnownColor()));
            else
                 hkey.SetValue(knownColorPrefix + attr, 0);
                 
            // just in case...
            hkey.SetValue(colorValuePrefix + attr, color.ToArgb());
              

        }
        hkey.Close();
    }
}
