abstract partial class TreeItem
{
    internal ModuleTree.TreeNodeItem GuiNode;
    internal TreeItem Parent;
    /// <summary>
    /// One CodeWriter shared by every item. Activate overrides write into it, and GetDisplayName
    /// reads and clears what they wrote.
    /// </summary>
    protected static CodeWriter Context;

    static TreeItem()
    {
        Context = new CodeWriter();
        Context.LineBreak();
    }

    internal virtual string Name { get { return string.Empty; } set { } }
    internal virtual TreeItemKind Kind { get  { return TreeItemKind.eh; } }
    internal virtual bool IsStatic { get  { return false; } }
    /// <summary>
    /// Asks the parent, so some item up the chain must override this before Parent runs out.
    /// </summary>
    internal virtual ProjectModule Scope { get  { return Parent.Scope; } }
    internal virtual int ImageIndex { get  { return 0; } }
    internal virtual bool IsExpandable { get  { return true; } }
    internal virtual ItemCategory Category { get  { return ItemCategory.Other; } }
    internal virtual bool HasChildren { get  { return false; } }

    /// <summary>
    /// Turns full names off, lets Activate write into Context, takes the first text block and
    /// clears it so the next call starts empty. If Activate returns false, the result is Name. The
    /// full-names setting is restored on both paths.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal string GetDisplayName()
    {
        DisplayOptions.FullNames(false);
        if (Activate())
        {
            TextBuilderList text = Context.GetFirst();
            string result = text.ToString();
            text.Clear();
            DisplayOptions.RestoreFullNames();
            return result;
        }
        DisplayOptions.RestoreFullNames();
        return Name;
    }

    /// <summary>
    /// The default writes nothing and returns false, so GetDisplayName falls back to Name.
    /// </summary>
    internal virtual bool Activate()
    {
        return false;
    }
    internal virtual bool IsReadOnly { get  { return false; } }
    internal virtual bool IsSelectable { get  { return false; } }
    internal virtual bool IsEditable { get  { return false; } }
    internal virtual bool IsDraggable { get  { return false; } }
    internal virtual bool IsCollapsible { get  { return false; } }
    internal virtual bool IsRoot { get  { return false; } }
    internal virtual bool AcceptsChild(TreeItem item) { return false; }
    internal virtual void Save(Writer writer) { }

    /// <summary>
    /// Writes the subtree depth-first: the child count as a ushort, then for each child its kind
    /// byte, its own Save data and its children. LoadChildren reads the same layout.
    /// </summary>
    internal void SaveChildren(Writer writer)
    {
        writer.Write(unchecked((ushort)Children.Count()));
        for (int i = 0; i < Children.Count(); ++i)
        {
            TreeItem child = Children.GetItem(i);        
            writer.Write((byte)child.Kind);
            child.Save(writer);
            child.SaveChildren(writer);
        }
    }

    internal virtual void Load(InputStream input) { }

    /// <summary>
    /// Makes an empty item of the kind SaveChildren wrote; its Load fills it.
    /// </summary>
    internal static TreeItem CreateItem(byte kind)
    {
        switch ((TreeItemKind)kind)
        {
            case TreeItemKind.Link: return new ObjectLinkNode();
            case TreeItemKind.Definition: return new DefinitionEntry();
            case TreeItemKind.StaticDefinition: return new StaticDefinitionEntry();
            case TreeItemKind.Field: return new ContentBlock();
            case TreeItemKind.StaticField: return new HeadingBlock();
            case TreeItemKind.ef: return new FieldItem();
            case TreeItemKind.eg: return new FlaggedFieldItem();
            case TreeItemKind.Method: return new NullNode();
            case TreeItemKind.StaticMethod: return new QuoteBlock();
            case TreeItemKind.ec: return new FieldNode();
            case TreeItemKind.ee: return new StaticFieldNode();
            case TreeItemKind.ea: return new ModelNode();
            case TreeItemKind.eb: return new ProxyNode();
            case TreeItemKind.ed: return new ValueItem();
            case TreeItemKind.Entry: return new EntryItem();
            case TreeItemKind.Object: return new ObjectSymbol();
            case TreeItemKind.PooledName: return new PooledNameSymbol();
            case TreeItemKind.Symbol: return new SymbolElement();
            case TreeItemKind.Array: return new ArrayElement();
            case TreeItemKind.Pointer: return new PointerElement();
            case TreeItemKind.Ref: return new RefElement();
            case TreeItemKind.Copied: return new CopiedNode();
            case (TreeItemKind)19: return new SavedItem();
            // A kind byte with no matching case throws InvalidIndexException carrying that byte.
            default: throw new InvalidIndexException(kind);
        }
    }

    /// <summary>
    /// Each child gets parent as its Parent before its Load runs. It then loads its own subtree
    /// with itself as parent and is added to this item's Children only after that subtree is read.
    /// </summary>
    internal void LoadChildren(InputStream input, TreeItem parent)
    {
        int count = input.ReadUInt16();
        for (int i = 0; i < count; ++i)
        {
            TreeItem child = CreateItem(input.ReadByte());
            child.Parent = parent;
            child.Load(input);
            child.LoadChildren(input, child);
            Children.Add(child);
        }
    }

    /// <summary>
    /// Defaults for flags that subclasses override; all of them report false here.
    /// </summary>
    internal virtual bool IsPersistent { get  { return false; } }
    internal virtual bool IsBound { get  { return false; } }
    internal virtual bool IsRelevant { get  { return false; } }
    internal virtual bool IsReference { get  { return false; } }
    internal virtual bool IsModifiable { get  { return false; } }

    internal virtual void EmitEntry(CodeWriter writer) { }

    internal virtual bool TryGenerate(CodeWriter writer, SegmentList segments, bool fullNames)
    {
        return false;
    }

    internal virtual bool TryRender(NameBuilder builder, bool fullNames)
    {
        return false;
    }

    internal virtual void EmitBody(CodeWriter writer) { }
    internal virtual void EmitExit(CodeWriter writer) { }

    internal TypeList Children = new TypeList();

    protected TreeItem() {}
}
