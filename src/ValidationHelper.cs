using System.Collections;

internal class ValidationHelper
{
	/// <summary>
	/// The F3 and F2 searches over the selected member, decompiling the methods they visit. scope
	/// picks the part of the tree searched: 0 the member's type, 1 its namespace, 2 the whole
	/// module. kind 0 lists the methods in that part whose code refers to the member; kind 1 lists
	/// the members in that part that the member's own code refers to. The list opens in a tab.
	/// </summary>
	internal static void ListReferences(int scope, int kind)
	{
		if (CommandHub.IsEmpty())
		{
			return;
		}
		TreeItem target = AppGlobals.SelectedItem;
		if (!target.IsRelevant)
		{
			return;
		}
		TreeItem root = ControlHelper.FindTopParent(target);
		if (scope == 1)
		{
			root = root.Parent;
		}
		else if (scope == 2)
		{
			root = target.Scope;
		}
		ArrayList found = new ArrayList();
		ArrayList entries = ResourceTable.MethodDefsTable.entries;
		if (kind == 0)
		{
			for (int i = 1; i < entries.Count; i++)
			{
				EntryTable.EntryRecord entry = entries[i] as EntryTable.EntryRecord;
				TreeItem item = entry.Node;
				// The member's own code names it in its declaration, so it is left out.
				if (item != null && item != target && IsUnder(item, root) && References(item, entry).Contains(target))
				{
					found.Add(item);
				}
			}
		}
		else
		{
			EntryTable.EntryRecord targetEntry = null;
			for (int i = 1; i < entries.Count; i++)
			{
				EntryTable.EntryRecord entry = entries[i] as EntryTable.EntryRecord;
				if (entry.Node == target)
				{
					targetEntry = entry;
					break;
				}
			}
			ArrayList used = References(target, targetEntry);
			for (int i = 0; i < used.Count; i++)
			{
				TreeItem item = used[i] as TreeItem;
				if (item != target && IsUnder(item, root) && !found.Contains(item))
				{
					found.Add(item);
				}
			}
		}
		CodeWriter writer = new CodeWriter();
		for (int i = 0; i < found.Count; i++)
		{
			TreeItem item = found[i] as TreeItem;
			writer.StartLine(new ResourceName(item.Parent.Name + "." + item.GetDisplayName()));
		}
		writer.NewLine();
		CommandHub.AddNode(writer, target, target.Name, Options.Listing);
	}

	/// <summary>
	/// The tree items named in the item's code, decompiling its entry first when needed. A method
	/// that fails to decompile or emit names nothing.
	/// </summary>
	private static ArrayList References(TreeItem item, EntryTable.EntryRecord entry)
	{
		ArrayList items = new ArrayList();
		try
		{
			if (entry != null)
			{
				DecompileIfNeeded(entry);
			}
			CodeWriter writer = new CodeWriter();
			item.EmitExit(writer);
			for (int line = 0; line < writer.Count; line++)
			{
				TextBuilderList segments = writer[line];
				for (int i = 0; i < segments.Count(); i++)
				{
					NamedSegment segment = segments.GetItem(i) as NamedSegment;
					if (segment != null && !items.Contains(segment.Item))
					{
						items.Add(segment.Item);
					}
				}
			}
		}
		catch
		{
		}
		return items;
	}

	private static bool IsUnder(TreeItem item, TreeItem root)
	{
		for (TreeItem current = item; current != null; current = current.Parent)
		{
			if (current == root)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Entries without flag 8192 are handed to the node factory.
	/// </summary>
	private static void DecompileIfNeeded(EntryTable.EntryRecord entry)
	{
		if (!entry.IsDeferred())
		{
			NodeFactory.Decompile(entry);
		}
	}
}
