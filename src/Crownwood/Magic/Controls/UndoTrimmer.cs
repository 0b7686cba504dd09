using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel.Design;

/// <summary>
/// Cuts the auto-element stack back so the entry for the node on top of the frame stack becomes the
/// last one kept.
/// </summary>
class UndoTrimmer
{
	static void TrimToCurrent()
	{
		// Needs at least one frame: queueCount must be 1 or more.
		CodeNode current = NodeWalker.nodes[NodeWalker.queueCount - 1].Node;

		// Is the element in the parenting tree automatically
		int count = NodeSelection.Count - 1;
		// Searches from the top down. If the node is absent, count ends at -1 and the stack is
		// emptied.
		while ((count >= 0) && (NodeSelection.Items[count].Entry != current))
			count--;

		// Find the total number of parent elements
		NodeSelection.Count = count + 1;
	}

	/// <summary>
	/// Scans below the top entry for a node whose stamp is past the limit and drops everything
	/// above it. The found entry itself is kept.
	/// </summary>
	static bool TrimNested()
	{
		CodeNode current = NodeWalker.nodes[NodeWalker.queueCount - 1].Node;
		// The limit moves with the stack depth. For example, Counter 100 with 5 entries gives 105.
		int limit = SharedState.Counter + NodeSelection.Count;

		// Update all automatically added elements for containment
		for (int index = NodeSelection.Count - 2; index >= 0; index--)
		{
			// Get the current candidate and check for enough indent
			SelectionStackEntry candidate = NodeSelection.Items[index];
			if ((candidate.Entry.stamp > limit) && (candidate.Entry != current))
			{
				NodeSelection.Count = index + 1;
				return true;
			}
		}

		// Failed to delete anything
		return false;
	}

}

abstract class CommandBase
{
	/// <summary>
	/// The commands are created in the static constructor below.
	/// </summary>
	internal static CommandBase OpenAssembly, UnloadModule, SaveViewText, OpenProject,
		SaveProject, SaveProjectAs, Exit, Copy, SelectAll, ToggleTreePanel,
		ToggleFullNames, ToggleHexValues, ToggleTypeDetail, ToggleSameWindow, ToggleAutoDecompile, ItemCommand16,
		ItemCommand17, ItemCommand18, UsedByInType, UsedByInNamespace, UsedByInModule, UsesInType,
		UsesInNamespace, UsesInModule, GoToEntryPoint, DecompileAll, ExportProject, ItemCommand28,
		ShowAssemblyInfo, ListReferences, ListResources, ListFailedMethods, DecompileClass, DecompileClassRaw,
		ClassOutline, ClassIlListing, ItemCommand37, DecompileMethod, DecompileMethodRaw, MethodIlListing,
		RenameInvalidNames, SaveNameMappings, Find, FindAgain, ItemCommand45, ItemCommand46,
		ItemCommand47, ShowOptions, ItemCommand49, ItemCommand50, OpenHelp, ItemCommand52,
		ItemCommand53;

	/// <summary>
	/// Holds every command in registration order; ExecuteAll walks it in that order.
	/// </summary>
	internal static ArrayList CommandList;

	internal MenuEntry CheckItem;
	internal ToolBarButton ToolButton;
	/// <summary>
	/// Static, so it is shared by all commands and is not per instance.
	/// </summary>
	private static bool executing = false;
	/// <summary>
	/// Lets SetChecked switch the button to toggle style only on its first call.
	/// </summary>
	private bool styleApplied = false;
	/// <summary>
	/// Starts true, so a first SetEnabled(true) changes no control.
	/// </summary>
	private bool enabled = true;

	static CommandBase()
	{
		// Create an array list
		CommandList = new ArrayList();
		// Each command derived straight from CommandBase must override IsAvailable, or ExecuteAll
		// throws when it reaches that entry.
		OpenAssembly = Register(new ShowDialogCommand());
		UnloadModule = Register(new RemoveNodeAction());
		SaveViewText = Register(new SaveTextCommand());
		OpenProject = Register(new OpenProjectCommand());
		SaveProject = Register(new RunCommand());
		SaveProjectAs = Register(new ConfirmAndApplyCommand());
		Exit = Register(new CloseLogCommand());
		Copy = Register(new CopySelectionCommand());
		SelectAll = Register(new RefreshCommand());
		ToggleTreePanel = Register(new ToggleViewCommand());
		ToggleFullNames = Register(new ToggleFullNamesCommand());
		ToggleHexValues = Register(new ToggleHexValuesCommand());
		ToggleTypeDetail = Register(new ToggleFlagCommand());
		ToggleSameWindow = Register(new ToggleOptionAction());
		ToggleAutoDecompile = Register(new ToggleCommand());
		ItemCommand16 = Register(new EmptyCommand());
		ItemCommand17 = Register(new EmptyHandler());
		ItemCommand18 = Register(new DefaultWalker());
		UsedByInType = Register(new DisablePermissionCommand());
		UsedByInNamespace = Register(new CheckCommand());
		UsedByInModule = Register(new UsedByInModuleCommand());
		UsesInType = Register(new LayoutCommand());
		UsesInNamespace = Register(new EnablePermissionCommand());
		UsesInModule = Register(new RestartCommand());
		GoToEntryPoint = Register(new SelectNodeCommand());
		DecompileAll = Register(new ReindexCommand());
		ExportProject = Register(new ExportCommand());
		ItemCommand28 = Register(new OpenFileCommand());
		ShowAssemblyInfo = Register(new AssemblyInfoCommand());
		ListReferences = Register(new ExportListCommand());
		ListResources = Register(new AssemblyListingCommand());
		ListFailedMethods = Register(new ShowSaveCommand());
		DecompileClass = Register(new DecompileSelectedCommand());
		DecompileClassRaw = Register(new SessionSaver());
		ClassOutline = Register(new DecompileWithFlagCommand());
		ClassIlListing = Register(new ExportSelectedCommand());
		ItemCommand37 = Register(new DerivedLoadedStateGuard());
		DecompileMethod = Register(new ShowSelectedItemCommand());
		DecompileMethodRaw = Register(new ToggleRunAction());
		MethodIlListing = Register(new DeferredTask());
		RenameInvalidNames = Register(new ExecuteCommand());
		SaveNameMappings = Register(new SaveNameMappingsCommand());
		Find = Register(new FindCommand());
		FindAgain = Register(new FindAgainCommand());
		ItemCommand45 = Register(new NoopCommand());
		ItemCommand46 = Register(new NoopCommand());
		ItemCommand47 = Register(new NoopCommand());
		ShowOptions = Register(new OptionsDialogCommand());
		ItemCommand49 = Register(new DefaultCommand1());
		ItemCommand50 = Register(new ItemAction50());
		OpenHelp = Register(new OpenHelpAction());
		ItemCommand52 = Register(new StartProcessCommand());
		ItemCommand53 = Register(new DefaultCommand2());
	}

	private static CommandBase Register(CommandBase item)
	{
		CommandList.Add(item);
		return item;
	}

	/// <summary>
	/// Called once the main window is built: every command takes the enabled state that fits the
	/// empty start-up state.
	/// </summary>
	internal static void Initialize()
	{
		ExecuteAll();
	}

	internal virtual void Reset() { }
	internal virtual void Execute(object sender) { }

	/// <summary>
	/// Calls Execute without setting the executing flag.
	/// </summary>
	internal void Run()
	{
		Execute(null);
	}

	internal void Invoke()
	{
		this.ExecuteWith(null);
	}

	/// <summary>
	/// The finally block clears the flag even when Execute throws.
	/// </summary>
	internal void ExecuteWith(object sender)
	{
		try
		{
			executing = true;
			Execute(sender);
		}
		finally
		{
			executing = false;
		}
	}

	/// <summary>
	/// Updates whichever of the menu entry and tool button are attached; either may be null.
	/// </summary>
	protected void SetChecked(bool state)
	{
		if (CheckItem != null)
		{
			CheckItem.Checked = state;
		}

		if (ToolButton != null)
		{
			if (!this.styleApplied)
				ToolButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;

			ToolButton.Pushed = state;
		}

		this.styleApplied = true;
	}

	/// <summary>
	/// Refreshes the enabled state of every registered command from its IsAvailable value.
	/// </summary>
	internal static void ExecuteAll()
	{
		// Force update
		for (int index = 0; index < CommandList.Count; index++)
		{
			CommandBase item = CommandList[index] as CommandBase;
			item.SetEnabled(item.IsAvailable);
		}
	}

	/// <summary>
	/// Determines whether the item is enabled when active.
	/// </summary>
	/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
	protected virtual bool IsAvailable
	{
		// The base getter always throws, so any command reaching ExecuteAll must supply its own.
		get { throw new CommandStateException(); }
	}


	/// <summary>
	/// Toggles the enablement of this menu item.
	/// </summary>
	/// <param name="setting">The setting.</param>
	private void SetEnabled(bool setting)
	{
		// Controls are touched only when the state actually changes.
		if (this.enabled != setting)
		{
			// Is there a menu item?
			if (CheckItem != null)
			{
				CheckItem.Enabled = setting;
			}

			// Is there a button?
			if (ToolButton != null)
			{
				ToolButton.Enabled = setting;
			}

			this.enabled = setting;
		}
	}

}
// Used for most, but not all, menu items
class AlwaysEnabledCommand : CommandBase
{
	protected override bool IsAvailable { get { return true; } }
}

class ShowDialogCommand : AlwaysEnabledCommand
{
	internal override void Execute(object sender)
	{
		FileChooser dialog = new FileChooser(0);

		// Get the file to open
		if ((dialog.Show(1) == DialogResult.OK) &&
			TreeLoader.Open(dialog.SelectedPath()))
		{
			// We have successfully loaded the file so add to list
			AppComponents.RecentFiles.AddFile(dialog.SelectedPath());
		}
	}
}

class NullHolder
{
	/// <summary>
	/// Numbers the nodes in the order StatementSerializer writes them (each node, then its
	/// children), from next on, so a reference written as a stamp (GotoStatement, SelectedEntry...)
	/// is the position the reader gives the node. Returns the next free number.
	/// </summary>
	internal static int AssignStamps(ArrayList nodes, int next)
	{
		for (int index = 0; index < nodes.Count; index++)
		{
			CodeNode node = nodes[index] as CodeNode;
			node.stamp = (ushort)next;
			next++;
			ArrayList children = node.ChildNodes;
			if (children != null)
			{
				next = AssignStamps(children, next);
			}
		}
		return next;
	}
}

class ControlHelper
{
	/// <summary>
	/// Climbs to the child of the nearest ObjectLinkNode ancestor. If there is no such ancestor,
	/// the walk reaches a null Parent and throws NullReferenceException.
	/// </summary>
	internal static TreeItem FindTopParent(TreeItem item)
	{
		TreeItem current = item;
		while (!(current.Parent is ObjectLinkNode))
			current = current.Parent;

		return current;
	}

	internal static void SetTextByName(string name, string text)
	{
		TypeList items = AppGlobals.Project.Children;
		// Sets the text of every root child with that name, not just the first match.
		for (int index = 0; index < items.Count(); index++)
		{
			TreeItem item = items.GetItem(index);
			if (item.Name == name)
				item.GuiNode.Text = text;
		}
	}

	private static void SetName(TreeItem item, string name, string suffix)
	{
		item.Name = name + suffix;
	}

	/// <summary>
	/// Shows the item's current name on its tree node, if it has one.
	/// </summary>
	internal static void RefreshItem(TreeItem item)
	{
		if (item.GuiNode != null)
			item.GuiNode.Text = item.GetDisplayName();
	}

	internal static void RenameItem(TreeItem item, string name)
	{
		item.Name = name;
		RefreshItem(item);
	}

	/// <summary>
	/// Name setter of the items whose name lives in the shared name store: stores the new name
	/// there and refreshes the tree node.
	/// </summary>
	internal static void Rename(PooledNameSymbol item, string name)
	{
		AppGlobals.NamePool.SetAt(item.NameIndex, name);
		RefreshItem(item);
	}

	internal static void Rename(ValueItem item, string name)
	{
		AppGlobals.NamePool.SetAt(item.NameId, name);
		RefreshItem(item);
	}

	private static string text1 = Strings.Text478();
	private static string text2 = Strings.Text261();
	private static string text3 = Strings.Text13();
	private static string text4 = Strings.Text654();
}

class BindingPatcher
{
	private static DataType[] arguments;

	/// <summary>
	/// Index 0 is left as is, and only entries 1 to count - 1 are unwrapped; count must not exceed
	/// values.Length.
	/// </summary>
	private static bool PatchArguments(CallExpression info, int count, DataType[] values)
	{
		for (int index = 1; index < count; index++)
		{
			values[index] = Unwrap(values[index]);
		}

		ResolverState.Current = new TypeSignatureResolver(info.Token, values);
		return true;
	}

	/// <summary>
	/// Succeeds only if the statement is an index node with this value assigned from an argument
	/// list. The shared arguments field changes only on a full match.
	/// </summary>
	private static bool TryMatch(int position, int value)
	{
		ExpressionPair statement = SharedState.Items[position] as ExpressionPair;
		if (statement == null)
			return false;

		IndexNode index = statement.Head as IndexNode;
		if (index == null)
			return false;

		if (index.Value != value)
			return false;

		CallExpression call = statement.Tail as CallExpression;
		if (call == null)
			return false;

		arguments = call.Arguments;
		return true;
	}

	/// <summary>
	/// Takes off one WrappedExpression layer only; other types come back unchanged.
	/// </summary>
	private static DataType Unwrap(DataType item)
	{
		WrappedExpression wrapped = item as WrappedExpression;
		if (wrapped == null)
			return item;

		return wrapped.Operand;
	}
}

abstract class ResourceTable
{
	internal RecordContext Source;
	internal static StringPool NamespacesTable;
	internal static TableBuilder TypeDefsTable;
	internal static TypeRefTable TypeRefsTable;
	internal static ByteRecordStore SignaturesTable;
	internal static Layout FieldsTable;
	internal static EventRecordTable EventsTable;
	internal static PropertyRecordTable PropertiesTable;
	internal static EntryTable MethodDefsTable;
	internal static FlagRecordCollection ParamsTable;
	internal static TableSerializer ExportsTable;
	internal static RefTable ImportsTable;
	internal static ModifierTable MemberRefsTable;
	internal static DataRecordTable ParamTypesTable;
	internal static ReferenceTable DescriptorsTable;
	internal static SingleTable MetaTable;
	internal static DoubleTable RefsTable;
	internal static UintTable FlagsTable;
	internal static IndexRecordTable IndexTable;
	internal static ULongTable OffsetsTable;
	internal static ByteBlobTable BlobsTable;
	internal static AttributeTable AttributesTable;
	internal static RangeTable ClausesTable;
	internal static CustomAttributeTable NamesTable;
	internal static LocalTable LayoutsTable;
	internal static BinaryBlobCollection ResourcesTable;
	internal static ProjectData AssemblyRefsTable;

	internal abstract void WriteTable(Writer writer);
	internal abstract void ReadTable(InputStream input);

	internal ArrayList entries = new ArrayList();

	/// <summary>
	/// Slot 0 is a placeholder, so real entries start at index 1. Every writer skips it, and every
	/// reader appends after it so the indices survive a round trip.
	/// </summary>
	internal ResourceTable(RecordContext source)
	{
		this.Source = source;

		// First element is always "empty"
		entries.Add(new object());
	}

	/// <summary>
	/// Loads the shared tables from the context.
	/// </summary>
	/// <param name="context">The context.</param>
	internal static void LoadTables(RecordContext context)
	{
		NamespacesTable = context.Section1;
		TypeDefsTable = context.Section2;
		TypeRefsTable = context.Section3;
		SignaturesTable = context.Section4;
		FieldsTable = context.Section5;
		EventsTable = context.Section6;
		PropertiesTable = context.Section7;
		MethodDefsTable = context.Section8;
		ParamsTable = context.Section9;
		ExportsTable = context.Section10;
		ImportsTable = context.Section11;
		MemberRefsTable = context.Section12;
		ParamTypesTable = context.Section13;
		DescriptorsTable = context.Section14;
		MetaTable = context.Section15;
		RefsTable = context.Section16;
		FlagsTable = context.Section17;
		IndexTable = context.Section18;
		OffsetsTable = context.Section19;
		BlobsTable = context.Section20;
		AttributesTable = context.Section21;
		ClausesTable = context.Section22;
		NamesTable = context.Section23;
		LayoutsTable = context.Section24;
		ResourcesTable = context.Section25;
		AssemblyRefsTable = context.Section26;
	}
}

class StringPool : ResourceTable
{
	private StringTable literal_set;
	internal short[] indices;
	internal bool[] marks;
	internal int defaultIndex;
	private Hashtable rel_path_table = new Hashtable();
	internal bool hasDefault = false;
	private string defaultName = Strings.Text1();

	internal StringPool(RecordContext context) : base(context)
	{
		literal_set = context.Source.stringTable;
	}

	internal string this[int index]
	{
		// Index must be 1 or more; slot 0 is not a StringEntry, so the cast gives null and the
		// lookup throws.
		get { return literal_set.GetAt((entries[index] as StringPool.StringEntry).Offset); }
	}

	/// <summary>
	/// Each distinct literal is interned once, so a repeated literal returns its first index. The
	/// result is always 1 or more.
	/// </summary>
	internal int GetOrAddIndex(string literal, bool isDefault)
	{
		int index = 0;

		// Does this exist already in the table?
		if (rel_path_table.ContainsKey(literal))
		{
			// Get index out of table
			index = (int)rel_path_table[literal];
		}
		else
		{
			// Intern the value
			StringPool.StringEntry entry = new StringPool.StringEntry();
			entry.Offset = literal_set.Intern(literal);
			// The flag is taken only on first insertion; later calls with a different flag do not
			// change it.
			entry.IsDefault = isDefault;

			// Add this instance to the collection
			entries.Add(entry);

			// Record this index for this literal
			index = entries.Count - 1;

			// Store it for later link-up
			rel_path_table.Add(literal, index);

			// Is this the default name
			if (literal == defaultName)
			{
				// The default name is always flagged, whatever isDefault says.
				defaultIndex = index;
				hasDefault = true;
				entry.IsDefault = true;
			}
		}

		return index;
	}

	/// <summary>
	/// The field order here must match ReadTable exactly: the entries, then the index array, then
	/// the default data.
	/// </summary>
	internal override void WriteTable(Writer writer)
	{
		// Write out code data
		writer.Write(entries.Count - 1);

		// Write out each literal
		for (int index = 1; index < entries.Count; index++)
		{
			// Extract literal structure
			StringPool.StringEntry item = entries[index] as StringPool.StringEntry;

			// Write out data
			writer.Write(item.Offset);
			writer.Write(item.IsDefault);
		}

		// Write out data types
		writer.Write(indices.Length);
		for (int index = 0; index < indices.Length; index++)
		{
			writer.Write(indices[index]);
		}

		// Write out metadata about literal area
		writer.Write(defaultIndex);
		writer.Write(hasDefault);
	}

	internal override void ReadTable(InputStream input)
	{
		// Read in data entries
		int length = input.ReadInt32();
		// The count excludes the placeholder, so after the loop entries.Count is length + 1.
		for (int index = 0; index < length; index++)
		{
			// Create entry holder
			StringPool.StringEntry item = new StringPool.StringEntry();

			// Read in data
			item.Offset = input.ReadInt32();
			item.IsDefault = input.ReadBoolean();

			// Add item to array list
			entries.Add(item);
		}

		// Read in data types
		length = input.ReadInt32();
		indices = new short[length];
		for (int index = 0; index < length; index++)
		{
			indices[index] = input.ReadInt16();
		}

		// Read in metadata
		defaultIndex = input.ReadInt32();
		hasDefault = input.ReadBoolean();

		// Link up type information
		this.AllocateMarks();
	}

	/// <summary>
	/// Builds the sorted index table.
	/// </summary>
	internal void BuildIndices()
	{
		// Lay-out literal tables
		indices = new short[entries.Count - 1];
		for (int index = 0; index < indices.Length; index++)
		{
			// The short cast wraps above 32767 entries.
			indices[index] = (short)(index + 1);
		}

		// Sort the metadata
		IndexSorter.SortIndices(entries, indices, literal_set);
	}

	/// <summary>
	/// Allocates the marks.
	/// </summary>
	internal void AllocateMarks()
	{
		// Resize table
		marks = new bool[entries.Count];
	}

	/// <summary>
	/// Clears the marks.
	/// </summary>
	internal void ClearMarks()
	{
		// Slot 0 is never marked or checked.
		for (int index = 1; index < entries.Count; index++)
		{
			marks[index] = false;
		}
	}

	/// <summary>
	/// Gets a value indicating whether any entry is marked.
	/// </summary>
	/// <value><c>true</c> if any entry is marked; otherwise, <c>false</c>.</value>
	internal bool HasMarks
	{
		get
		{
			for (int index = 1; index < entries.Count; index++)
			{
				// Is this marked
				if (marks[index])
				{
					return true;
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Finds the default index.
	/// </summary>
	/// <returns></returns>
	internal int FindDefaultIndex()
	{
		string item = Strings.Text206();

		// Iterate through the entries, look for the default one
		for (int index = 1; index < entries.Count; index++)
		{
			StringPool.StringEntry entry = entries[index] as StringPool.StringEntry;
			if (literal_set.GetAt(entry.Offset) == item)
				return index;
		}

		return -1;
	}

	internal class StringEntry : RecordItem
	{
		internal int Offset;
		internal bool IsDefault;
	}
}

abstract partial class DataType
{
	internal abstract NodeKind Type { get; }

	internal abstract void Emit(CodeWriter writer);

	internal virtual bool IsReference
	{
		get { return false; }
	}

	internal virtual void Serialize(Writer writer)
	{
		// The type tag goes first so the reader can pick the subclass before DeserializeBody runs.
		writer.Write((byte)this.Type);
		SerializeBody(writer);
	}

	internal virtual void SerializeBody(Writer writer)
	{
	}

	internal virtual void DeserializeBody(ByteReader reader)
	{
	}

	internal virtual DataType Normalize()
	{
		return this;
	}

	internal virtual DataType NormalizeFinal()
	{
		return Normalize();
	}

	internal virtual DataType Rebind(Token token)
	{
		return this;
	}

	internal virtual DataType Resolve()
	{
		// pendingCount is set before Rebind because the rebind may read it.
		DecodeState.pendingCount = AppGlobals.CurrentMethod.Size;
		return Rebind(AppGlobals.CurrentMethod.ReturnKind);
	}
}

partial class PairType : DataType
{
	internal DataType first;
	internal DataType second;
	private bool finalized;

	internal PairType()
	{
	}

	/// <summary>
	/// The argument order is swapped: expressions becomes first and existing becomes second.
	/// </summary>
	internal PairType(DataType existing, DataType expressions, PairOperator opCode)
	{
		first = expressions;
		this.second = existing;
		this.opCode = opCode;
	}

	internal override NodeKind Type
	{
		get { return NodeKind.Pair; }
	}

	internal override void SerializeBody(Writer writer)
	{
		// The order must mirror DeserializeBody: operator, first, second, then the finalized flag.
		writer.Write((byte)this.opCode);
		first.Serialize(writer);
		second.Serialize(writer);
		writer.Write(finalized);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		opCode = (PairOperator)reader.ReadByte();
		first = NodeFactory.ReadType(reader);
		second = NodeFactory.ReadType(reader);
		finalized = reader.ReadBool();
	}

	internal override DataType NormalizeFinal()
	{
		// The flag is set before Normalize, so the normalizing pass already sees it.
		finalized = true;
		return Normalize();
	}
}

class SpareHolder
{
	public SpareHolder()
	{
	}
}

namespace Crownwood.Magic.Controls
{
	public class TabControlDesigner : System.Windows.Forms.Design.ParentControlDesigner
	{
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONDBLCLK = 0x0203;

		/// <summary>
		/// Gets the associated components.
		/// </summary>
		/// <value></value>
		/// <returns>An array containing the components associated with the component managed by this designer.</returns>
		public override System.Collections.ICollection AssociatedComponents
		{
			get
			{
				if (base.Control is TabControl)
					return ((TabControl)this.Control).TabPages;
				else
					return base.AssociatedComponents;
			}
		}

		/// <summary>
		/// Gets the selection service.
		/// </summary>
		/// <value>The selection service.</value>
		public System.ComponentModel.Design.ISelectionService SelectionService
		{
			get
			{
				if (m_selectionService == null)
					m_selectionService = (System.ComponentModel.Design.ISelectionService)GetService(typeof(System.ComponentModel.Design.ISelectionService));
				return m_selectionService;
			}
		}

		/// <summary>
		/// Gets a value indicating whether to draw a grid in the control.
		/// </summary>
		/// <value><c>true</c> if [draw grid]; otherwise, <c>false</c>.</value>
		protected override bool DrawGrid
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Called when a Windows message is sent.
		/// </summary>
		/// <param name="msg">The message.</param>
		protected override void WndProc(ref Message msg)
		{
			// Mouse-down is passed to the tab control and then always passed on to the base
			// designer.
			if (msg.Msg == WM_LBUTTONDOWN)
			{
				// Extract current selection, if it is a TabControl
				TabControl tabControl = (SelectionService.PrimarySelection as TabControl);

				// Should we examine this event?
				if (tabControl != null)
				{
					// Extract Point
					int xPos = (short)((int)(long)msg.LParam & 0xFFFF);
					int yPos = (short)(((int)(long)msg.LParam & ~0xFFFF) >> 16);

					// Let TabControl process it
					tabControl.ProcessMouseDown(msg.HWnd, new Point(xPos, yPos));
				}
			}
			else if (msg.Msg == WM_LBUTTONDBLCLK)
			{
				// Extract current selection, if it is a TabControl
				TabControl tabControl = (SelectionService.PrimarySelection as TabControl);

				// Should we examine this event?
				if (tabControl != null)
				{
					// Extract Point
					int xPos = (short)((int)(long)msg.LParam & 0xFFFF);
					int yPos = (short)(((int)(long)msg.LParam & ~0xFFFF) >> 16);

					// Let TabControl process it
					if (tabControl.ProcessDoubleClick(msg.HWnd, new Point(xPos, yPos)))
						return;
				}
			}

			base.WndProc(ref msg);
		}

		private System.ComponentModel.Design.ISelectionService m_selectionService = null;
	}
}

abstract partial class CodeNode
{
	internal abstract ElementKind Type { get; }

	internal ArrayList children;
	internal ushort handleId;
	internal ushort stamp;
	internal bool isEmpty;

	/// <summary>
	/// Gets the parent node.
	/// </summary>
	/// <value>The parent.</value>
	internal virtual CodeNode Parent
	{
		get { return null; }
	}

	/// <summary>
	/// Gets a value indicating whether this node is a branch.
	/// </summary>
	internal virtual bool IsBranch
	{
		get { return false; }
	}

	/// <summary>
	/// Gets a value indicating whether this node is locked.
	/// </summary>
	internal virtual bool IsLocked
	{
		get { return false; }
	}

	/// <summary>
	/// Gets a value indicating whether this node is empty and has no dependents.
	/// </summary>
	internal virtual bool IsDeadEnd
	{
		// This relies on RemoveChild setting the list to null once it empties.
		get { return this.isEmpty && (children == null); }
	}

	/// <summary>
	/// Gets the child nodes.
	/// </summary>
	/// <value>The children.</value>
	internal virtual ArrayList ChildNodes
	{
		get { return null; }
	}

	/// <summary>
	/// Adds a dependent node.
	/// </summary>
	/// <param name="item">The node.</param>
	internal void AddChild(CodeNode item)
	{
		// Create dependee list if needed
		if (children == null)
			children = new ArrayList();

		// Add new item to collection
		children.Add(item);
	}

	/// <summary>
	/// Removes a dependent node.
	/// </summary>
	/// <param name="item">The node.</param>
	internal void RemoveChild(CodeNode item)
	{
		if (children != null)
		{
			// Remove item from collection
			children.Remove(item);

			// Is the list empty?
			if (children.Count == 0)
				children = null;
		}
	}

	internal virtual void AddSubNode(CodeNode item)
	{
	}

	internal virtual void OnDetach(CodeNode item)
	{
	}

	/// <summary>
	/// Called when a dependency is replaced.
	/// </summary>
	/// <param name="value">The old node.</param>
	/// <param name="item">The new node.</param>
	internal virtual void OnReplace(CodeNode value, CodeNode item)
	{
	}

	/// <summary>
	/// Emits this node.
	/// </summary>
	/// <param name="writer">The writer.</param>
	internal void Emit(CodeWriter writer)
	{
		// Do we have a handle id
		if (handleId > 0)
		{
			// The header is written one indent level out, and the level is restored before the
			// body.
			writer.Indent--;
			writer.AppendLine(KnownNames.ToolName);
			writer.Append(LiteralInstruction.GetText(handleId));
			writer.Append(SyntaxTokens.SyntaxToken16);
			writer.Indent++;

			// Is it an empty node?
			if (isEmpty)
				writer.Append(SyntaxTokens.StatementEnd);
		}

		// Write out content
		if (!isEmpty)
			EmitBody(writer);
	}

	internal virtual void EmitBody(CodeWriter writer)
	{
	}

	internal void EmitHeader(CodeWriter writer)
	{
		writer.Append(KnownNames.ToolName);
		writer.Append(LiteralInstruction.GetText(handleId));
	}

	/// <summary>
	/// Writes the node.
	/// </summary>
	/// <param name="writer">The writer.</param>
	internal void Serialize(Writer writer)
	{
		// Record the stamp of handled nodes
		if (handleId > 0)
		{
			// Stamps are recorded in write order. Assign later replays that order to give out
			// handle ids.
			CodeNode.NodeRegistry.secondaryMap.Add(stamp);
		}

		// Write out type information
		writer.Write((byte)this.Type);
		writer.Write(isEmpty);
		SerializeBody(writer);
	}

	internal virtual void SerializeBody(Writer writer) { }

	/// <summary>
	/// Reads the node.
	/// </summary>
	/// <param name="reader">The reader.</param>
	internal void Deserialize(ByteReader reader)
	{
		// Get unique id for this object
		stamp = CodeNode.NodeRegistry.NextId;

		// Add to load list so we can post process input
		CodeNode.NodeRegistry.nodes.Add(this);

		// Read in empty state
		isEmpty = reader.ReadBool();

		// Read in internal value
		DeserializeBody(reader);
	}

	internal virtual void DeserializeBody(ByteReader reader) { }

	/// <summary>
	/// Assigns the handle ids.
	/// </summary>
	internal void Assign()
	{
		// Just catching up
		if ((CodeNode.NodeRegistry.lastId < CodeNode.NodeRegistry.secondaryMap.Count) && (CodeNode.NodeRegistry.secondaryMap[CodeNode.NodeRegistry.lastId] == stamp))
		{
			// Set the handle id
			handleId = (ushort)(CodeNode.NodeRegistry.lastId + 1);

			// Target next entry in list
			CodeNode.NodeRegistry.lastId++;
		}

		ArrayList nodes = this.ChildNodes;
		if (nodes != null)
		{
			// Iterate through children
			for (int index = 0; index < nodes.Count; index++)
			{
				CodeNode item = nodes[index] as CodeNode;
				item.Assign();
			}
		}
	}

	/// <summary>
	/// Hands the dependencies over to a new node.
	/// </summary>
	internal void Detach(CodeNode newNode)
	{
		// Any children to migrate?
		if (children != null)
		{
			// Iterate through all the dependencies
			for (int index = 0; index < children.Count; index++)
			{
				// Each dependee is told about the new node before the list is dropped.
				CodeNode dependee = children[index] as CodeNode;
				dependee.OnReplace(this, newNode);
			}

			// Remove all old children
			children = null;
		}
	}

	/// <summary>
	/// Replaces this node with a placeholder.
	/// </summary>
	/// <returns></returns>
	internal PlaceholderNode Migrate()
	{
		PlaceholderNode replacement = new PlaceholderNode();
		// The placeholder shares the same list object. Detach then clears only this node's
		// reference.
		replacement.children = children;
		replacement.isEmpty = isEmpty;
		this.Detach(replacement);

		// Removes this node from the parent's dependent list; the parent does not switch to the
		// placeholder.
		if (Parent != null)
			Parent.RemoveChild(this);

		return replacement;
	}

	internal virtual CodeNode Normalize()
	{
		return this;
	}

	internal class NodeRegistry
	{
		private static ushort nextId;
		internal static ushort lastId;

		internal static ushort NextId
		{
			get
			{
				// Returns the current value, then advances. The ushort wraps to 0 after 65535.
				ushort ret = nextId;
				nextId = (ushort)(ret + 1);
				return ret;
			}
			set
			{
				nextId = value;
			}
		}

		/// <summary>
		/// Must run before each load or save so that ids and maps start from zero.
		/// </summary>
		internal static void Reset()
		{
			nextId = 0;
			lastId = 0;
			nodes.Clear();
			orphans.Clear();
			primaryMap.Clear();
			secondaryMap.Clear();
		}

		internal static ArrayList nodes = new ArrayList();
		internal static ArrayList orphans = new ArrayList();
		internal static UShortList primaryMap = new UShortList();
		internal static UShortList secondaryMap = new UShortList();
	}
}

class TryBlockNode : CodeNode
{
	private ArrayList items;

	internal TryBlockNode()
	{
	}

	internal override ElementKind Type
	{
		get { return ElementKind.Block; }
	}

	internal override ArrayList ChildNodes
	{
		get { return this.items; }
	}

	internal override void AddSubNode(CodeNode item)
	{
		if (this.items == null)
			this.items = new ArrayList();

		this.items.Add(item);
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.AppendLine(Keywords.Try);
		writer.AppendLine(SyntaxTokens.BlockOpen);

		if (this.items != null)
		{
			writer.Indent++;
			for (int index = 0; index < this.items.Count; index++)
			{
				CodeNode item = this.items[index] as CodeNode;
				item.Emit(writer);
			}
			writer.Indent--;
		}

		writer.AppendLine(SyntaxTokens.BlockClose);
	}

	/// <summary>
	/// A presence byte of 1 or 0 comes first, then a ushort count. More than 65535 items would
	/// truncate the count.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		if (this.items != null)
		{
			writer.Write((byte)1);
			writer.Write((ushort)this.items.Count);
			for (int index = 0; index < this.items.Count; index++)
			{
				CodeNode item = this.items[index] as CodeNode;
				item.Serialize(writer);
			}
			return;
		}

		writer.Write((byte)0);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		byte present = reader.ReadByte();
		// Any byte other than 1 leaves items null, the same as an empty block.
		if (present == 1)
		{
			this.items = new ArrayList();
			for (int count = reader.ReadUInt16(), index = 0; index < count; index++)
			{
				CodeNode item = NodeFactory.ReadStatement(reader);
				this.items.Add(item);
			}
		}
	}
}

class PermissionCommand : CommandBase
{
	// Available while the hub has entries and the selection is relevant
	protected override bool IsAvailable
	{
		// Reads SelectedItem without a null check, so a selection must exist when the hub is not
		// empty.
		get { return !CommandHub.IsEmpty() && AppGlobals.SelectedItem.IsRelevant; }
	}
}

class LayoutCommand : PermissionCommand
{
	internal override void Execute(object sender)
	{
		ValidationHelper.ListReferences(0, 1);
	}
}

class PaddingCache
{
	internal static ResourceName GetPadding(int indent)
	{
		// Indent 1 uses a fixed token. Other values build a run of '*' and cache it; for example,
		// 3 gives "***".
		if (indent == 1)
			return SyntaxTokens.DivideOperator;

		object key = indent;
		if (cache.ContainsKey(key))
			return (ResourceName)cache[key];

		// A negative indent makes PadRight throw ArgumentOutOfRangeException.
		ResourceName padding = new ResourceName("".PadRight(indent, '*'));
		cache.Add(key, padding);
		return padding;
	}

	private static Hashtable cache = new Hashtable();
}

class ReserveHolder
{
	public ReserveHolder()
	{
	}
}

partial class WrappedType : DataType
{
	internal DataType inner;

	internal WrappedType()
	{
	}

	internal WrappedType(DataType existing, WrapOperator opCode)
	{
		inner = existing;
		this.opCode = opCode;
	}

	internal override NodeKind Type
	{
		get { return NodeKind.UnaryOperator; }
	}

	internal override bool IsReference
	{
		get { return true; }
	}

	internal override void SerializeBody(Writer writer)
	{
		// The operator byte comes before the inner type, matching DeserializeBody.
		writer.Write((byte)this.opCode);
		inner.Serialize(writer);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		this.opCode = (WrapOperator)reader.ReadByte();
		inner = NodeFactory.ReadType(reader);
	}
}

class BranchIndex
{
	internal static void BuildLookup()
	{
		// Maps each pending node to its position in the list.
		for (int index = 0; index < CacheRegistry.Pending.Count; index++)
		{
			CodeNode node = CacheRegistry.Pending[index] as CodeNode;
			CacheRegistry.Forwarded.Add(node, index);
		}
	}

	internal static void ApplyBranches()
	{
		for (int index = 0; index < CacheRegistry.Pending.Count; index++)
		{
			CodeNode node = CacheRegistry.Pending[index] as CodeNode;
			BranchBase branch = CacheRegistry.Aliases[node] as BranchBase;
			// Nodes with no alias are skipped.
			if (branch != null)
				branch.SetBranch(node);
		}
	}
}

class NoopCommand : AlwaysEnabledCommand
{
}

class ConditionNode : CodeNode
{
	internal DataType condition;
	private ArrayList body;
	internal bool hasScope = true;

	internal ConditionNode()
	{
	}

	internal ConditionNode(DataType condition)
	{
		this.condition = condition;
	}

	internal override ElementKind Type
	{
		get { return ElementKind.Condition; }
	}

	internal override bool IsBranch
	{
		get { return true; }
	}

	internal override ArrayList ChildNodes
	{
		get { return body; }
	}

	internal override void AddSubNode(CodeNode item)
	{
		if (body == null)
			body = new ArrayList();

		body.Add(item);
	}

	internal override void EmitBody(CodeWriter writer)
	{
		writer.AppendLine(Keywords.If);
		writer.Append(SyntaxTokens.ParenOpen);
		this.condition.Emit(writer);
		writer.Append(SyntaxTokens.ParenClose);

		if (hasScope)
			writer.AppendLine(SyntaxTokens.BlockOpen);

		if (body != null)
		{
			writer.Indent++;
			for (int index = 0; index < body.Count; index++)
			{
				CodeNode item = body[index] as CodeNode;
				item.Emit(writer);
			}
			writer.Indent--;
		}

		if (hasScope)
			writer.AppendLine(SyntaxTokens.BlockClose);
	}

	/// <summary>
	/// The order must mirror DeserializeBody: condition, scope flag, presence byte, count, then the
	/// children.
	/// </summary>
	internal override void SerializeBody(Writer writer)
	{
		this.condition.Serialize(writer);
		writer.Write(hasScope);

		if (body != null)
		{
			writer.Write((byte)1);
			writer.Write((ushort)body.Count);
			for (int index = 0; index < body.Count; index++)
			{
				CodeNode item = body[index] as CodeNode;
				item.Serialize(writer);
			}
			return;
		}

		writer.Write((byte)0);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		this.condition = NodeFactory.ReadType(reader);
		hasScope = reader.ReadBool();

		byte present = reader.ReadByte();
		if (present == 1)
		{
			body = new ArrayList();
			for (int count = reader.ReadUInt16(), index = 0; index < count; index++)
			{
				CodeNode item = NodeFactory.ReadStatement(reader);
				body.Add(item);
			}
		}
	}

	internal override CodeNode Normalize()
	{
		// Rebind first, then simplify, then final normalization; each step works on the result of
		// the one before.
		this.condition = this.condition.Rebind(Token.Condition);
		this.condition = DecodeState.Simplify(this.condition);
		this.condition = this.condition.NormalizeFinal();
		return this;
	}
}

class CodeEmitter
{
	internal static void EmitOperand(CodeWriter writer, Layout.FieldRow entry)
	{
		// Write out source information
		if (DisplayOptions.TypeDetail)
		{
			IlWriter.WriteSource(writer, entry.SourceId, entry.Position, entry.Modifiers);
		}

		NameBuilder.EmitLocalName(writer, entry);
	}

	internal static void EmitOperandRef(CodeWriter writer, RefTable.RefEntry entry)
	{
		// Write out source information
		if (DisplayOptions.TypeDetail)
		{
			IlWriter.WriteSource(writer, entry.sourceId, entry.valueIndex, 0);
		}

		writer.Append(new ResourceName(NameBuilder.FormatMethodName(entry)));
	}

	internal static void EmitCall(CodeWriter writer, EntryTable.EntryRecord entry)
	{
		// Write out source information
		if (DisplayOptions.TypeDetail && !entry.HasFlag32768())
		{
			IlWriter.WriteSource(writer, entry.ReturnKind, entry.Size, entry.Priority);
		}

		NameBuilder.EmitParamName(writer, entry);

		// Write out the spans
		if (DisplayOptions.TypeDetail)
		{
			writer.Append(SyntaxTokens.ParenOpen);

			// Spans are entries Start to Start + Layer - 1 of ParamsTable. The brackets
			// are written even when Layer is 0.
			int count = entry.Layer;
			if (count > 0)
			{
				ArrayList records = ResourceTable.ParamsTable.entries;
				int start = entry.Start;
				for (int index = 0; index < count; index++)
				{
					FlagRecordCollection.FlagRecord record = records[start + index] as FlagRecordCollection.FlagRecord;

					// Add delimitor
					if (index > 0)
						writer.Append(SyntaxTokens.ListSeparatorTrailingSpace);

					IlWriter.WriteSpan(writer, record.Category, record.Length, record.Mode);
				}
			}

			writer.Append(SyntaxTokens.ParenClose);
		}
	}

	internal static void EmitCallSite(CodeWriter writer, ModifierTable.ModifierEntry entry)
	{
		// Write out source information
		if (DisplayOptions.TypeDetail && !entry.IsPublic())
		{
			IlWriter.WriteSource(writer, entry.ValueKind, entry.Offset, 0);
		}

		writer.Append(new ResourceName(NameBuilder.FormatPropertyName(entry)));

		// Write out the spans
		if (DisplayOptions.TypeDetail)
		{
			writer.Append(SyntaxTokens.ParenOpen);

			// Here Rank is the span count and Size is the first index into ParamTypesTable.
			int count = entry.Rank;
			if (count > 0)
			{
				ArrayList records = ResourceTable.ParamTypesTable.entries;
				int start = entry.Size;
				for (int index = 0; index < count; index++)
				{
					DataRecordTable.DataRecord record = records[start + index] as DataRecordTable.DataRecord;

					// Add delimitor
					if (index > 0)
						writer.Append(SyntaxTokens.ListSeparatorTrailingSpace);

					IlWriter.WriteSpan(writer, record.TypeKind, record.TypeRow, 0);
				}
			}

			writer.Append(SyntaxTokens.ParenClose);
		}
	}

	internal static void EmitCallWithAttribute(CodeWriter writer, EntryTable.EntryRecord entry, TableBuilder.MethodEntry type)
	{
		NameBuilder.EmitTypeName(writer, type);
		writer.Append(SyntaxTokens.SyntaxToken13);
		writer.Append(new TypeNameSegment(entry.Node));

		// Write out the spans
		if (DisplayOptions.TypeDetail)
		{
			writer.Append(SyntaxTokens.ParenOpen);

			int count = entry.Layer;
			if (count > 0)
			{
				ArrayList records = ResourceTable.ParamsTable.entries;
				int start = entry.Start;
				for (int index = 0; index < count; index++)
				{
					FlagRecordCollection.FlagRecord record = records[start + index] as FlagRecordCollection.FlagRecord;

					// Add delimitor
					if (index > 0)
						writer.Append(SyntaxTokens.ListSeparatorTrailingSpace);

					IlWriter.WriteSpan(writer, record.Category, record.Length, record.Mode);
				}
			}

			writer.Append(SyntaxTokens.ParenClose);
		}
	}
}

class UintTable : ResourceTable
{
	internal UintTable(RecordContext context) : base(context)
	{
	}

	internal override void WriteTable(Writer writer)
	{
		// The count excludes placeholder slot 0.
		writer.Write(entries.Count - 1);
		for (int index = 1; index < entries.Count; index++)
		{
			UintTable.UintEntry item = entries[index] as UintTable.UintEntry;
			writer.Write(item.Value);
		}
	}

	internal override void ReadTable(InputStream input)
	{
		for (int count = input.ReadInt32(), index = 0; index < count; index++)
		{
			UintTable.UintEntry item = new UintTable.UintEntry();
			item.Value = input.ReadUInt32();
			entries.Add(item);
		}
	}

	internal class UintEntry
	{
		internal uint Value;
	}
}

class RefTable : ResourceTable
{
	internal RefTable(RecordContext context) : base(context)
	{
	}

	internal override void WriteTable(Writer writer)
	{
		writer.Write(entries.Count - 1);
		for (int index = 1; index < entries.Count; index++)
		{
			RefTable.RefEntry item = entries[index] as RefTable.RefEntry;
			// The field order and widths must match ReadTable: int, int, byte, int, byte.
			writer.Write(item.scopeIndex);
			writer.Write(item.nameIndex);
			writer.Write((byte)item.sourceId);
			writer.Write(item.valueIndex);
			writer.Write(item.mode);
		}
	}

	internal override void ReadTable(InputStream input)
	{
		for (int count = input.ReadInt32(), index = 0; index < count; index++)
		{
			RefTable.RefEntry item = new RefTable.RefEntry();
			item.scopeIndex = input.ReadInt32();
			item.nameIndex = input.ReadInt32();
			item.sourceId = (Token)input.ReadByte();
			item.valueIndex = input.ReadInt32();
			item.mode = input.ReadByte();
			entries.Add(item);
		}
	}

	internal class RefEntry
	{
		internal int scopeIndex;
		internal int nameIndex;
		internal Token sourceId;
		internal byte mode;
		internal int valueIndex;

		internal void Emit(NameBuilder builder, bool full)
		{
			builder.Push(AppGlobals.NamePool.GetAt(this.nameIndex));
			(ResourceTable.TypeRefsTable.entries[scopeIndex] as TypeRefTable.TypeRefRow).WriteName(builder, full);
		}
	}
}

class ValueWrapper : DataType
{
	internal DataType Inner;
	internal uint token;

	internal ValueWrapper()
	{
	}

	internal ValueWrapper(DataType existing, uint value)
	{
		this.Inner = existing;
		// The converted token is kept and serialized, not the raw value.
		token = Converter.Resolve(value);
	}

	internal override NodeKind Type
	{
		get { return NodeKind.ValueWrap; }
	}

	internal override bool IsReference
	{
		get { return true; }
	}

	internal override void Emit(CodeWriter writer)
	{
		writer.Append(SyntaxTokens.ParenOpen);
		SessionState.WriteToken(writer, token);
		writer.Append(SyntaxTokens.ParenClose);
		this.Inner.Emit(writer);
	}

	internal override void SerializeBody(Writer writer)
	{
		this.Inner.Serialize(writer);
		writer.Write(token);
	}

	internal override void DeserializeBody(ByteReader reader)
	{
		this.Inner = NodeFactory.ReadType(reader);
		token = reader.ReadUInt32();
	}

	internal override DataType Normalize()
	{
		this.Inner = DecodeState.Simplify(this.Inner);
		this.Inner = this.Inner.Normalize();
		return this;
	}
}

abstract partial class BranchBase
{
	internal int offset;
	internal Owner owner;
	internal ArrayList sources;
	internal short refCount;
	internal short slot;

	internal bool IsReferenced
	{
		get { return refCount > 0; }
	}

	internal virtual bool CanFallThrough
	{
		get { return true; }
	}

	internal virtual bool CanBreak
	{
		get { return true; }
	}

	internal void Unlink(BranchBase source)
	{
		sources.Remove(source);
		// The count drops even if the source was not in the list.
		refCount--;
	}

	internal virtual void EmitJump(CodeWriter writer)
	{
	}

	internal virtual void SetBranch(CodeNode node)
	{
	}
}

class JumpBranch : BranchBase
{
	internal ushort targetOffset;

	internal JumpBranch(int offset, Owner owner, ushort target)
	{
		this.offset = offset;
		this.owner = owner;
		this.targetOffset = target;
	}

	internal override void EmitJump(CodeWriter writer)
	{
		// The base offset is Start - 1 unless flag 16 or 32768 is set. For example, Start 10 with
		// target 3 gives index 12, or 13 with either flag set.
		int index = AppGlobals.CurrentMethod.Start + this.targetOffset - (AppGlobals.CurrentMethod.IsStatic() || AppGlobals.CurrentMethod.HasFlag32768() ? 0 : 1);
		FlagRecordCollection.FlagRecord record = ResourceTable.ParamsTable.entries[index] as FlagRecordCollection.FlagRecord;
		writer.Append(new ResourceName(AppGlobals.NamePool.GetAt(record.Offset)));
	}
}
