internal partial class NameMapper
{
    /// <summary>
    /// True for null or empty text, any char above '~', an all-lowercase name when lowerCaseOnly is
    /// set, '_' plus digits only, or any char outside letters, digits, '_' and '.'. False for
    /// excludedName and plain names such as "Foo". "1abc" is true because a leading digit fails the
    /// last check.
    /// </summary>
    internal static bool IsValidIdentifier(string text, bool lowerCaseOnly)
    {
        if (text == null || text == "")
        {
            return true;
        }

        // Checked before every rule except the null test, so excludedName stays false even when a
        // later rule would accept it.
        if (text == excludedName)
        {
            return false;
        }


        int length = text.Length;

        for (int index = 0; index < length; index++)
        {
            if (text[index] > '~')
            {
                return true;
            }
        }

        if (lowerCaseOnly)
        {
            bool allLower = true;
            for (int index = 0; index < length; index++)
            {
                char current = text[index];
                if (current != '_' && !(current >= 'a' && current <= 'z') && !(index > 0 && current >= '0' && current <= '9'))
                {
                    allLower = false;
                    break;
                }
            }

            if (allLower)
            {
                return true;
            }
        }

        // A lone "_" passes because the digit loop never runs. "_12" is true and "_a1" is false.
        if (text[0] == '_')
        {
            if (text == placeholderName)
            {
                return true;
            }

            for (int index = 1; index < length; index++)
            {
                char current = text[index];
                if (current < '0' || current > '9')
                {
                    return false;
                }
            }

            return true;
        }

        for (int index = 0; index < length; index++)
        {
            char current = text[index];
            if (current != '_' && current != '.' && !(current >= 'a' && current <= 'z') && !(current >= 'A' && current <= 'Z') && !(index > 0 && current >= '0' && current <= '9'))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Records the pair for the report and returns the original name unchanged.
    /// </summary>
    private static string AddMapping(string original, string renamed)
    {
        Mapping mapping = new Mapping();
        mapping.Original = original;
        mapping.Renamed = renamed;
        mappings.Add(mapping);

        return original;
    }

    // dump out the type addons
    internal static void WriteMappings(string path)
    {
        // Overwrites any existing file at path.
        using (System.IO.StreamWriter writer = System.IO.File.CreateText(path))
        {
            int width = 0;

            // find the biggest module addon
            for (int index = 0; index < mappings.Count; index++)
            {
                Mapping mapping = mappings[index] as Mapping;
                if (mapping.Original.Length > width)
                {
                    width = mapping.Original.Length;
                }
            }

            // add extra and max 1 space between addon and description
            width++;

            // With originals "ab" and "abcd", width is 5. "ab" is padded to 5 chars, and after the
            // written space every renamed name starts at column 7.
            for (int index = 0; index < mappings.Count; index++)
            {
                Mapping mapping = mappings[index] as Mapping;
                writer.Write(mapping.Original.PadRight(width));
                writer.Write(' ');
                writer.WriteLine(mapping.Renamed);
            }
        }
    }

    // dump out the type addons
    internal static CodeWriter BuildMappingReport()
    {
        // Same padded layout as WriteMappings, one ResourceName per mapping.
        CodeWriter _ret = new CodeWriter();

        int width = 0;

        // find the biggest module addon
        for (int index = 0; index < mappings.Count; index++)
        {
            Mapping mapping = mappings[index] as Mapping;
            if (mapping.Original.Length > width)
            {
                width = mapping.Original.Length;
            }
        }

        // add extra and max 1 space between addon and description
        width++;

        for (int index = 0; index < mappings.Count; index++)
        {
            Mapping mapping = mappings[index] as Mapping;
            _ret._2(new ResourceName(mapping.Original.PadRight(width) + " " + mapping.Renamed));
        }

        return _ret;
    }


    /// <summary>
    /// Sets the symbol's name to item.Name, which writes it through Options. If parent lists that
    /// symbol, the entry is replaced by a CopiedNode, and -1 means it is not listed.
    /// </summary>
    private static void ReplaceSymbol(TreeItem parent, ValueItem item)
    {
        ModelNode model = item.Children._1(0) as ModelNode;
        System.Collections.ArrayList nodes = NodeFactory._2(model.Definition);
        Layout.w element = FindElement(nodes, model.Definition._5());
        SymbolElement symbol = ((RecordItem)element)._1 as SymbolElement;
        if (symbol != null)
        {
            symbol.Name = item.Name;
            int index = parent.Children._1(symbol);
            if (index != -1)
            {
                parent.Children._1(index, new CopiedNode(symbol));
            }
        }
    }

    private class Mapping
    {
        internal string Original;
        internal string Renamed;
    }

    private static string excludedName = Strings._458();
    private static string placeholderName = Strings._472();

    private static System.Collections.ArrayList mappings = new System.Collections.ArrayList();
}
