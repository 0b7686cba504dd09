/// <summary>
/// Tree view whose horizontal scroll bar is hidden when its layout is first set up, where Enter
/// goes to the registered key handler, and where a right click opens the tree node menu.
/// </summary>
internal class ContextMenuTreeView : System.Windows.Forms.TreeView {
	/// <summary>
	/// Multicast delegate built up by AddHandler and reduced by RemoveHandler; PreProcessMessage
	/// invokes it when Enter is pressed.
	/// </summary>
	private TreeKeyHandler keyHandler;
	[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "ShowScrollBar")]
	private static extern bool ShowScrollBar(System.IntPtr handle, int bar, bool show);
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	internal void AddHandler(TreeKeyHandler handler) {
		this.keyHandler += handler;
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	internal void RemoveHandler(TreeKeyHandler handler) {
		this.keyHandler -= handler;
	}
	protected override void InitLayout() {
		base.InitLayout();
		// Bar 0 is SB_HORZ, so only the horizontal scroll bar is hidden; reading Handle here makes
		// sure the window handle exists.
		ShowScrollBar(base.Handle, 0, false);
	}
	public override bool PreProcessMessage(ref System.Windows.Forms.Message message) {
		// Message 256 is WM_KEYDOWN; returning true marks Enter as handled, so neither the base
		// method nor the tree's own Enter processing sees it.
		if (message.Msg == 256 && (int)message.WParam == (int)System.Windows.Forms.Keys.Enter) {
			this.keyHandler.Invoke(this, System.Windows.Forms.Keys.Enter);
			return true;
		}
		return base.PreProcessMessage(ref message);
	}
	internal ContextMenuTreeView() {
		base.MouseUp += this.HandleMouseUp;
	}
	private void HandleMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
		if (e.Button == System.Windows.Forms.MouseButtons.Right) {
			System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;
			System.Drawing.Point point = new System.Drawing.Point(e.X, e.Y);
			// The menu is updated with whether a tree node item was under the pointer, then shown
			// at that point in screen coordinates, so a right click on empty space still opens it.
			ContextMenus.UpdateTreeNodeMenu(this.SelectNodeAt(point));
			ContextMenus.TreeNodeMenu.TrackPopup(control.PointToScreen(point));
		}
	}
	private bool SelectNodeAt(System.Drawing.Point point) {
		// Only a ModuleTree.TreeNodeItem selects anything; any other node, or no node, returns
		// false.
		ModuleTree.TreeNodeItem node = base.GetNodeAt(point) as ModuleTree.TreeNodeItem;
		if (node == null) {
			return false;
		}
		AppGlobals.Select(node.Item);
		return true;
	}
}
