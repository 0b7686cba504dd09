using System.Collections;

internal partial class StackTracker
{
  /// <summary>
  /// Builds a node for each config in the current cache, storing it on the config and in a fresh
  /// Pending list. A null list leaves Pending untouched.
  /// </summary>
  internal static void BuildNodes()
  {
    ArrayList configs = CacheRegistry.Current.ddt;
    if (configs != null)
    {
      CacheRegistry.Pending = new ArrayList ();
      for (int i = 0; i < configs.Count; i ++)
      {
        Config config = configs[i] as Config;
        CodeNode node = _1(config);
        config.Node = node;
        CacheRegistry.Pending.Add(node);
      }
    }
  }
  /// <summary>
  /// Follows first children down to a leaf, marks its ddq item empty, and advances ddq.
  /// </summary>
  private static void MarkFirst(Config config)
  {
    if (config.ddt == null)
    {
      CacheRegistry.Items[config.ddq].isEmpty = true;
      config.ddq ++;
    }
    else
      MarkFirst(config.ddt[0] as Config);
  }
  private static void MigrateLast(Config config)
  {
    if (config.ddt != null)
      MigrateLast(config.ddt[config.ddt.Count - 1] as Config);
    else
      CacheRegistry.Items[config.ddr] = ((CodeNode)(((Container2) CacheRegistry.Items[config.ddr]))).Migrate();
  }
  /// <summary>
  /// Takes the value of the leftmost leaf's front item and consumes that item by marking it empty
  /// and advancing ddq.
  /// </summary>
  private static DataType TakeFirst(Config config)
  {
    if (config.ddt != null)
      return TakeFirst(config.ddt[0] as Config);
    _196 first = (_196) CacheRegistry.Items[config.ddq];
    DataType value = first._1();
    CacheRegistry.Items[config.ddq].isEmpty = true;
    config.ddq ++;
    return value;
  }
  /// <summary>
  /// Reads the item just before ddr from the rightmost leaf and replaces it with its _2 result.
  /// count is not used here.
  /// </summary>
  private static DataType TakeLast(Config config, int count)
  {
    if (config.ddt != null)
      return TakeLast(config.ddt[config.ddt.Count - 1] as Config, count);
    _196 last = (_196) CacheRegistry.Items[config.ddr - 1];
    DataType value = last._1();
    CacheRegistry.Items[config.ddr - 1] = last._2();
    return value;
  }
  /// <summary>
  /// Removes count-1 items from the top of the rightmost leaf, migrates the item below them, and
  /// lowers ddr to match. With ddr 10 and count 3 it removes 10 and 9, migrates 8, and ddr becomes
  /// 8.
  /// </summary>
  private static DataType MergeLast(Config config, int count)
  {
    if (config.ddt != null)
      return MergeLast(config.ddt[config.ddt.Count - 1] as Config, count);
    for (int i = 0; i < count - 1; i ++)
    {
      CodeNode e = CacheRegistry.Items[config.ddr - i];
      e.Parent.RemoveChild(e);
      e.isEmpty = true;
    }
    CacheRegistry.Items[config.ddr - count + 1] = ((SelectedEntry) CacheRegistry.Items[config.ddr - count + 1]).Migrate();
    config.ddr -= count - 1;
    return null;
  }

  /// <summary>
  /// Builds the statement node of one scope from its statements (leaf) or its sub-scopes.
  /// </summary>
  private static CodeNode _1(Config config)
  {
    throw new System.NotImplementedException();
  }
}
