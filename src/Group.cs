/*
 * Keeps a list of Item handlers for one tree item, built from an ItemFactory and that parent item.
 * Handlers returns the live list itself, so callers see later changes.
 */
using System.Collections;
using System.Windows.Forms;

class Group
{
	[System.Runtime.CompilerServices.SpecialName]
	internal ArrayList Handlers() { return handlers; }

	private ArrayList handlers = new ArrayList ();

	internal Group(ItemFactory source, TreeItem parentItem)
	{
		factory = source; owner = parentItem;
	}

	internal void AddHandler(Item item)
	{
		handlers.Add (item);
	}

	internal void RemoveHandler(Item item)
	{
		handlers.Remove (item);
	}

	private ItemFactory factory = null; private TreeItem owner = null;
}
