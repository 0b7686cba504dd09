using System.Collections;

internal class MemberNameCache
{

  #region internal

  /// <summary>
  /// Walks up from the record's tree item to the nearest non-static DefinitionNode. Nothing stops
  /// the loop before the root, so a record with no such ancestor ends with parent null at the
  /// return.
  /// </summary>
  internal static TableBuilder.au FindOwner(EntryTable.EntryRecord x)
  {
    TreeItem parent = ((RecordItem)x)._1.Parent;
    while (parent != null)
    {
      if (parent is DefinitionNode && !parent.IsStatic) break;
      parent = parent.Parent;
    }
    return (parent as DefinitionNode).Definition;
  }

  /// <summary>
  /// Points currentNames at the name table of the record's enclosing definition. The table is built
  /// only once per owner and stored on it in bwo, so later calls reuse it.
  /// </summary>
  internal static void UpdateCache(EntryTable.EntryRecord x)
  {
    TreeItem parent = ((RecordItem)x)._1.Parent;
    while (!(parent is DefinitionNode))
      parent = parent.Parent;
    TableBuilder.au owner = (parent as DefinitionNode).Definition;
    // Switching is skipped while the owner stays the same, so runs of records from one definition
    // cost a single comparison.
    if (owner != currentOwner)
    {
      currentOwner = owner;
      if (owner.bwo != null)
      {
        currentNames = owner.bwo;
        return;
      }
      // Only read-only definitions gather names from their children. Any other definition gets an
      // empty table.
      if (parent.IsReadOnly)
        currentNames = BuildNameTable(parent.Children);
      else
        currentNames = new Hashtable ();
      owner.bwo = currentNames;
    }
  }

  /// <summary>
  /// Builds the name table for a definition that has none yet. It clears currentOwner so the next
  /// UpdateCache call reselects the table and does not keep a stale one.
  /// </summary>
  internal static void EnsureNames(TableBuilder.au x)
  {
    if (x.bwo == null)
    {
      currentOwner = null;
      Hashtable ht;
      TreeItem item = ((RecordItem)x)._1;
      if (item.IsReadOnly || item.IsSelectable)
        ht = BuildNameTable(item.Children);
      else
        ht = new Hashtable ();
      x.bwo = ht;
    }
  }

  #endregion

  #region private
  /// <summary>
  /// Collects the names of the items and of their direct children as keys with null values.
  /// Duplicates are skipped, so the same name can occur at both levels.
  /// </summary>
  private static Hashtable BuildNameTable(TypeList x)
  {
    Hashtable ht = new Hashtable ();
    for (int i = 0; i < x._1(); i ++)
    {
      TreeItem obj = x._1(i);
      string name = obj.Name;
      if (!ht.ContainsKey (name))
        ht.Add (name, null);
      if (obj.Children._1() > 0)
      {
        TypeList oc = obj.Children;
        for (int j = 0; j < oc._1(); j ++)
        {
          name = oc._1(j).Name;
          if (!ht.ContainsKey (name))
            ht.Add (name, null);
        }
      }
    }
    return ht;
  }

  private static Hashtable currentNames = null;
  private static TableBuilder.au currentOwner = null;
  #endregion
}
