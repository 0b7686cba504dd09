/*
 * Keeps one table of member names per type definition, built once and stored in the definition's
 * Attributes. UpdateCache finds the definition that owns a record and makes its table current; it
 * remembers the owner, so repeated calls for the same owner do no work. EnsureNames fills a
 * definition's table ahead of time. GetMemberTarget and ResolveTarget return their target
 * unchanged.
 */
using System.Collections;

internal class MemberNameCache
{

  #region internal

  internal static TableBuilder.MethodEntry FindOwner(EntryTable.EntryRecord record)
  {
    TreeItem parent = ((RecordItem)record).Node.Parent;
    while (parent != null)
    {
      // Static definition nodes are passed over, so the record's node must have a non-static
      // DefinitionNode somewhere above it.
      if (parent is DefinitionNode && !parent.IsStatic) break;
      parent = parent.Parent;
    }
    return (parent as DefinitionNode).Definition;
  }

  internal static void UpdateCache(EntryTable.EntryRecord record)
  {
    TreeItem parent = ((RecordItem)record).Node.Parent;
    // Unlike FindOwner, this takes the nearest DefinitionNode whether it is static or not.
    while (!(parent is DefinitionNode))
      parent = parent.Parent;
    TableBuilder.MethodEntry owner = (parent as DefinitionNode).Definition;
    if (owner != currentOwner)
    {
      currentOwner = owner;
      if (owner.Attributes != null)
      {
        currentNames = owner.Attributes;
        return;
      }
      // Read-only and selectable definitions gather names from their children, as in EnsureNames.
      // Any other definition gets an empty table.
      if (parent.IsReadOnly || parent.IsSelectable)
        currentNames = BuildNameTable(parent.Children);
      else
        currentNames = new Hashtable ();
      owner.Attributes = currentNames;
    }
  }

  internal static void EnsureNames(TableBuilder.MethodEntry definition)
  {
    if (definition.Attributes == null)
    {
      // Clearing currentOwner makes the next UpdateCache look up its owner's table again rather
      // than keep the one it used last.
      currentOwner = null;
      Hashtable names;
      TreeItem item = ((RecordItem)definition).Node;
      if (item.IsReadOnly || item.IsSelectable)
        names = BuildNameTable(item.Children);
      else
        names = new Hashtable ();
      definition.Attributes = names;
    }
  }

  /// <summary>
  /// The object a member is reached through. The member's owner keeps its names in the cache
  /// (EnsureNames); the target itself is kept as it is.
  /// </summary>
  internal static DataType GetMemberTarget(DataType target, uint y)
  {
    return target;
  }

  internal static DataType ResolveTarget(DataType target, uint y)
  {
    return GetMemberTarget(target, y);
  }

  #endregion

  #region private
  /// <summary>
  /// Collects names two levels deep, each item and its direct children. A repeated name is stored
  /// once with a null value, so items A (children B and A) and C give A, B and C.
  /// </summary>
  private static Hashtable BuildNameTable(TypeList items)
  {
    Hashtable names = new Hashtable ();
    for (int i = 0; i < items.Count(); i ++)
    {
      TreeItem item = items.GetItem(i);
      string name = item.Name;
      if (!names.ContainsKey (name))
        names.Add (name, null);
      if (item.Children.Count() > 0)
      {
        TypeList children = item.Children;
        for (int j = 0; j < children.Count(); j ++)
        {
          name = children.GetItem(j).Name;
          if (!names.ContainsKey (name))
            names.Add (name, null);
        }
      }
    }
    return names;
  }

  private static Hashtable currentNames = null;
  private static TableBuilder.MethodEntry currentOwner = null;
  #endregion
}
