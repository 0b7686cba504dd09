internal partial class NameMapper
{
    /// <summary>
    /// True for null or empty text, any char above '~', an all-lowercase name when lowerCaseOnly is
    /// set, '_' plus digits only, or any char outside letters, digits, '_' and '.'. False for
    /// excludedName and plain names such as "Foo". "1abc" is true because a leading digit fails the
    /// last check.
    /// </summary>
    internal static bool IsUnreadableName(string text, bool lowerCaseOnly)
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
    /// Gives every item of the module whose name IsUnreadableName flags a new name made of its
    /// kind and a running number, and records each pair for the report. Namespaces may be
    /// lower-case, so only the other items get the lower-case rule.
    /// </summary>
    internal static void RenameUnreadableNames(ProjectModule module)
    {
        mappings.Clear();
        counter = 0;
        RenameChildren(module);
    }

    private static void RenameChildren(TreeItem parent)
    {
        for (int index = 0; index < parent.Children.Count(); index++)
        {
            TreeItem item = parent.Children.GetItem(index);
            string name = item.Name;
            if (IsUnreadableName(name, !(item is ObjectLinkNode)))
            {
                counter++;
                string kind = item.Kind.ToString();
                string renamed = char.ToUpper(kind[0]) + kind.Substring(1) + counter.ToString();
                item.Name = renamed;
                AddMapping(name, renamed);
                if (item is ValueItem)
                {
                    // An accessor that cannot be decompiled or reads no field leaves the field as it is.
                    try
                    {
                        ReplaceSymbol(parent, (ValueItem)item);
                    }
                    catch
                    {
                    }
                }
            }
            RenameChildren(item);
        }
    }

    /// <summary>
    /// The field the accessor's statements read: the first field named in their code that is
    /// static when the accessor is (flag 16), or null when there is none.
    /// </summary>
    internal static Layout.FieldRow FindElement(System.Collections.ArrayList nodes, bool isStatic)
    {
        CodeWriter writer = new CodeWriter();
        writer.NewLine();
        for (int index = 0; index < nodes.Count; index++)
        {
            (nodes[index] as CodeNode).Emit(writer);
        }
        for (int line = 0; line < writer.Count; line++)
        {
            TextBuilderList segments = writer[line];
            for (int index = 0; index < segments.Count(); index++)
            {
                FieldNameSegment segment = segments.GetItem(index) as FieldNameSegment;
                SymbolElement symbol = segment == null ? null : segment.Item as SymbolElement;
                if (symbol != null && symbol.Element.IsStaticField() == isStatic)
                {
                    return symbol.Element;
                }
            }
        }
        return null;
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
        CodeWriter report = new CodeWriter();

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
            report.BeginLine(new ResourceName(mapping.Original.PadRight(width) + " " + mapping.Renamed));
        }

        return report;
    }


    /// <summary>
    /// Sets the symbol's name to item.Name, which writes it through NamePool. If parent lists that
    /// symbol, the entry is replaced by a CopiedNode, and -1 means it is not listed.
    /// </summary>
    private static void ReplaceSymbol(TreeItem parent, ValueItem item)
    {
        ModelNode model = item.Children.GetItem(0) as ModelNode;
        System.Collections.ArrayList nodes = NodeFactory.DecompileStatements(model.Definition);
        Layout.FieldRow element = FindElement(nodes, model.Definition.IsStatic());
        SymbolElement symbol = element.Node as SymbolElement;
        if (symbol != null)
        {
            symbol.Name = item.Name;
            int index = parent.Children.IndexOf(symbol);
            if (index != -1)
            {
                parent.Children.SetItem(index, new CopiedNode(symbol));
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
    private static int counter;
}
