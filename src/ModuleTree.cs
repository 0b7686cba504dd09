using System;
using System.Drawing;
using System.Windows.Forms;


/// <summary>
/// The disassembler tree.
/// </summary>
internal class ModuleTree
{ 
	/// <summary>
	/// Static, so constructing a second navigator replaces the shared tree view.
	/// </summary>
	internal static ContextMenuTreeView treeView;

	/// <summary>
	/// Constructor.
	/// </summary>
	internal ModuleTree()
	{
		treeView = new ContextMenuTreeView();

        treeView.TabIndex = 0;
		treeView.BorderStyle = BorderStyle.None;
        treeView.HotTracking = true;
        treeView.ImageIndex = -1;
        treeView.SelectedImageIndex = -1;
      
        treeView.Location = new System.Drawing.Point(0, 0);
        treeView.Size = new System.Drawing.Size(272, 317);
        treeView.AfterSelect += new TreeViewEventHandler(this.OnAfterSelect);
        
        treeView.AddHandler(new TreeKeyHandler(this.OnKey));
        treeView.DoubleClick += new EventHandler(this.OnDoubleClick);
    }

    private void OnAfterSelect(object sender, TreeViewEventArgs e)
	{
		TreeItem item = (e.Node as TreeNodeItem).Item;
        AppGlobals.SetActiveView(item);

        if (DisplayOptions.AutoDecompile)
        {
            // SameWindow is forced on only during automatic display, then restored. The command
            // must not throw, or the old value is lost.
            bool sameWindow = DisplayOptions.SameWindow;
            DisplayOptions.SameWindow = true;

            if (item.IsRelevant)
            {
                CommandBase.DecompileMethod.Run();
            }

            DisplayOptions.SameWindow = sameWindow;
        }
    }
   
    private void OnKey(object sender, KeyEventArgs e)
    {
        // Enter commits pending edits. It is marked handled so the tree does not process the key
        // again.
        if (e.KeyCode == Keys.Enter)
        {
            CommandHub.DecompileActiveOnce();
            e.Handled = true;
        }
    }

    private void OnKey(object sender, Keys key)
    {
        CommandHub.DecompileActiveOnce();
    }
        
    private void OnDoubleClick(object sender, EventArgs e)
    {
        CommandHub.DecompileActiveOnce();
    }

    internal class TreeNodeItem : TreeNode
	{
		internal TreeItem           Item;
		/// <summary>
		/// Shared placeholder node bound to an empty symbol.
		/// </summary>
		internal static TreeNodeItem  searchNode = new TreeNodeItem(new ObjectSymbol());

		/// <summary>
        /// Bind a node to the code object.
        /// </summary>
		internal TreeNodeItem(TreeItem item)
		{
            this.Item = item;
            Text = item.GetDisplayName();
		}
	}
}
