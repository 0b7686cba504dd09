/// <summary>
/// Image indices fixed by registration order. They only match the ImageList if LoadImages adds the
/// bitmaps to an empty collection in the same order.
/// </summary>
internal class Icons
{
    internal static int ImageIndex0;
    private static System.Collections.ArrayList imageNames = new System.Collections.ArrayList();
    internal static int ImageIndex2;
    internal static int ImageIndex3;
    internal static int ImageIndex4;
    internal static int ImageIndex5;
    internal static int ImageIndex6;
    internal static int ImageIndex7;
    internal static int ImageIndex8;
    internal static int ImageIndex9;
    internal static int ImageIndex10;
    internal static int ImageIndex11;
    internal static int ImageIndex12;
    internal static int ImageIndex13;
    internal static int ImageIndex14;
    internal static int ImageIndex15;
    internal static int ImageIndex16;
    internal static int ImageIndex17;
    internal static int ImageIndex18;
    internal static int ImageIndex19;
    internal static int ImageIndex20;
    internal static int ImageIndex21;
    internal static int ImageIndex22;
    internal static int ImageIndex23;
    internal static int ImageIndex24;
    internal static int ImageIndex25;
    internal static int ImageIndex26;
    internal static int ImageIndex27;
    internal static int ImageIndex28;
    internal static int ImageIndex29;
    internal static int ImageIndex30;
    internal static int ImageIndex31;
    internal static int ImageIndex32;
    internal static int ImageIndex33;
    internal static int ImageIndex34;
    internal static int ImageIndex35;
    internal static int ImageIndex36;
    internal static int ImageIndex37;
    internal static int ImageIndex38;
    internal static int ImageIndex39;
    internal static int ImageIndex40;
    internal static int ImageIndex41;
    internal static int ImageIndex42;
    internal static int ImageIndex43;
    internal static int ImageIndex44;
    internal static int ImageIndex45;
    internal static int ImageIndex46;
    internal static int ImageIndex47;
    internal static int ImageIndex48;
    internal static int ImageIndex49;
    internal static int ImageIndex50;
    internal static int ImageIndex51;
    internal static int ImageIndex52;
    internal static int ImageIndex53;
    internal static int ImageIndex54;
    internal static int ImageIndex55;
    internal static int ImageIndex56;
    internal static int ImageIndex57;
    internal static int ImageIndex58;
    internal static int ImageIndex59;
    internal static int ImageIndex60;
    internal static int ImageIndex61;
    internal static int ImageIndex62;
    internal static int ImageIndex63;
    /// <summary>
    /// Each name is a base name plus the shared suffix x. There is no ImageIndex1, so ImageIndex0
    /// is 0 and ImageIndexN is N-1 for N from 2 to 63. Reordering these lines changes which picture
    /// every later field points to.
    /// </summary>
    static Icons()
    {
        string x = Strings._327();
        // Registered first, index 0.
        Icons.ImageIndex0 = Icons.Register(Strings._173() + x);
        // Gets index 1, not 2.
        Icons.ImageIndex2 = Icons.Register(Strings._549() + x);
        Icons.ImageIndex3 = Icons.Register(Strings._728() + x);
        Icons.ImageIndex4 = Icons.Register(Strings._543() + x);
        Icons.ImageIndex5 = Icons.Register(Strings._276() + x);
        Icons.ImageIndex6 = Icons.Register(Strings._766() + x);
        Icons.ImageIndex7 = Icons.Register(Strings._739() + x);
        Icons.ImageIndex8 = Icons.Register(Strings._244() + x);
        Icons.ImageIndex9 = Icons.Register(Strings._669() + x);
        Icons.ImageIndex10 = Icons.Register(Strings._802() + x);
        Icons.ImageIndex11 = Icons.Register(Strings._249() + x);
        Icons.ImageIndex12 = Icons.Register(Strings._527() + x);
        Icons.ImageIndex13 = Icons.Register(Strings._564() + x);
        Icons.ImageIndex14 = Icons.Register(Strings._291() + x);
        Icons.ImageIndex15 = Icons.Register(Strings._197() + x);
        Icons.ImageIndex16 = Icons.Register(Strings._230() + x);
        Icons.ImageIndex17 = Icons.Register(Strings._629() + x);
        Icons.ImageIndex18 = Icons.Register(Strings._41() + x);
        Icons.ImageIndex19 = Icons.Register(Strings._21() + x);
        Icons.ImageIndex20 = Icons.Register(Strings._300() + x);
        Icons.ImageIndex21 = Icons.Register(Strings._738() + x);
        Icons.ImageIndex22 = Icons.Register(Strings._119() + x);
        Icons.ImageIndex23 = Icons.Register(Strings._338() + x);
        Icons.ImageIndex24 = Icons.Register(Strings._455() + x);
        Icons.ImageIndex25 = Icons.Register(Strings._456() + x);
        Icons.ImageIndex26 = Icons.Register(Strings._561() + x);
        Icons.ImageIndex27 = Icons.Register(Strings._130() + x);
        Icons.ImageIndex28 = Icons.Register(Strings._46() + x);
        Icons.ImageIndex29 = Icons.Register(Strings._717() + x);
        Icons.ImageIndex30 = Icons.Register(Strings._258() + x);
        Icons.ImageIndex31 = Icons.Register(Strings._26() + x);
        Icons.ImageIndex32 = Icons.Register(Strings._473() + x);
        Icons.ImageIndex33 = Icons.Register(Strings._345() + x);
        Icons.ImageIndex34 = Icons.Register(Strings._799() + x);
        Icons.ImageIndex35 = Icons.Register(Strings._48() + x);
        Icons.ImageIndex36 = Icons.Register(Strings._419() + x);
        Icons.ImageIndex37 = Icons.Register(Strings._697() + x);
        Icons.ImageIndex38 = Icons.Register(Strings._70() + x);
        Icons.ImageIndex39 = Icons.Register(Strings._205() + x);
        Icons.ImageIndex40 = Icons.Register(Strings._86() + x);
        Icons.ImageIndex41 = Icons.Register(Strings._280() + x);
        Icons.ImageIndex42 = Icons.Register(Strings._170() + x);
        Icons.ImageIndex43 = Icons.Register(Strings._670() + x);
        Icons.ImageIndex44 = Icons.Register(Strings._792() + x);
        Icons.ImageIndex45 = Icons.Register(Strings._719() + x);
        Icons.ImageIndex46 = Icons.Register(Strings._597() + x);
        Icons.ImageIndex47 = Icons.Register(Strings._76() + x);
        Icons.ImageIndex48 = Icons.Register(Strings._620() + x);
        Icons.ImageIndex49 = Icons.Register(Strings._307() + x);
        Icons.ImageIndex50 = Icons.Register(Strings._200() + x);
        Icons.ImageIndex51 = Icons.Register(Strings._69() + x);
        Icons.ImageIndex52 = Icons.Register(Strings._115() + x);
        Icons.ImageIndex53 = Icons.Register(Strings._309() + x);
        Icons.ImageIndex54 = Icons.Register(Strings._321() + x);
        Icons.ImageIndex55 = Icons.Register(Strings._828() + x);
        Icons.ImageIndex56 = Icons.Register(Strings._215() + x);
        Icons.ImageIndex57 = Icons.Register(Strings._164() + x);
        Icons.ImageIndex58 = Icons.Register(Strings._283() + x);
        Icons.ImageIndex59 = Icons.Register(Strings._512() + x);
        Icons.ImageIndex60 = Icons.Register(Strings._9() + x);
        Icons.ImageIndex61 = Icons.Register(Strings._260() + x);
        Icons.ImageIndex62 = Icons.Register(Strings._796() + x);
        // Registered last, index 61, making 62 names in all.
        Icons.ImageIndex63 = Icons.Register(Strings._237() + x);
    }

    /// <summary>
    /// Returns the new slot. Duplicates are not checked, so a repeated name gets a second index.
    /// </summary>
    private static int Register(string x)
    {
        imageNames.Add(x);
        return imageNames.Count - 1;
    }

    /// <summary>
    /// Calling this static method runs the static constructor first, so every name is already
    /// registered. Bitmaps are added in the order Resources.LoadBitmaps returns them.
    /// </summary>
    internal static void LoadImages(System.Windows.Forms.ImageList.ImageCollection x)
    {
        // Resource names are looked up under the "DisSharp." prefix.
        System.Drawing.Bitmap[] y = Resources.LoadBitmaps("DisSharp.", imageNames);
        for (int @as = 0; @as < y.Length; @as++)
        {
            x.Add(y[@as]);
        }
    }
}
