using System.Collections;

/// <summary>
/// Per-module table of the Group of each tree item, plus a flag per item that
/// CommandHub.DecompileActiveOnce sets once the item's code has been shown.
/// </summary>
internal class ItemCache
{
    private Hashtable groups = new Hashtable();

    private Hashtable shown = new Hashtable();

    internal ItemCache()
    {
    }

    internal void Add(TreeItem item, Group group)
    {
        groups.Add(item, group);
    }

    internal bool Contains(TreeItem item)
    {
        return groups.Contains(item);
    }

    internal Group Get(TreeItem item)
    {
        return groups[item] as Group;
    }

    /// <summary>
    /// Returns whether the item's flag was set; passing true sets it.
    /// </summary>
    internal bool WasShown(TreeItem item, bool markShown)
    {
        bool wasSet = shown.Contains(item);
        if (markShown && !wasSet)
        {
            shown.Add(item, true);
        }
        return wasSet;
    }

    /// <summary>
    /// The groups, keyed by tree item.
    /// </summary>
    internal Hashtable GetGroups()
    {
        return groups;
    }

    internal void Clear()
    {
        groups.Clear();
        shown.Clear();
    }
}
