using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Xunit;
using static App;

namespace ClassViewInput
{
    [AttributeUsage(AttributeTargets.Class)]
    public class NoteAttribute : Attribute
    {
        public NoteAttribute(string text) { }
        public int Level { get; set; }
    }

    // Known input of the class views: attributes of both kinds (a constructor of this module with a
    // named argument, a referenced one), a field, a property, an indexer, an event, methods and a
    // nested type.
    [Note("widget", Level = 2)]
    [System.ComponentModel.Description("shown")]
    public class ClassViewWidget
    {
        public int Count;
        public string Label { get { return "w"; } }
        public int this[int index] { get { return index; } }
        public event EventHandler Changed;

        public void Reset(int[] values)
        {
            Changed(this, EventArgs.Empty);
        }

        public static int Clamp(int value, int limit)
        {
            if (value > limit)
                return Math.Min(value, limit);
            return value;
        }

        public class Part
        {
        }
    }
}

[Collection("App")]
public class ClassViewTests
{
    /// <summary>
    /// Loads the test assembly as File › Load does and returns its widget class.
    /// </summary>
    static TreeItem LoadWidget()
    {
        App.Start();
        // The views as they start: short names, decimal numbers.
        DisplayOptions.FullNames(false);
        DisplayOptions.HexValues = false;
        Assert.True(TreeLoader.Open(typeof(ClassViewInput.ClassViewWidget).Assembly.Location));
        TreeItem module = AppGlobals.SelectedItem;
        return Child(Child(module, "ClassViewInput"), "ClassViewWidget");
    }

    /// <summary>
    /// Runs a Class (4) or Method (5) menu entry on the item and returns the text of the tab it
    /// opened, which is closed again.
    /// </summary>
    static string RunView(int menu, int entry, TreeItem item, string title)
    {
        AppGlobals.SetActiveView(item);
        ((CommandBase)((MenuEntry)Toolbar.MainMenu.MenuCommands[menu].MenuCommands[entry]).Tag).Invoke();
        Assert.Equal(title, CommandHub.Tabs.SelectedTitle());
        return TabText();
    }

    /// <summary>
    /// The lines of a method's block: from its header line to the closing token at the header's
    /// indentation.
    /// </summary>
    static string[] Block(string text, string header)
    {
        string[] lines = text.Replace("\r", "").Split('\n');
        int start = Array.FindIndex(lines, l => l.Contains(header));
        Assert.True(start >= 0, header);
        string indent = lines[start].Substring(0, lines[start].Length - lines[start].TrimStart().Length);
        int end = Array.FindIndex(lines, start + 1, l => l == indent + SyntaxTokens.BlockClose);
        string[] block = new string[end - start + 1];
        Array.Copy(lines, start, block, 0, block.Length);
        return block;
    }

    [Fact]
    public void ClassViewShowsMembersWithTheirSignatures()
    {
        TreeItem widget = LoadWidget();
        string text = RunView(4, 0, widget, "ClassViewWidget");
        object sep = KnownNames.NoneValue;
        object open = SyntaxTokens.ParenOpen, close = SyntaxTokens.ParenClose, comma = SyntaxTokens.ListSeparatorTrailingSpace;
        Assert.Contains(Join(SyntaxTokens.BracketOpen, "NoteAttribute", open, "\"widget\"", comma, "Level", SyntaxTokens.AssignOperatorPadded, "2", close, SyntaxTokens.BracketClose), text);
        Assert.Contains(Join(SyntaxTokens.BracketOpen, "DescriptionAttribute", open, "\"shown\"", close, SyntaxTokens.BracketClose), text);
        Assert.Contains(Join(Keywords.Public, Keywords.Class, "ClassViewWidget"), text);
        Assert.Contains(Join(Keywords.Public, Keywords.Int, sep, "Count", SyntaxTokens.StatementEnd), text);
        Assert.Contains(Join(Keywords.Public, Keywords.String, sep, "Label"), text);
        Assert.Contains(Join(Keywords.Public, Keywords.Int, sep, Keywords.IndexerThis, SyntaxTokens.BracketOpen, Keywords.Int, sep, "index", SyntaxTokens.BracketClose), text);
        Assert.Contains(Join(Keywords.Public, Keywords.Event, "EventHandler", sep, "Changed"), text);
        Assert.Contains(Join(Keywords.Public, Keywords.Void, sep, "Reset", open, Keywords.Int, SyntaxTokens.BracketOpen, SyntaxTokens.BracketClose, sep, "values", close), text);
        Assert.Contains(Join(Keywords.Public, Keywords.Static, Keywords.Int, sep, "Clamp", open, Keywords.Int, sep, "value", comma, Keywords.Int, sep, "limit", close), text);
        Assert.Contains(Join(Keywords.Public, Keywords.Class, "Part"), text);
    }

    [Fact]
    public void ReferenceAssemblyIsShownWithShortNames()
    {
        App.Start();
        DisplayOptions.FullNames(false);
        // A reference assembly: its metadata reads as any other, but the runtime refuses to load it
        // for running.
        string folder = Path.Combine(Path.GetTempPath(), "Refs" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        AssemblyName name = new AssemblyName("Refs" + Guid.NewGuid().ToString("N"));
        AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, folder);
        assembly.SetCustomAttribute(new CustomAttributeBuilder(typeof(System.Runtime.CompilerServices.ReferenceAssemblyAttribute).GetConstructor(Type.EmptyTypes), new object[0]));
        TypeBuilder type = assembly.DefineDynamicModule(name.Name, name.Name + ".dll").DefineType("Refs.Shape", TypeAttributes.Public);
        ILGenerator il = type.DefineMethod("Copy", MethodAttributes.Public, type, Type.EmptyTypes).GetILGenerator();
        il.Emit(OpCodes.Ldnull);
        il.Emit(OpCodes.Throw);
        type.CreateType();
        assembly.Save(name.Name + ".dll");
        string path = Path.Combine(folder, name.Name + ".dll");

        // Read once directly, so that a load failure fails the test instead of waiting on the
        // loader's message box.
        Assert.NotNull(ProjectModule.Open(path));
        Assert.False(DisplayOptions.FullNames());
        Assert.True(TreeLoader.Open(path));
        ProjectModule module = (ProjectModule)AppGlobals.SelectedItem;
        string text = RunView(4, 0, Child(Child(module, "Refs"), "Shape"), "Shape");
        Assert.Contains(Join(Keywords.Public, "Shape", KnownNames.NoneValue, "Copy"), text);
        ModuleTree.treeView.Nodes.Remove(module.GuiNode);
        CommandHub.Remove(module);
    }

    [Fact]
    public void IlViewListsTheInstructionsOfEachMethod()
    {
        TreeItem widget = LoadWidget();
        string[] block = Block(RunView(4, 3, widget, "ClassViewWidget"), Join("Clamp", SyntaxTokens.ParenOpen));

        // Every instruction of the IL in its order, by mnemonic; plain jumps to the next
        // instruction may be left out, so no jump is compared.
        Hashtable mnemonics = new Hashtable();
        for (int owner = 2; owner < 215; owner++)
            mnemonics[BranchBase.FormatLabel((Owner)owner).ToString()] = owner;
        ArrayList listed = new ArrayList();
        foreach (string line in block)
        {
            string first = line.Trim().Split(' ')[0];
            if (mnemonics.ContainsKey(first) && !Jumps.ContainsKey(first))
                listed.Add(first);
        }
        Assert.Equal(Instructions(typeof(ClassViewInput.ClassViewWidget).GetMethod("Clamp")), listed);
        Assert.Contains(Join("Math", SyntaxTokens.SyntaxToken13, "Min", SyntaxTokens.ParenOpen), string.Join("\n", block));
    }

    [Fact]
    public void OutlineLeavesOutBodiesAndRawViewKeepsThem()
    {
        TreeItem widget = LoadWidget();
        string[] outline = Block(RunView(4, 2, widget, "ClassViewWidget"), Join("Clamp", SyntaxTokens.ParenOpen));
        Assert.Equal(3, outline.Length);
        Assert.False(DisplayOptions.SkipMethodBodies);
        string[] raw = Block(RunView(4, 1, widget, "ClassViewWidget"), Join("Clamp", SyntaxTokens.ParenOpen));
        Assert.True(raw.Length > 3);
        Assert.Equal(0, NodeFactory.ClassViewMode);
    }

    [Fact]
    public void MethodViewsOpenATabWithTheMethod()
    {
        TreeItem widget = LoadWidget();
        TreeItem clamp = Child(widget, "Clamp");
        string header = Join(Keywords.Int, KnownNames.NoneValue, "Clamp", SyntaxTokens.ParenOpen);
        string[][] bodies = new string[3][];
        for (int entry = 0; entry < 3; entry++)
        {
            string text = RunView(5, entry, clamp, "Clamp");
            Assert.Contains(header, text);
            bodies[entry] = Body(Block(text, header));
            Assert.True(bodies[entry].Length > 1);
        }
        Assert.Equal(0, NodeFactory.Mode);

        // Alt+F6 lists the method's IL, as the class's Alt+F5 view does; Ctrl+F6 shows raw statements.
        string[] listing = Body(Block(RunView(4, 3, widget, "ClassViewWidget"), Join("Clamp", SyntaxTokens.ParenOpen)));
        Assert.Equal(listing, bodies[2]);
        Assert.NotEqual(bodies[1], bodies[2]);
    }

    /// <summary>
    /// The lines between a block's opening and closing tokens, without their indentation.
    /// </summary>
    static string[] Body(string[] block)
    {
        int open = Array.FindIndex(block, l => l.Trim() == SyntaxTokens.BlockOpen.ToString());
        return Array.ConvertAll(block, l => l.Trim()).Skip(open + 1).Take(block.Length - open - 2).ToArray();
    }

    [Fact]
    public void DecompileAllGoesThroughEveryMethod()
    {
        LoadWidget();
        CommandBase.DecompileAll.Invoke();
        foreach (object row in ResourceTable.MethodDefsTable.entries)
        {
            EntryTable.EntryRecord entry = row as EntryTable.EntryRecord;
            if (entry != null && entry.Payload != null && !entry.IsDeferred())
                Assert.True(entry.Tail != null || entry.HasLoadFailure());
        }
        Assert.True(DecompileQueue.IsIdle);
    }

    [Fact]
    public void DecompileAllStopsWhenItsProgressWindowIsCancelled()
    {
        App.Start();
        // A big assembly, so that the run lasts long enough for its progress window to show.
        string path = typeof(Uri).Assembly.Location;
        // Read once directly, so that a load failure fails the test instead of waiting on the
        // loader's message box.
        Assert.NotNull(ProjectModule.Open(path));
        Assert.True(TreeLoader.Open(path));
        DisSharp.ProgressForm shown = null;
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
                if (shown == null && form is DisSharp.ProgressForm && form.Visible)
                {
                    shown = (DisSharp.ProgressForm)form;
                    ((Button)form.CancelButton).PerformClick();
                }
        };
        timer.Start();
        CommandBase.DecompileAll.Invoke();
        timer.Stop();
        Assert.NotNull(shown);
        Assert.False(shown.Visible);
        // The methods after the point where the user cancelled are left as they were.
        int left = 0;
        foreach (object row in ResourceTable.MethodDefsTable.entries)
        {
            EntryTable.EntryRecord entry = row as EntryTable.EntryRecord;
            if (entry != null && entry.Payload != null && entry.Tail == null && !entry.HasLoadFailure())
                left++;
        }
        Assert.True(left > 0);
    }

    static Hashtable jumps;

    /// <summary>
    /// The mnemonics of the plain jumps (br, leave), which the listing leaves out when they go to
    /// the next instruction.
    /// </summary>
    static Hashtable Jumps
    {
        get
        {
            if (jumps == null)
            {
                jumps = new Hashtable();
                foreach (OpCode op in new OpCode[] { OpCodes.Br, OpCodes.Br_S, OpCodes.Leave, OpCodes.Leave_S })
                    jumps[BranchBase.FormatLabel(OpcodeTable.ToLegacyOpcode((byte)op.Value)).ToString()] = op;
            }
            return jumps;
        }
    }

    /// <summary>
    /// The mnemonics of a method's instructions in IL order, read with the runtime's own opcode
    /// list, without the plain jumps.
    /// </summary>
    static ArrayList Instructions(MethodInfo method)
    {
        Hashtable ops = new Hashtable();
        foreach (FieldInfo field in typeof(OpCodes).GetFields())
        {
            OpCode op = (OpCode)field.GetValue(null);
            ops[op.Value] = op;
        }
        byte[] il = method.GetMethodBody().GetILAsByteArray();
        ArrayList names = new ArrayList();
        int position = 0;
        while (position < il.Length)
        {
            bool wide = il[position] == 0xFE;
            OpCode op = (OpCode)ops[wide ? unchecked((short)(0xFE00 | il[position + 1])) : (short)il[position]];
            Owner owner = wide ? OpcodeTable.ToExtendedOpcode(il[position + 1]) : OpcodeTable.ToLegacyOpcode(il[position]);
            position += op.Size;
            switch (op.OperandType)
            {
                case OperandType.InlineNone: break;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar: position += 1; break;
                case OperandType.InlineVar: position += 2; break;
                case OperandType.InlineI8:
                case OperandType.InlineR: position += 8; break;
                case OperandType.InlineSwitch: position += 4 + 4 * BitConverter.ToInt32(il, position); break;
                default: position += 4; break;
            }
            if (op.FlowControl != FlowControl.Branch)
                names.Add(BranchBase.FormatLabel(owner).ToString());
        }
        return names;
    }
}

