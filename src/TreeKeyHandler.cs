using System.Windows.Forms;

/// <summary>
/// Called by ContextMenuTreeView for the keys it hands on.
/// </summary>
internal delegate void TreeKeyHandler(object sender, Keys key);
