/*
 * Tests how the app opens assemblies and how its readers handle PE section headers, metadata heaps
 * and blobs. Several tests open this test assembly itself, or assemblies saved from
 * Reflection.Emit into fresh temporary folders. They then walk the module tree by item name with
 * Child. Message boxes shown during a load are closed by a WinForms timer in CloseMessages, whose
 * ticks run while the open call waits inside the box's modal loop. The last tests pass hand-built
 * byte arrays straight to the readers without starting the app.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Xunit;

namespace LoadInput
{
    /// <summary>
    /// Known input for LoadTests: a class with a field, a method, a property and an event.
    /// </summary>
    internal class Sample
    {
        /// <summary>
        /// Read by Size and changed by Run, so the sample has a field, a property, a method and an
        /// event.
        /// </summary>
        private int count;

        /// <summary>
        /// A field-like event; the compiler adds add_Changed and remove_Changed, which the tree is
        /// expected to place under the event.
        /// </summary>
        internal event EventHandler Changed;

        internal int Size
        {
            get { return count; }
        }

        internal void Run()
        {
            count++;
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}

[Collection("App")]
public class LoadTests
{
    /// <summary>
    /// Path of this test assembly, which holds the Sample type above and serves as a real file to
    /// load.
    /// </summary>
    private static readonly string self = typeof(LoadTests).Assembly.Location;

    /// <summary>
    /// Runs what opens a file. A refused file shows a message box, which a timer closes; its
    /// caption is given back (null when none showed).
    /// </summary>
    private static string CloseMessages(Action open)
    {
        // Set by the timer tick and read after open returns; it stays null if no form but the main
        // window appeared.
        string caption = null;
        Timer timer = new Timer();
        timer.Interval = 200;
        // The tick runs on the UI thread, including inside the modal loop of a message box that
        // open is blocked on. It closes the first form that is not the main window and keeps that
        // form's caption.
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form != AppComponents.MainForm)
                {
                    caption = form.Text;
                    form.Close();
                    break;
                }
            }
        };
        timer.Start();
        try
        {
            open();
        }
        finally
        {
            // Stopped and disposed in finally, so a failing open leaves no timer ticking into
            // later tests.
            timer.Stop();
            timer.Dispose();
        }
        return caption;
    }

    /// <summary>
    /// Opens a file as the Load command does once its dialog has given the path.
    /// </summary>
    private static bool Open(string path, out string messageCaption)
    {
        bool opened = false;
        // The anonymous method writes the result into the captured local opened, since an Action
        // cannot return a value.
        messageCaption = CloseMessages(delegate { opened = TreeLoader.Open(path); });
        return opened;
    }

    private static ModuleTree.TreeNodeItem Child(TreeNode parent, string name)
    {
        // Linear search by the item's Name, not the node's Text. It returns null when no child
        // matches, which the tests use to assert that a member is absent.
        foreach (ModuleTree.TreeNodeItem node in parent.Nodes)
        {
            if (node.Item.Name == name)
                return node;
        }
        return null;
    }

    private static string WriteTemp(string name, byte[] bytes)
    {
        // Each call makes a new GUID-named folder, so files of the same name from different tests
        // never collide.
        string folder = Path.Combine(Path.GetTempPath(), "LoadTests." + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, name);
        File.WriteAllBytes(path, bytes);
        return path;
    }

    /// <summary>
    /// Saves a new assembly, whose one module define fills, in a folder of its own and loads it.
    /// </summary>
    private static ModuleTree.TreeNodeItem BuildAndLoad(string prefix, Action<ModuleBuilder> define)
    {
        // The empty placeholder file only serves to get a fresh folder; the assembly is saved
        // beside it.
        string folder = Path.GetDirectoryName(WriteTemp("placeholder", new byte[0]));
        // The GUID suffix gives every built assembly a distinct name.
        AssemblyName name = new AssemblyName(prefix + Guid.NewGuid().ToString("N"));
        AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, folder);
        define(assembly.DefineDynamicModule(name.Name, name.Name + ".dll"));
        assembly.Save(name.Name + ".dll");
        return ProjectModule.Open(Path.Combine(folder, name.Name + ".dll"));
    }

    [Fact]
    public void LoadShowsModuleNamespacesTypesAndMembersAndSelectionFillsStatusBar()
    {
        App.Start();
        // The loaded module is appended to the tree's roots, so its node is expected at index
        // count.
        int count = ModuleTree.treeView.Nodes.Count;
        string caption;
        Assert.True(Open(self, out caption));
        Assert.Null(caption);
        ModuleTree.TreeNodeItem module = (ModuleTree.TreeNodeItem)ModuleTree.treeView.Nodes[count];
        try
        {
            Assert.Equal(count + 1, ModuleTree.treeView.Nodes.Count);
            Assert.Same(module, ModuleTree.treeView.SelectedNode);
            // The module node shows the assembly's name, here that of this test project.
            Assert.Equal("Security.Tests", module.Text);

            ModuleTree.TreeNodeItem space = Child(module, "LoadInput");
            Assert.Equal("LoadInput", space.Text);
            ModuleTree.TreeNodeItem type = Child(space, "Sample");
            Assert.Equal("Sample", type.Text);
            Assert.IsAssignableFrom<SymbolElement>(Child(type, "count").Item);
            Assert.IsType<ModelNode>(Child(type, "Run").Item);
            Assert.StartsWith("Run", Child(type, "Run").Text);
            // A property and an event hold their accessors, which leave the type's own list.
            TreeItem property = Child(type, "Size").Item;
            Assert.IsType<PooledNameSymbol>(property);
            // The getter is the property's first child, and the next assertion shows it is missing
            // from the type's own children.
            Assert.Equal("get_Size", property.Children.GetItem(0).Name);
            Assert.Null(Child(type, "get_Size"));
            TreeItem changed = null;
            // The event is found by its item type, and its two children are the add and remove
            // accessors.
            foreach (ModuleTree.TreeNodeItem node in type.Nodes)
            {
                if (node.Item is ValueItem)
                    changed = node.Item;
            }
            Assert.Equal("Changed", changed.Name);
            Assert.Equal(2, changed.Children.Count());
            Assert.Null(Child(type, "add_Changed"));

            // Selecting a node makes its item the global selection and writes the module name and
            // type name into the status bar.
            ModuleTree.treeView.SelectedNode = type;
            Assert.Same(type.Item, AppGlobals.SelectedItem);
            Assert.StartsWith(Strings._74() + "Security.Tests,  ", AppComponents.StatusBar.Text);
            Assert.EndsWith("Sample", AppComponents.StatusBar.Text);
        }
        finally
        {
            // Removes both the node and the module from the app, so later tests in the shared
            // collection start from the same tree.
            ModuleTree.treeView.Nodes.Remove(module);
            CommandHub.Remove((ProjectModule)module.Item);
        }
    }

    [Fact]
    public void FileThatIsNotAnAssemblyIsRefusedWithTheProgramsMessage()
    {
        App.Start();
        // A text file given a .dll name, which is not a PE image at all.
        string text = WriteTemp("notes.dll", System.Text.Encoding.ASCII.GetBytes("This is a text file, not an assembly."));
        // A PE image without a CLI header: this assembly with data directory 14 cleared.
        byte[] image = File.ReadAllBytes(self);
        // Offset 60 of the DOS header holds the PE header's offset. Adding 24 skips the four-byte
        // signature and the 20-byte file header, reaching the optional header.
        int optional = BitConverter.ToInt32(image, 60) + 24;
        // The optional header starts with its magic number: 0x20B marks PE32+, whose data
        // directories begin at offset 112, against 96 for PE32.
        int directories = optional + (BitConverter.ToUInt16(image, optional) == 0x20B ? 112 : 96);
        // Each directory entry is 8 bytes (address and size), so directory 14 starts 112 bytes in.
        // Zeroing it leaves a PE file that has no CLI header.
        Array.Clear(image, directories + 14 * 8, 8);
        string native = WriteTemp("native.dll", image);

        foreach (string path in new string[] { text, native })
        {
            // Both files must fail in ProjectModule.Open with the same message wrapped around the
            // path.
            ModuleException refused = Assert.Throws<ModuleException>(() => ProjectModule.Open(path));
            Assert.Equal(Strings._740() + path + Strings._90(), refused.Message);
        }

        int count = ModuleTree.treeView.Nodes.Count;
        string caption;
        // Through the open path the UI uses, the refusal becomes a message box with a fixed
        // caption, and no node is added.
        Assert.False(Open(text, out caption));
        Assert.Equal(Strings._810(), caption);
        Assert.Equal(count, ModuleTree.treeView.Nodes.Count);
    }

    [Fact]
    public void LoadedFileJoinsRecentListOnTopOnceAndReopensFromIt()
    {
        App.Start();
        // An empty file is enough, since its path is only put in the list and never opened.
        string other = WriteTemp("other.dll", new byte[0]);
        // What the Load command does after a successful load.
        AppComponents.RecentFiles.AddFile(self);
        AppComponents.RecentFiles.AddFile(other);
        // Adding self again must move it to the top rather than list it twice.
        AppComponents.RecentFiles.AddFile(self);

        Assert.True(Toolbar.RecentFilesSubMenu.Visible);
        // Menu entries are numbered from 1, with & marking the digit as the access key.
        Assert.Equal("&1 " + self, Toolbar.RecentFilesSubMenu.MenuCommands[0].Text);
        Assert.Equal("&2 " + other, Toolbar.RecentFilesSubMenu.MenuCommands[1].Text);
        // Any further entries may hold other paths, but none may repeat self.
        for (int i = 2; i < Toolbar.RecentFilesSubMenu.MenuCommands.Count; i++)
            Assert.NotEqual(self, ((RecentItem)Toolbar.RecentFilesSubMenu.MenuCommands[i].Tag).Path);

        int count = ModuleTree.treeView.Nodes.Count;
        // Clicking the top entry reopens self; CloseMessages returns null because no message box
        // appeared.
        Assert.Null(CloseMessages(delegate { Toolbar.RecentFilesSubMenu.MenuCommands[0].Item.PerformClick(); }));
        Assert.Equal(count + 1, ModuleTree.treeView.Nodes.Count);
        ModuleTree.TreeNodeItem module = (ModuleTree.TreeNodeItem)ModuleTree.treeView.Nodes[count];
        ModuleTree.treeView.Nodes.Remove(module);
        CommandHub.Remove((ProjectModule)module.Item);
        // The reopened module was read from self's path.
        Assert.Equal(self, ((ProjectModule)module.Item).filePath);
    }

    [Fact]
    public void TypeWithoutNamespaceIsShownEvenWhenItIsTheOnlyOne()
    {
        App.Start();
        // A single public type with no namespace, in an assembly that holds nothing else.
        ModuleTree.TreeNodeItem root = BuildAndLoad("Lone", delegate(ModuleBuilder module)
        {
            TypeBuilder type = module.DefineType("Lone", TypeAttributes.Public);
            type.DefineDefaultConstructor(MethodAttributes.Public);
            type.CreateType();
        });
        // The root has one child even with a single type, and the type sits under that child
        // rather than straight under the module.
        Assert.Single(root.Nodes);
        Assert.NotNull(Child(root.Nodes[0], "Lone"));
    }

    [Fact]
    public void ModuleWithWideIndexesShowsItsNamesEventAndAttributes()
    {
        App.Start();
        // A field name and an attribute argument of 70000 characters make the string and blob
        // heap indexes four bytes wide, and 2048 resources the index of an attribute's owner.
        string longName = new string('f', 70000);
        ModuleTree.TreeNodeItem root = BuildAndLoad("Wide", delegate(ModuleBuilder module)
        {
            // 2048 rows in the manifest resource table. A HasCustomAttribute coded index keeps 5
            // bits for its tag, leaving 11, and 2^11 = 2048 rows no longer fit in two bytes.
            for (int i = 0; i < 2048; i++)
                module.DefineManifestResource("r" + i, new MemoryStream(new byte[1]), ResourceAttributes.Public);
            TypeBuilder type = module.DefineType("Wide.Sample", TypeAttributes.Public);
            type.DefineField(longName, typeof(int), FieldAttributes.Public);
            ConstructorInfo obsolete = typeof(ObsoleteAttribute).GetConstructor(new Type[] { typeof(string) });
            // The 70000-character argument alone puts more than 65535 bytes in the blob heap.
            type.SetCustomAttribute(new CustomAttributeBuilder(obsolete, new object[] { new string('o', 70000) }));
            EventBuilder changed = type.DefineEvent("Changed", EventAttributes.None, typeof(EventHandler));
            foreach (string accessor in new string[] { "add_Changed", "remove_Changed" })
            {
                // Accessors are SpecialName methods tied to the event below. Each carries its own
                // Obsolete attribute whose argument is its name, so its row can be found in the
                // attribute table.
                MethodBuilder method = type.DefineMethod(accessor, MethodAttributes.Public | MethodAttributes.SpecialName, typeof(void), new Type[] { typeof(EventHandler) });
                method.GetILGenerator().Emit(OpCodes.Ret);
                method.SetCustomAttribute(new CustomAttributeBuilder(obsolete, new object[] { accessor }));
                if (accessor[0] == 'a')
                    changed.SetAddOnMethod(method);
                else
                    changed.SetRemoveOnMethod(method);
            }
            type.CreateType();
        });

        ModuleTree.TreeNodeItem sample = Child(Child(root, "Wide"), "Sample");
        // The field's 70000-character name must come back whole through the four-byte string
        // index.
        Assert.NotNull(Child(sample, longName));
        Assert.Equal(2, Child(sample, "Changed").Item.Children.Count());
        string values = "";
        // The loop skips entry 0 and joins each later entry's data with a | between them.
        System.Collections.ArrayList attributes = ((ProjectModule)root.Item).records.Section23.entries;
        for (int i = 1; i < attributes.Count; i++)
            values += System.Text.Encoding.UTF8.GetString(((CustomAttributeTable.ResourceEntry)attributes[i]).Data) + "|";
        // Four entries: the skipped first one plus three attributes, one on the type and one on
        // each accessor.
        Assert.Equal(4, attributes.Count);
        // Each blob ends in two zero bytes, the count of named arguments in an ECMA-335 custom
        // attribute blob, so a value that was cut short would lack them.
        Assert.Contains("add_Changed\0\0|", values);
        Assert.Contains("remove_Changed\0\0|", values);
        Assert.Contains(new string('o', 70000) + "\0\0|", values);
    }

    [Fact]
    public void SectionTableMapsAddressesOfEverySection()
    {
        // Two 40-byte section headers: RVA 0x2000 at file offset 0x200, RVA 0x4000 at 0x600.
        byte[] headers = new byte[80];
        // Pairs of header offset and value. Offsets 12, 16 and 20 are VirtualAddress,
        // SizeOfRawData and PointerToRawData; 52, 56 and 60 are the same fields of the second
        // header.
        int[] fields = { 12, 0x2000, 16, 0x1000, 20, 0x200, 52, 0x4000, 56, 0x1000, 60, 0x600 };
        for (int i = 0; i < fields.Length; i += 2)
            BitConverter.GetBytes(fields[i + 1]).CopyTo(headers, fields[i]);
        SegmentTable sections = new SegmentTable(0, 2);
        sections.Load(new ByteReader(headers));

        // 0x2010 lies 0x10 into the first section, so it maps to 0x200 + 0x10. 0x3010 falls after
        // the first section's 0x1000 bytes and before the second section, so -1 is expected.
        Assert.Equal(0x210, sections.Translate(0x2010));
        Assert.Equal(0x610, sections.Translate(0x4010));
        Assert.Equal(-1, sections.Translate(0x3010));

        // A file may have more than twenty sections: the second header as the twenty-first.
        byte[] many = new byte[21 * 40];
        // Copies the second header into slot 20 (offset 800) of 21 zeroed headers, so a table that
        // stopped at twenty would lose it.
        Array.Copy(headers, 40, many, 20 * 40, 40);
        sections = new SegmentTable(0, 21);
        sections.Load(new ByteReader(many));
        Assert.Equal(0x610, sections.Translate(0x4010));
    }

    [Fact]
    public void ProjectFileKeepsBlobsLongerThan65535Bytes()
    {
        // Such as the data of a large array initializer, then a blob after it.
        byte[] large = new byte[70000];
        // A nonzero last byte shows that all 70000 bytes came back, not a shorter or zero-filled
        // copy.
        large[large.Length - 1] = 7;
        ByteBlobTable blobs = new ByteBlobTable(null);
        // 70000 is more than a 16-bit length can hold.
        blobs.Add(large);
        blobs.Add(new byte[] { 1, 2 });
        MemoryStream stream = new MemoryStream();
        blobs.WriteTable(new Writer(stream));
        stream.Position = 0;
        ByteBlobTable read = new ByteBlobTable(null);
        read.ReadTable(new InputStream(stream));

        // The two added blobs are read back at entries 1 and 2.
        Assert.Equal(large, ((ByteBlobTable.ByteBlobEntry)read.entries[1]).Data);
        Assert.Equal(new byte[] { 1, 2 }, ((ByteBlobTable.ByteBlobEntry)read.entries[2]).Data);
        // Reading must end exactly where writing did, so the stored length of the large blob
        // covered every byte.
        Assert.Equal(stream.Length, stream.Position);
    }

    [Fact]
    public void UserStringHeapIsReadUpToItsLastByte()
    {
        // The heap: its leading zero, then "a" (length 3 with its final byte), and nothing after;
        // the next stream's bytes follow it.
        byte[] bytes = { 0, 3, (byte)'a', 0, 0, 0xFF, 0xFF, 0xFF, 0xFF };
        StringBlock strings = new StringBlock(0, 5);
        strings.ReadStrings(new ByteReader(bytes));

        // Only one string is found, so the 0xFF bytes of the next stream were not read as another
        // entry; offset 1 is just past the leading zero.
        Assert.Single(strings.strings);
        Assert.Equal("a", strings.GetString(1));
    }
}
