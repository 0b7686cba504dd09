/// <summary>
/// Holds the image-list index of each picture the user interface uses. The static constructor
/// registers resource names in a fixed order, and each field receives the position its name took in
/// imageNames. LoadImages then fetches the bitmaps for those names and appends them to an image
/// list. A field therefore holds the index of its picture only when that list was empty beforehand
/// and the bitmaps come back in name order. Controls pick their pictures through these fields.
/// </summary>
internal class Icons
{
    /// <summary>
    /// Index 0, the first name registered.
    /// </summary>
    internal static int NamespaceImage;
    /// <summary>
    /// Resource names in registration order; a name's position is the value Register returned for
    /// it.
    /// </summary>
    private static System.Collections.ArrayList imageNames = new System.Collections.ArrayList();
    internal static int ImageIndex2;
    internal static int ImageIndex3;
    internal static int ImageIndex4;
    /// <summary>
    /// Fifth registration, so index 4.
    /// </summary>
    internal static int FieldImage;
    internal static int ImageIndex6;
    internal static int ImageIndex7;
    internal static int ImageIndex8;
    internal static int ImageIndex9;
    internal static int ImageIndex10;
    internal static int ImageIndex11;
    internal static int ImageIndex12;
    internal static int ImageIndex13;
    internal static int ImageIndex14;
    /// <summary>
    /// Fifteenth registration, so index 14.
    /// </summary>
    internal static int MethodImage;
    internal static int ImageIndex16;
    internal static int ImageIndex17;
    internal static int ImageIndex18;
    /// <summary>
    /// Nineteenth registration, so index 18.
    /// </summary>
    internal static int ModuleImage;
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
    /// <summary>
    /// Index 37, right after ImageIndex37, which holds 36.
    /// </summary>
    internal static int CopyImage;
    internal static int ImageIndex39;
    internal static int ImageIndex40;
    /// <summary>
    /// The six Uses and UsedBy fields are consecutive, at indexes 40 through 45.
    /// </summary>
    internal static int UsedByInTypeImage;
    internal static int UsedByInNamespaceImage;
    internal static int UsedByInModuleImage;
    internal static int UsesInTypeImage;
    internal static int UsesInNamespaceImage;
    internal static int UsesInModuleImage;
    /// <summary>
    /// Index 46; FullNamesImage follows at 47.
    /// </summary>
    internal static int ExportImage;
    internal static int FullNamesImage;
    internal static int ImageIndex49;
    /// <summary>
    /// Index 49, and HelpImage is 50.
    /// </summary>
    internal static int HexValuesImage;
    internal static int HelpImage;
    internal static int ImageIndex52;
    /// <summary>
    /// Index 52; OptionsImage is 53 and TreePanelImage is 54.
    /// </summary>
    internal static int OpenProjectImage;
    internal static int OptionsImage;
    internal static int TreePanelImage;
    internal static int ImageIndex56;
    internal static int ImageIndex57;
    /// <summary>
    /// Index 57.
    /// </summary>
    internal static int SaveProjectImage;
    internal static int ImageIndex59;
    internal static int ImageIndex60;
    /// <summary>
    /// Index 60.
    /// </summary>
    internal static int EntryPointImage;
    internal static int ImageIndex62;
    /// <summary>
    /// Index 62, the highest index in use.
    /// </summary>
    internal static int CloseModuleImage;
    /// <summary>
    /// Each name is a base name plus the shared suffix. Registration order gives the index:
    /// NamespaceImage is 0, and a field still named ImageIndexN gets N-1. Reordering these
    /// lines changes which picture every later field points to.
    /// </summary>
    static Icons()
    {
        // The same suffix is appended to every base name, so all registered names end alike.
        string suffix = Strings._327();
        // Register returns imageNames.Count - 1 after adding, so the first call gives 0 and the
        // second gives 1.
        Icons.NamespaceImage = Icons.Register(Strings._173() + suffix);
        Icons.ImageIndex2 = Icons.Register(Strings._549() + suffix);
        Icons.ImageIndex3 = Icons.Register(Strings._728() + suffix);
        Icons.ImageIndex4 = Icons.Register(Strings._543() + suffix);
        Icons.FieldImage = Icons.Register(Strings._276() + suffix);
        Icons.ImageIndex6 = Icons.Register(Strings._766() + suffix);
        Icons.ImageIndex7 = Icons.Register(Strings._739() + suffix);
        Icons.ImageIndex8 = Icons.Register(Strings._244() + suffix);
        Icons.ImageIndex9 = Icons.Register(Strings._669() + suffix);
        Icons.ImageIndex10 = Icons.Register(Strings._802() + suffix);
        Icons.ImageIndex11 = Icons.Register(Strings._249() + suffix);
        Icons.ImageIndex12 = Icons.Register(Strings._527() + suffix);
        Icons.ImageIndex13 = Icons.Register(Strings._564() + suffix);
        Icons.ImageIndex14 = Icons.Register(Strings._291() + suffix);
        Icons.MethodImage = Icons.Register(Strings._197() + suffix);
        Icons.ImageIndex16 = Icons.Register(Strings._230() + suffix);
        Icons.ImageIndex17 = Icons.Register(Strings._629() + suffix);
        Icons.ImageIndex18 = Icons.Register(Strings._41() + suffix);
        Icons.ModuleImage = Icons.Register(Strings._21() + suffix);
        Icons.ImageIndex20 = Icons.Register(Strings._300() + suffix);
        Icons.ImageIndex21 = Icons.Register(Strings._738() + suffix);
        Icons.ImageIndex22 = Icons.Register(Strings._119() + suffix);
        Icons.ImageIndex23 = Icons.Register(Strings._338() + suffix);
        Icons.ImageIndex24 = Icons.Register(Strings._455() + suffix);
        Icons.ImageIndex25 = Icons.Register(Strings._456() + suffix);
        Icons.ImageIndex26 = Icons.Register(Strings._561() + suffix);
        Icons.ImageIndex27 = Icons.Register(Strings._130() + suffix);
        Icons.ImageIndex28 = Icons.Register(Strings._46() + suffix);
        Icons.ImageIndex29 = Icons.Register(Strings._717() + suffix);
        Icons.ImageIndex30 = Icons.Register(Strings._258() + suffix);
        Icons.ImageIndex31 = Icons.Register(Strings._26() + suffix);
        Icons.ImageIndex32 = Icons.Register(Strings._473() + suffix);
        Icons.ImageIndex33 = Icons.Register(Strings._345() + suffix);
        Icons.ImageIndex34 = Icons.Register(Strings._799() + suffix);
        Icons.ImageIndex35 = Icons.Register(Strings._48() + suffix);
        Icons.ImageIndex36 = Icons.Register(Strings._419() + suffix);
        Icons.ImageIndex37 = Icons.Register(Strings._697() + suffix);
        Icons.CopyImage = Icons.Register(Strings._70() + suffix);
        Icons.ImageIndex39 = Icons.Register(Strings._205() + suffix);
        Icons.ImageIndex40 = Icons.Register(Strings._86() + suffix);
        Icons.UsedByInTypeImage = Icons.Register(Strings._280() + suffix);
        Icons.UsedByInNamespaceImage = Icons.Register(Strings._170() + suffix);
        Icons.UsedByInModuleImage = Icons.Register(Strings._670() + suffix);
        Icons.UsesInTypeImage = Icons.Register(Strings._792() + suffix);
        Icons.UsesInNamespaceImage = Icons.Register(Strings._719() + suffix);
        Icons.UsesInModuleImage = Icons.Register(Strings._597() + suffix);
        Icons.ExportImage = Icons.Register(Strings._76() + suffix);
        Icons.FullNamesImage = Icons.Register(Strings._620() + suffix);
        Icons.ImageIndex49 = Icons.Register(Strings._307() + suffix);
        Icons.HexValuesImage = Icons.Register(Strings._200() + suffix);
        Icons.HelpImage = Icons.Register(Strings._69() + suffix);
        Icons.ImageIndex52 = Icons.Register(Strings._115() + suffix);
        Icons.OpenProjectImage = Icons.Register(Strings._309() + suffix);
        Icons.OptionsImage = Icons.Register(Strings._321() + suffix);
        Icons.TreePanelImage = Icons.Register(Strings._828() + suffix);
        Icons.ImageIndex56 = Icons.Register(Strings._215() + suffix);
        Icons.ImageIndex57 = Icons.Register(Strings._164() + suffix);
        Icons.SaveProjectImage = Icons.Register(Strings._283() + suffix);
        Icons.ImageIndex59 = Icons.Register(Strings._512() + suffix);
        Icons.ImageIndex60 = Icons.Register(Strings._9() + suffix);
        Icons.EntryPointImage = Icons.Register(Strings._260() + suffix);
        Icons.ImageIndex62 = Icons.Register(Strings._796() + suffix);
        // Registered last, index 62, making 63 names in all.
        Icons.CloseModuleImage = Icons.Register(Strings._237() + suffix);
    }

    /// <summary>
    /// Does not check for duplicates, so a repeated name gets its own new index.
    /// </summary>
    private static int Register(string name)
    {
        imageNames.Add(name);
        return imageNames.Count - 1;
    }

    /// <summary>
    /// Calling this static method runs the static constructor first, so every name is already
    /// registered. Bitmaps are added in the order Resources.LoadBitmaps returns them.
    /// </summary>
    internal static void LoadImages(System.Windows.Forms.ImageList.ImageCollection images)
    {
        // Passes the "DisSharp." prefix together with all 63 registered names.
        System.Drawing.Bitmap[] bitmaps = Resources.LoadBitmaps("DisSharp.", imageNames);
        for (int i = 0; i < bitmaps.Length; i++)
        {
            // Appends at the end of images, so the fields match positions in the collection only
            // if it held no images before this loop.
            images.Add(bitmaps[i]);
        }
    }
}
