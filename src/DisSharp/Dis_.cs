/// <summary>
/// Reads rows of several metadata tables (assembly, manifest resource, method definition) and the
/// PE optional header's standard fields from a ByteReader, and computes each table's row size from
/// its index widths. Expression and statement nodes write themselves as source text, serialize to a
/// binary form and read themselves back, and simplify themselves through Normalize. TreeInitializer
/// turns a FlowGraphBuilder's layout groups into a tree of Config scopes over the pending
/// statements. ScopeRangeAssigner then fills in statement ranges for scopes that were built without
/// one. The remaining types cover the failed-method listing, the cached local and label names, a
/// command that compiles the selected tree item, the main window layout and a menu designer.
/// </summary>
internal class RowTable : RecordBase {
    // Methods
    internal RowTable(ModuleContext context) :
        base(context) {
    }

    // Properties
    internal override BlockKind RecordType {
        get {
            return BlockKind.Assembly;
        }
    }

    // Methods
    internal override void ReadEntries(ByteReader reader) {
        // PublicKey is a blob index; Name and Culture are string indexes and share the other width.
        bool wideIndex = Options.HeaderInfo.SmallStringIndexes();
        bool wideNameIndex = Options.HeaderInfo.SmallBlobIndexes();
        // Each row becomes one RowRecord appended to Entries in stored order, and its fields are
        // read in row layout order, so the reader must already be at the first row.
        for (int i = 0; i < Count; i++) {
            RowTable.RowRecord record = new RowTable.RowRecord();
            record.HashAlgId = reader.ReadInt32();
            record.MajorVersion = reader.ReadUInt16();
            record.MinorVersion = reader.ReadUInt16();
            record.BuildNumber = reader.ReadUInt16();
            record.RevisionNumber = reader.ReadUInt16();
            record.Flags = reader.ReadUInt32();
            record.PublicKey = reader.ReadCount(wideNameIndex);
            record.Name = reader.ReadCount(wideIndex);
            record.Culture = reader.ReadCount(wideIndex);
            Entries.Add(record);
        }
    }
    internal override void ComputeSize() {
        // 16 covers the fixed fields: 4 for HashAlgId, 4 × 2 for the four ushorts and 4 for Flags.
        // Three variable-width indexes follow.
        ComputedSize = 16 + this.GetIndexSize(UseLongSize) + this.GetIndexSize(UseLongOffset) * 2;
    }

    // Nested Types
    internal class RowRecord {
        // Fields
        internal int HashAlgId;
        internal ushort MajorVersion;
        internal ushort MinorVersion;
        internal ushort BuildNumber;
        internal ushort RevisionNumber;
        internal uint Flags;
        internal int PublicKey;
        internal int Name;
        internal int Culture;

        // Methods
        public RowRecord() { }
    }
}
internal partial class ListingWriter {
    // Methods
    internal static void SaveToFile(string path) {
        // FileMode.Create replaces any existing file, and FileShare.None keeps other openers out
        // until the file is closed.
        using (FileBuffer file = new FileBuffer(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None)) {
            // Encoding.Unicode writes UTF-16 little-endian text, starting with its byte order
            // mark.
            using (System.IO.StreamWriter stream = new System.IO.StreamWriter(file, System.Text.Encoding.Unicode)) {
                CodeWriter writer = new CodeWriter();
                ListingWriter.WriteFailedMethods(writer);
                // The inner using disposes the StreamWriter first, so its buffered text is flushed
                // before the outer using closes the file.
                writer.SaveTo(stream);
            }
        }
    }

    /// <summary>
    /// Lists the methods whose body could not be read or decompiled, one a line: the method's name,
    /// then the reason kept in its record (listing texts 1 to 4 for LoadStatus 1 to 4).
    /// </summary>
    internal static void WriteFailedMethods(CodeWriter writer) {
        System.Collections.ArrayList records = ResourceTable.MethodDefsTable.entries;
        // The loop starts at 1, so the element at index 0 of the method list is never examined.
        for (int i = 1; i < records.Count; i++) {
            EntryTable.EntryRecord record = records[i] as EntryTable.EntryRecord;
            if (!record.HasLoadFailure()) {
                continue;
            }
            writer.NewLine();
            // Each failed method produces one line: the formatted name, SyntaxToken18, then the
            // reason text.
            writer.Write(new ResourceName(NameBuilder.FormatParamName(record)));
            writer.Write(SyntaxTokens.SyntaxToken18);
            writer.Write(new ResourceName(ListingWriter.GetReason(record.FailureStatus)));
        }
    }

    /// <summary>
    /// Status 1, 2 and 3 each have their own text, and any other value, including 0, falls to the
    /// fourth text.
    /// </summary>
    private static string GetReason(byte status) {
        switch (status) {
            case 1: return listingText1;
            case 2: return listingText2;
            case 3: return listingText3;
            default: return listingText4;
        }
    }

    // Fields
    private static string listingText1 = Strings._229();
    private static string listingText2 = Strings._102();
    private static string listingText3 = Strings._711();
    private static string listingText4 = Strings._826();
}
/// <summary>
/// A branch-position node whose emitted text is a float constant rather than a jump target.
/// </summary>
internal class FloatOperandNode : BranchBase {
    // Methods
    internal FloatOperandNode(int position, Owner owner, float value) {
        offset = position;
        this.owner = owner;
        this.Value = value;
    }
    internal override void EmitJump(CodeWriter writer) {
        // The float is formatted by NumberFormatter and wrapped in a ResourceName before it is
        // added to the output.
        writer.Add(new ResourceName(NumberFormatter.FormatFloat(this.Value)));
    }

    // Fields
    internal float Value;
}
internal class SessionSaver : LoadedStateGuard {
    // Methods
    public SessionSaver() { }

    internal override void Execute(object parameter) {
        // With nothing in CommandHub the command does nothing, so AppGlobals.SelectedItem is not
        // read.
        if (CommandHub.IsEmpty()) {
            return;
        }
        TreeItem view = AppGlobals.SelectedItem;
        // Only a persistent selected item is compiled. For any other item the command has no
        // effect.
        if (view.IsPersistent) {
            // ClassViewMode is 1 only while the item is compiled and added, and it is set back to
            // 0 afterward, so later code sees mode 0 again.
            NodeFactory.ClassViewMode = 1;
            CodeWriter writer = MethodCompiler.Compile(view, false);
            // The node is keyed with the name of the root that MethodCompiler.Compile leaves in
            // MethodCompiler.root.
            CommandHub.AddNode(writer, view, MethodCompiler.root.Name, Options.Listing);
            NodeFactory.ClassViewMode = 0;
        }
    }
}
internal class PairListNode : CodeNode {
    // Methods
    internal PairListNode() { }
    /// <summary>
    /// Left and right arrays are paired by position. EmitBody, SerializeBody and Normalize index
    /// RightNodes over LeftNodes.Length, so both arrays must be the same length.
    /// </summary>
    internal PairListNode(DataType[] left, DataType[] right) {
        this.LeftNodes = left;
        this.RightNodes = right;
    }

    // Properties
    internal override ElementKind Type {
        get {
            return ElementKind.PairList;
        }
    }
    internal override bool IsBranch {
        get {
            return true;
        }
    }
    internal override System.Collections.ArrayList ChildNodes {
        get {
            return children;
        }
    }

    // Methods
    internal override void AddSubNode(CodeNode node) {
        // The child list is created on first use, so a node with no statements keeps children as
        // null, and SerializeBody records that as a 0 flag.
        if (children == null) {
            children = new System.Collections.ArrayList();
        }
        children.Add(node);
    }
    /// <summary>
    /// Each pair is written on its own line as Keywords._135, then "(", the declared type, the left
    /// node, the padded assignment operator, the right node and ")". A block holding the children
    /// follows.
    /// </summary>
    internal override void EmitBody(CodeWriter writer) {
        for (int i = 0; i < this.LeftNodes.Length; i++) {
            IndexNode index = this.LeftNodes[i] as IndexNode;
            // Each left node must be an IndexNode. Its value is offset by CurrentMethod.Extent to find
            // the attribute entry used for that pair.
            AttributeTable.AttributeEntry entry = ResourceTable.AttributesTable.entries[AppGlobals.CurrentMethod.Extent + index.Value] as AttributeTable.AttributeEntry;
            writer.BeginLine(Keywords._135);
            writer.Add(SyntaxTokens.ParenOpen);
            IlWriter.WriteDeclarationType(writer, entry.Kind, entry.TypeRow, entry.Modifiers);
            // The declared type is written just before the left node, so the pair reads as a
            // declaration with an initializer.
            this.LeftNodes[i].Emit(writer);
            writer.Add(SyntaxTokens.AssignOperatorPadded);
            this.RightNodes[i].Emit(writer);
            writer.Add(SyntaxTokens.ParenClose);
        }
        // The braces are written even when there are no children, which gives an empty block.
        writer.BeginLine(SyntaxTokens.BlockOpen);
        if (children != null) {
            writer.IndentLevel++;
            for (int j = 0; j < children.Count; j++) {
                CodeNode child = children[j] as CodeNode;
                child.Emit(writer);
            }
            writer.IndentLevel--;
        }
        writer.BeginLine(SyntaxTokens.BlockClose);
    }
    internal override void SerializeBody(Writer writer) {
        // Counts are cast to ushort. Past 65535 pairs or children they would wrap, and
        // DeserializeBody would read back a different shape.
        writer.Write((ushort)this.LeftNodes.Length);
        for (int i = 0; i < this.LeftNodes.Length; i++) {
            this.LeftNodes[i].Serialize(writer);
            this.RightNodes[i].Serialize(writer);
        }
        // Layout: pair count, then each left and right node interleaved, then a flag byte (1 when
        // a child list exists, followed by its ushort count and statements, otherwise 0).
        if (children != null) {
            writer.Write((byte)1);
            writer.Write((ushort)children.Count);
            for (int j = 0; j < children.Count; j++) {
                CodeNode child = children[j] as CodeNode;
                child.Serialize(writer);
            }
            return;
        }
        writer.Write((byte)0);
    }
    internal override void DeserializeBody(ByteReader reader) {
        // Mirrors SerializeBody. Both arrays are rebuilt at the stored count, and left and right
        // nodes are read alternately.
        int pairCount = reader.ReadUInt16();
        this.LeftNodes = new DataType[pairCount];
        this.RightNodes = new DataType[pairCount];
        for (int i = 0; i < pairCount; i++) {
            this.LeftNodes[i] = NodeFactory.ReadExpressionNode(reader);
            this.RightNodes[i] = NodeFactory.ReadExpressionNode(reader);
        }
        // Any flag other than 1 leaves children null, so the node has no statements.
        byte hasChildren = reader.ReadByte();
        if (hasChildren == 1) {
            children = new System.Collections.ArrayList();
            int childCount = reader.ReadUInt16();
            for (int j = 0; j < childCount; j++) {
                children.Add(NodeFactory.ReadStatement(reader));
            }
        }
    }
    /// <summary>
    /// Only the pair expressions are replaced by their NormalizeFinal results. The child statements
    /// are left as they are, and the same node is returned.
    /// </summary>
    internal override CodeNode Normalize() {
        for (int i = 0; i < this.LeftNodes.Length; i++) {
            this.LeftNodes[i] = this.LeftNodes[i].NormalizeFinal();
            this.RightNodes[i] = this.RightNodes[i].NormalizeFinal();
        }
        return this;
    }

    // Fields
    internal DataType[] LeftNodes;
    internal DataType[] RightNodes;
    private System.Collections.ArrayList children;
}
internal class EmptyHandler : ConfigurableCommand {
    // Methods
    public EmptyHandler() { }

    internal override void Execute(object parameter) {
    }
}
internal partial class TreeInitializer {
    // Methods
    internal static void Initialize(FlowGraphBuilder builder) {
        // Without a layout root the whole method becomes one scope spanning statements 0 to
        // Pending.Count - 1. With no pending statements that range is 0 to -1.
        if (builder.RootGroup == null) {
            CacheRegistry.Current = new Config(0, 0, CacheRegistry.Pending.Count - 1);
            return;
        }
        // The root scope gets only a kind and no range, and ScopeRangeAssigner later derives its
        // range from its children.
        CacheRegistry.Current = new Config(0);
        // The node list is kept in a static field because MapStatements, which runs inside
        // AddSubScopes, reads it from there.
        TreeInitializer.nodes = builder.Nodes;
        TreeInitializer.AddSubScopes(CacheRegistry.Current, builder.RootGroup);
    }

    /// <summary>
    /// Gives the scope one sub-scope per child of the layout group: a group without children
    /// becomes a leaf over the statements that begin inside its instruction range, a group with
    /// children gets its range later from its sub-scopes (ScopeRangeAssigner). A leaf without any
    /// statement is marked IsEmpty so that it is left out.
    /// </summary>
    private static void AddSubScopes(Config config, LayoutGroup group) {
        // A group with no segments gets no SubScopes list. At the root this also returns before
        // MapStatements has run.
        if (group.Segments == null) {
            return;
        }
        // Statement positions are mapped only once, on the call for the root scope. Nested calls
        // reuse the same starts array.
        if (config == CacheRegistry.Current) {
            TreeInitializer.MapStatements();
        }
        config.SubScopes = new System.Collections.ArrayList();
        for (int i = 0; i < group.Segments.Count; i++) {
            LayoutGroup segment = group.Segments[i] as LayoutGroup;
            Config child;
            if (segment.Segments == null) {
                // Example: with starts = [0, 0, 3, 5, 9] and a segment covering instructions 3 to
                // 8, first = 2 and last = FirstStatement(9) - 1 = 3, so statements 2 and 3 belong
                // to the segment.
                int first = TreeInitializer.FirstStatement(segment.Start);
                int last = TreeInitializer.FirstStatement(segment.End + 1) - 1;
                // Example: a segment covering instructions 6 to 8 with the same starts gives first
                // = 4 and last = 3, so it has no statements and is marked empty.
                if (first > last) {
                    child = new Config((int)segment.OwnerKind);
                    child.IsEmpty = true;
                } else {
                    child = new Config((int)segment.OwnerKind, first, last);
                }
            } else {
                // A scope built without a range is one that ScopeRangeAssigner treats as having
                // First -1, so it derives the range from this scope's children.
                child = new Config((int)segment.OwnerKind);
                TreeInitializer.AddSubScopes(child, segment);
            }
            // Each child Config keeps its layout group.
            child.Group = segment;
            config.SubScopes.Add(child);
        }
    }

    /// <summary>
    /// Records, for each pending statement in order, the index of the instruction it begins at
    /// (its anchor in CacheRegistry.Defined).
    /// </summary>
    private static void MapStatements() {
        // Maps each instruction node to its position in the list. If a node appears twice, the
        // later position wins.
        System.Collections.Hashtable indexes = new System.Collections.Hashtable();
        for (int i = 0; i < TreeInitializer.nodes.Count; i++) {
            indexes[TreeInitializer.nodes[i]] = i;
        }
        System.Collections.ArrayList pending = CacheRegistry.Pending;
        // starts has one entry per pending statement, in the same order as CacheRegistry.Pending.
        TreeInitializer.starts = new int[pending.Count];
        int previous = 0;
        for (int i = 0; i < pending.Count; i++) {
            // Statements before the first one with a known anchor get instruction index 0.
            object anchor = CacheRegistry.Defined[pending[i]];
            // A statement without an anchor keeps the place of the one before it.
            if (anchor != null && indexes.ContainsKey(anchor)) {
                previous = (int)indexes[anchor];
            }
            TreeInitializer.starts[i] = previous;
        }
    }

    /// <summary>
    /// The first statement that begins at or after the instruction index.
    /// </summary>
    private static int FirstStatement(int index) {
        int i = 0;
        // The linear scan stops at the first start at or past index, so it relies on starts not
        // decreasing. If no start reaches index, it returns starts.Length.
        while (i < TreeInitializer.starts.Length && TreeInitializer.starts[i] < index) {
            i++;
        }
        return i;
    }

    // Fields
    private static System.Collections.ArrayList nodes;
    private static int[] starts;
}
internal partial class ManifestResourceTable : RecordBase {
    // Methods
    internal ManifestResourceTable(ModuleContext context) :
        base(context) {
    }

    // Properties
    internal override BlockKind RecordType {
        get {
            return BlockKind.ManifestResource;
        }
    }

    // Methods
    internal override void ReadEntries(ByteReader reader) {
        bool wideIndex = Options.HeaderInfo.SmallStringIndexes();
        // The implementation index width depends on the File and AssemblyRef readers both
        // reporting FitsIn14Bits.
        bool wideImplementation = Options.FileReader.FitsIn14Bits() && Options.AssemblyRefReader.FitsIn14Bits();
        Options.ExportedTypeReader.FitsIn14Bits();
        for (int i = 0; i < Count; i++) {
            ManifestResourceTable.ResourceRecord record = new ManifestResourceTable.ResourceRecord();
            record.Offset = reader.ReadInt32();
            record.Flags = reader.ReadUInt32();
            record.Name = reader.ReadCount(wideIndex);
            // The implementation value is a coded index: the low 2 bits pick the table and the
            // rest is the row.
            int implementation = reader.ReadCount(wideImplementation);
            // Example: a value of 9 has tag 1, which is AssemblyRef, and row 9 >> 2 = 2.
            int tag = implementation & 3;
            switch (tag) {
                case 0:
                    record.ImplementationTable = ImplementationKind.File;
                    break;
                case 1:
                    record.ImplementationTable = ImplementationKind.AssemblyRef;
                    break;
                case 2:
                    record.ImplementationTable = ImplementationKind.ExportedType;
                    break;
                // Tag 3 names no table and is recorded as ImplementationKind.None.
                default:
                    record.ImplementationTable = ImplementationKind.None;
                    break;
            }
            // The value is shifted as uint, so a set high bit cannot bring sign bits into the row
            // number.
            record.ImplementationRow = ((int)((uint)implementation >> 2));
            Entries.Add(record);
        }
    }
    internal override void ComputeSize() {
        // The width chosen here is kept in a field so that the size matches the width ReadEntries
        // uses.
        this.useWideImplementation = Options.FileReader.FitsIn14Bits() && Options.AssemblyRefReader.FitsIn14Bits();
        Options.ExportedTypeReader.FitsIn14Bits();
        // 8 covers the two fixed 4-byte fields, Offset and Flags.
        ComputedSize = 8 + this.GetIndexSize(UseLongOffset) + this.GetIndexSize(this.useWideImplementation);
    }

    // Nested Types
    internal partial class ResourceRecord {
        // Fields
        internal ImplementationKind ImplementationTable;
        internal int Offset;
        internal uint Flags;
        internal int Name;
        internal int ImplementationRow;

        // Methods
        public ResourceRecord() { }
    }

    // Fields
    private bool useWideImplementation;
}
internal class ShortOperandNode : BranchBase {
    // Methods
    internal ShortOperandNode(int position, Owner owner, ushort value) {
        offset = position;
        this.owner = owner;
        this.Value = value;
    }
    /// <summary>
    /// The ushort is emitted as a local variable name, for example 3 as "V_3", which comes from the
    /// shared name cache.
    /// </summary>
    internal override void EmitJump(CodeWriter writer) {
        writer.Add(LabelInstruction.GetVariableName(this.Value));
    }

    // Fields
    internal ushort Value;
}
namespace DisSharp {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// The main window: a toolbar panel docked at the top, a hidden bottom panel with its splitter,
    /// a left panel with a splitter, a right panel that fills the rest, and a status bar.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form {
        // Methods
        internal MainForm() {
            // InitializeComponent builds and docks every control. The public fields are null until
            // it returns.
            this.InitializeComponent();
        }
        /// <summary>
        /// The components container owns the ImageList, so disposing it frees the image resources
        /// along with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Controls are added in reverse docking order. WinForms docks the last-added control
        /// first, so TopPanel takes the top edge and RightPanel, added first, fills what remains.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            this.TopPanel = new System.Windows.Forms.Panel();
            this.ToolBar = new System.Windows.Forms.ToolBar();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.StatusBar = new System.Windows.Forms.StatusBar();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.BottomSplitter = new System.Windows.Forms.Splitter();
            this.LeftPanel = new System.Windows.Forms.Panel();
            this.LeftSplitter = new System.Windows.Forms.Splitter();
            this.RightPanel = new System.Windows.Forms.Panel();
            this.TopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.TopPanel.Controls.Add(this.ToolBar);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "panelTop";
            this.TopPanel.Size = new System.Drawing.Size(680, 32);
            this.TopPanel.TabIndex = 0;
            // 
            // toolBar
            // 
            this.ToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ToolBar.DropDownArrows = true;
            this.ToolBar.ImageList = this.ImageList;
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "toolBar";
            this.ToolBar.ShowToolTips = true;
            this.ToolBar.Size = new System.Drawing.Size(680, 42);
            this.ToolBar.TabIndex = 0;
            // 
            // imageList
            // 
            this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageList.TransparentColor = System.Drawing.Color.White;
            // 
            // statusBar
            // 
            this.StatusBar.Location = new System.Drawing.Point(0, 384);
            this.StatusBar.Name = "statusBar";
            this.StatusBar.Size = new System.Drawing.Size(680, 22);
            this.StatusBar.TabIndex = 1;
            // 
            // panelBottom
            // 
            this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomPanel.Location = new System.Drawing.Point(0, 352);
            this.BottomPanel.Name = "panelBottom";
            this.BottomPanel.Size = new System.Drawing.Size(680, 32);
            this.BottomPanel.TabIndex = 2;
            this.BottomPanel.Visible = false;
            // 
            // splitterBottom
            // 
            this.BottomSplitter.BackColor = System.Drawing.SystemColors.Control;
            this.BottomSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomSplitter.Location = new System.Drawing.Point(0, 349);
            this.BottomSplitter.Name = "splitterBottom";
            this.BottomSplitter.Size = new System.Drawing.Size(680, 3);
            this.BottomSplitter.TabIndex = 3;
            this.BottomSplitter.TabStop = false;
            this.BottomSplitter.Visible = false;
            // 
            // panelLeft
            // 
            this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftPanel.Location = new System.Drawing.Point(0, 32);
            this.LeftPanel.Name = "panelLeft";
            this.LeftPanel.Size = new System.Drawing.Size(272, 317);
            this.LeftPanel.TabIndex = 4;
            // 
            // splitter
            // 
            this.LeftSplitter.BackColor = System.Drawing.SystemColors.Control;
            this.LeftSplitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LeftSplitter.Location = new System.Drawing.Point(272, 32);
            this.LeftSplitter.Name = "splitter";
            this.LeftSplitter.Size = new System.Drawing.Size(3, 317);
            this.LeftSplitter.TabIndex = 5;
            this.LeftSplitter.TabStop = false;
            // 
            // panelRight
            // 
            this.RightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RightPanel.Location = new System.Drawing.Point(275, 32);
            this.RightPanel.Name = "panelRight";
            this.RightPanel.Size = new System.Drawing.Size(405, 317);
            this.RightPanel.TabIndex = 6;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(680, 406);
            this.Controls.Add(this.RightPanel);
            this.Controls.Add(this.LeftSplitter);
            this.Controls.Add(this.LeftPanel);
            this.Controls.Add(this.BottomSplitter);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.TopPanel);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dis#";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.TopPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        // Fields
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Panel TopPanel;
        internal System.Windows.Forms.StatusBar StatusBar;
        internal System.Windows.Forms.Panel BottomPanel;
        internal System.Windows.Forms.Splitter BottomSplitter;
        internal System.Windows.Forms.Panel LeftPanel;
        internal System.Windows.Forms.Splitter LeftSplitter;
        internal System.Windows.Forms.ImageList ImageList;
        internal System.Windows.Forms.Panel RightPanel;
        internal System.Windows.Forms.ToolBar ToolBar;
    }
}
internal partial class CoercionNode : DataType {
    // Methods
    internal CoercionNode() { }
    /// <summary>
    /// Wraps an operand in a conversion to a primitive type. It is written as a parenthesized type
    /// name followed by the operand.
    /// </summary>
    internal CoercionNode(DataType operand, PrimitiveType kind) {
        this.Operand = operand;
        this.TargetType = kind;
    }

    // Properties
    internal override NodeKind Type {
        get {
            return NodeKind.Coercion;
        }
    }
    internal override bool IsReference {
        get {
            return true;
        }
    }

    // Methods
    internal override void Emit(CodeWriter writer) {
        writer.Add(SyntaxTokens.ParenOpen);
        CoercionNode.WriteTypeName(writer, this.TargetType);
        writer.Add(SyntaxTokens.ParenClose);
        this.Operand.Emit(writer);
    }
    internal override void SerializeBody(Writer writer) {
        // The kind is stored as one byte, so PrimitiveType values must fit in 0 to 255 to round-trip.
        writer.Write((byte)this.TargetType);
        this.Operand.Serialize(writer);
    }
    internal override void DeserializeBody(ByteReader reader) {
        // Reads the kind byte and then the operand, the same order SerializeBody writes them.
        this.TargetType = (PrimitiveType)reader.ReadByte();
        this.Operand = NodeFactory.ReadExpressionNode(reader);
    }
    /// <summary>
    /// The operand is simplified and normalized before the check, so the cast can drop out only
    /// after the operand has been reduced.
    /// </summary>
    internal override DataType Normalize() {
        this.Operand = DecodeState.Simplify(this.Operand);
        this.Operand = this.Operand.Normalize();
        Token token = DecodeState.GetToken(this.Operand);
        // When the operand's token already matches the target type, the cast adds nothing, and the
        // bare operand replaces this node.
        if (this.MatchesTargetType(token)) {
            return this.Operand;
        }
        return this;
    }

    // Fields
    internal DataType Operand;
}
/// <summary>
/// Builds the names used for locals and labels and caches each by index, so repeated requests
/// return the same ResourceName instance.
/// </summary>
internal class LabelInstruction {
    // Methods
    internal static ResourceName GetVariableName(int index) {
        // The index is boxed as a Hashtable key. Boxed ints compare by value, so equal indexes
        // find the same entry.
        object key = index;
        if (LabelInstruction.variableNames.ContainsKey(key)) {
            return (ResourceName)LabelInstruction.variableNames[key];
        }
        // The single shared StringBuilder is cleared before each use, so no text from an earlier
        // name is left in it.
        LabelInstruction.builder.Length = 0;
        LabelInstruction.builder.Append("V_");
        LabelInstruction.builder.Append(index);
        ResourceName name = new ResourceName(LabelInstruction.builder.ToString());
        LabelInstruction.variableNames.Add(key, name);
        return name;
    }
    /// <summary>
    /// Label names are the prefix, the index and the suffix, and the suffix ends with a space. They
    /// are cached separately from variable names, so the same index can have both.
    /// </summary>
    internal static ResourceName GetLabelName(int index) {
        object key = index;
        if (LabelInstruction.labelNames.ContainsKey(key)) {
            return (ResourceName)LabelInstruction.labelNames[key];
        }
        LabelInstruction.builder.Length = 0;
        LabelInstruction.builder.Append(LabelInstruction.labelPrefix);
        LabelInstruction.builder.Append(index);
        LabelInstruction.builder.Append(LabelInstruction.labelSuffix);
        ResourceName name = new ResourceName(LabelInstruction.builder.ToString());
        LabelInstruction.labelNames.Add(key, name);
        return name;
    }

    // Fields
    private static System.Text.StringBuilder builder = new System.Text.StringBuilder(20);
    private static string labelPrefix = Strings._216();
    private static string labelSuffix = (Strings._302() + " ");
    private static System.Collections.Hashtable variableNames = new System.Collections.Hashtable();
    private static System.Collections.Hashtable labelNames = new System.Collections.Hashtable();
}

namespace Crownwood.Magic.Menus {
    using Crownwood.Magic.Common;
    using Crownwood.Magic.Docking;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Designer support for MenuControl in the forms designer.
    /// </summary>
    public class MenuControlDesigner : System.Windows.Forms.Design.ParentControlDesigner {
        // Properties
        public override System.Collections.ICollection AssociatedComponents {
            get {
                // For a MenuControl the menu commands are reported as associated components, so
                // the designer handles them together with the control. Any other control keeps the
                // base behavior.
                if (base.Control is Crownwood.Magic.Menus.MenuControl) {
                    return ((Crownwood.Magic.Menus.MenuControl)base.Control).MenuCommands;
                }
                return base.AssociatedComponents;
            }
        }
        /// <summary>
        /// No design-time grid is drawn over the control.
        /// </summary>
        protected override bool DrawGrid {
            get {
                return false;
            }
        }
    }
}
/// <summary>
/// The standard fields at the start of the PE optional header, read from a file offset given at
/// construction.
/// </summary>
internal class RecordHeader {
    // Fields
    internal short Magic;
    internal byte MajorLinkerVersion;
    internal byte MinorLinkerVersion;
    internal int SizeOfCode;
    internal int SizeOfInitializedData;
    internal int SizeOfUninitializedData;
    internal int AddressOfEntryPoint;
    internal int BaseOfCode;
    internal int BaseOfData;
    internal int Offset;

    // Methods
    internal RecordHeader(int offset) {
        this.Offset = offset;
    }
    internal void Read(ByteReader reader) {
        // Reading starts by seeking to the stored offset, so Read can be called whatever the
        // reader's current position is.
        reader.SetPosition(this.Offset);
        this.Magic = reader.ReadInt16();
        this.MajorLinkerVersion = reader.ReadByte();
        this.MinorLinkerVersion = reader.ReadByte();
        this.SizeOfCode = reader.ReadInt32();
        this.SizeOfInitializedData = reader.ReadInt32();
        this.SizeOfUninitializedData = reader.ReadInt32();
        this.AddressOfEntryPoint = reader.ReadInt32();
        this.BaseOfCode = reader.ReadInt32();
        this.BaseOfData = reader.ReadInt32();
    }
    internal bool IsPe32() {
        // 267 is 0x10B, the PE32 magic, and 523 is 0x20B, the PE32+ magic. Any other value makes
        // both checks false.
        return this.Magic == 267;
    }
    internal bool IsPe32Plus() {
        return this.Magic == 523;
    }
}
internal class ScopeRangeAssigner {
    // Methods
    internal static void AssignAllIndices() {
        // Only the root's sub-scopes are walked. The root's own First and Last are not touched
        // here.
        System.Collections.ArrayList groups = CacheRegistry.Current.SubScopes;
        if (groups != null) {
            ScopeRangeAssigner.AssignIndices(groups);
        }
    }
    private static void AssignIndices(System.Collections.ArrayList groups) {
        for (int i = 0; i < groups.Count; i++) {
            Config group = groups[i] as Config;
            // A First of -1 marks a scope with no range of its own, and its range is taken from
            // its first and last visible descendants. If there are none, both stay -1.
            if (group.First == -1) {
                group.First = ScopeRangeAssigner.FindFirstIndex(group);
                group.Last = ScopeRangeAssigner.FindLastIndex(group);
            }
            // Low and High start as copies of First and Last for every scope visited.
            group.Low = group.First;
            group.High = group.Last;
            if (group.SubScopes != null) {
                ScopeRangeAssigner.AssignIndices(group.SubScopes);
            }
        }
    }
    /// <summary>
    /// Follows the first non-empty child down the tree until it reaches a scope with a range. This
    /// works whether or not that child has been assigned yet, so the top-down order of
    /// AssignIndices is not required.
    /// </summary>
    private static int FindFirstIndex(Config group) {
        System.Collections.ArrayList children = group.SubScopes;
        if (children == null) {
            return -1;
        }
        Config first = ScopeRangeAssigner.FirstVisible(children);
        if (first == null) {
            return -1;
        }
        // Example: a parent whose first visible child has no range, and whose first visible
        // grandchild spans statements 4 to 7, gets First = 4.
        if (first.First == -1) {
            return ScopeRangeAssigner.FindFirstIndex(first);
        }
        return first.First;
    }
    private static Config FirstVisible(System.Collections.ArrayList groups) {
        for (int i = 0; i < groups.Count; i++) {
            Config group = groups[i] as Config;
            // Groups with IsEmpty set are skipped. If every child is skipped, or there are none, the
            // result is -1.
            if (!group.IsEmpty) {
                return group;
            }
        }
        return null;
    }
    /// <summary>
    /// Mirrors FindFirstIndex from the other end, taking the last non-empty child at each level.
    /// </summary>
    private static int FindLastIndex(Config group) {
        System.Collections.ArrayList children = group.SubScopes;
        if (children == null) {
            return -1;
        }
        Config last = ScopeRangeAssigner.LastVisible(children);
        if (last == null) {
            return -1;
        }
        if (last.Last == -1) {
            return ScopeRangeAssigner.FindLastIndex(last);
        }
        return last.Last;
    }
    private static Config LastVisible(System.Collections.ArrayList groups) {
        for (int i = groups.Count - 1; i >= 0; i--) {
            Config group = groups[i] as Config;
            if (!group.IsEmpty) {
                return group;
            }
        }
        return null;
    }
}
internal class MethodTable : RecordBase {
    // Methods
    internal MethodTable(ModuleContext context) :
        base(context) {
    }

    // Properties
    internal override BlockKind RecordType {
        get {
            return BlockKind.MethodDef;
        }
    }

    // Methods
    internal override void ReadEntries(ByteReader reader) {
        bool wideIndex = Options.HeaderInfo.SmallStringIndexes();
        bool wideSizeIndex = Options.HeaderInfo.SmallBlobIndexes();
        // The ParamList width comes from whether the Param table's reader reports FitsIn16Bits.
        bool wideExtentIndex = Options.ParamReader.FitsIn16Bits();
        for (int i = 0; i < Count; i++) {
            MethodTable.MethodRecord record = new MethodTable.MethodRecord();
            record.Rva = reader.ReadInt32();
            record.ImplFlags = reader.ReadUInt16();
            record.Flags = reader.ReadUInt16();
            record.Name = reader.ReadCount(wideIndex);
            record.Signature = reader.ReadCount(wideSizeIndex);
            record.ParamList = reader.ReadCount(wideExtentIndex);
            Entries.Add(record);
        }
    }
    /// <summary>
    /// 8 covers Rva (4), ImplFlags (2) and Flags (2), followed by three variable-width indexes.
    /// </summary>
    internal override void ComputeSize() {
        // ComputeSize stores the ParamList width, and the EntryTable overload of ReadEntries reads
        // it, so ComputeSize must run first or that width stays false.
        this.useWideExtent = Options.ParamReader.FitsIn16Bits();
        ComputedSize = 8 + this.GetIndexSize(UseLongSize) + this.GetIndexSize(UseLongOffset) + this.GetIndexSize(this.useWideExtent);
    }
    /// <summary>
    /// Fills EntryTable records and parallel lookup arrays from the same rows. The lookup arrays
    /// are indexed by 1-based row number, and slot 0 is never written.
    /// </summary>
    internal void ReadEntries(EntryTable table, ByteReader reader, LookupTables lookup) {
        reader.SetPosition(Offset);
        // The arrays get Count + 1 slots so that row i + 1 can index them directly.
        lookup.Offsets = new int[Count + 1];
        lookup.Codes = new ushort[Count + 1];
        lookup.Lengths = new ushort[Count + 1];
        lookup.Symbols = new int[Count + 1];
        for (int i = 0; i < Count; i++) {
            EntryTable.EntryRecord record = new EntryTable.EntryRecord();
            // EntryIndex is the 1-based row number, which matches the lookup array slot filled for
            // the same row.
            record.EntryIndex = i + 1;
            // The first three fields of each row go only into the lookup arrays. The rest are
            // stored on the record.
            lookup.Offsets[i + 1] = reader.ReadInt32();
            lookup.Codes[i + 1] = reader.ReadUInt16();
            lookup.Lengths[i + 1] = reader.ReadUInt16();
            record.ResourceId = reader.ReadCount(UseLongOffset);
            record.Size = reader.ReadCount(UseLongSize);
            record.Start = reader.ReadCount(this.useWideExtent);
            // Symbols holds a copy of each row's Size, so it can be looked up by row number
            // without going through the record.
            lookup.Symbols[i + 1] = record.Size;
            table.entries.Add(record);
        }
    }

    // Nested Types
    internal class MethodRecord {
        // Fields
        internal int Rva;
        internal ushort ImplFlags;
        internal ushort Flags;
        internal int Name;
        internal int Signature;
        internal int ParamList;

        // Methods
        public MethodRecord() { }
    }

    // Fields
    private bool useWideExtent;
}
