using System.Collections;

internal partial class StackTracker
{
  /// <summary>
  /// Builds a node for each config in the current cache, storing it on the config and in a fresh
  /// Pending list. A null list leaves Pending untouched.
  /// </summary>
  internal static void BuildNodes()
  {
    ArrayList configs = CacheRegistry.Current.SubScopes;
    if (configs != null)
    {
      CacheRegistry.Pending = new ArrayList ();
      for (int i = 0; i < configs.Count; i ++)
      {
        Config config = configs[i] as Config;
        CodeNode node = BuildScopeNode(config);
        config.Node = node;
        CacheRegistry.Pending.Add(node);
      }
    }
  }
  /// <summary>
  /// Follows first children down to a leaf, marks its First item empty, and advances First.
  /// </summary>
  private static void MarkFirst(Config config)
  {
    if (config.SubScopes == null)
    {
      CacheRegistry.Items[config.First].isEmpty = true;
      config.First ++;
    }
    else
      MarkFirst(config.SubScopes[0] as Config);
  }
  private static void MigrateLast(Config config)
  {
    if (config.SubScopes != null)
      MigrateLast(config.SubScopes[config.SubScopes.Count - 1] as Config);
    else
      CacheRegistry.Items[config.Last] = ((CodeNode)(((GotoStatement) CacheRegistry.Items[config.Last]))).Migrate();
  }
  /// <summary>
  /// Takes the value of the leftmost leaf's front item and consumes that item by marking it empty
  /// and advancing First.
  /// </summary>
  private static DataType TakeFirst(Config config)
  {
    if (config.SubScopes != null)
      return TakeFirst(config.SubScopes[0] as Config);
    StackValueStatement first = (StackValueStatement) CacheRegistry.Items[config.First];
    DataType value = first.GetValue();
    CacheRegistry.Items[config.First].isEmpty = true;
    config.First ++;
    return value;
  }
  /// <summary>
  /// Reads the item just before Last from the rightmost leaf and replaces it with its LeavePlaceholder result.
  /// count is not used here.
  /// </summary>
  private static DataType TakeLast(Config config, int count)
  {
    if (config.SubScopes != null)
      return TakeLast(config.SubScopes[config.SubScopes.Count - 1] as Config, count);
    StackValueStatement last = (StackValueStatement) CacheRegistry.Items[config.Last - 1];
    DataType value = last.GetValue();
    CacheRegistry.Items[config.Last - 1] = last.LeavePlaceholder();
    return value;
  }
  /// <summary>
  /// Removes count-1 items from the top of the rightmost leaf, migrates the item below them, and
  /// lowers Last to match. With Last 10 and count 3 it removes 10 and 9, migrates 8, and Last becomes
  /// 8.
  /// </summary>
  private static DataType MergeLast(Config config, int count)
  {
    if (config.SubScopes != null)
      return MergeLast(config.SubScopes[config.SubScopes.Count - 1] as Config, count);
    for (int i = 0; i < count - 1; i ++)
    {
      CodeNode node = CacheRegistry.Items[config.Last - i];
      node.Parent.RemoveChild(node);
      node.isEmpty = true;
    }
    CacheRegistry.Items[config.Last - count + 1] = ((SelectedEntry) CacheRegistry.Items[config.Last - count + 1]).Migrate();
    config.Last -= count - 1;
    return null;
  }

  /// <summary>
  /// Builds the statement node of one scope from its statements (leaf) or its sub-scopes: a try,
  /// a catch (its type, and the variable the caught exception is stored in, taken from the
  /// handler's first statement), a finally, or a plain list that RegistryRefresher later puts in
  /// place of the node.
  /// </summary>
  private static CodeNode BuildScopeNode(Config config)
  {
    CodeNode node;
    if (config.Kind == (int)RangeOwner.Try)
      node = new TryBlockNode ();
    else if (config.Kind == (int)RangeOwner.Finally || (config.Kind == (int)RangeOwner.Handler && config.Group.Flags == LayoutBuilder.FinallyHandler))
      node = new GroupNode ();
    else if (config.Kind == (int)RangeOwner.Handler && config.Group.Flags == LayoutBuilder.CatchHandler)
    {
      ContainerNode handler = new ContainerNode ();
      handler.Position = config.Group.Offset;
      if (!config.IsEmpty && FirstItem(config) is StackValueStatement)
      {
        IndexNode variable = TakeFirst(config) as IndexNode;
        if (variable != null)
        {
          handler.HasExtra = true;
          handler.ExtraValue = variable.Value;
          // The catch declares its variable under a name of its own (e, or e0, e1 ... when there
          // are several, Constants.RenamePendingEntry).
          Constants.AssignUniqueName(variable.Value);
        }
      }
      node = handler;
    }
    else if (config.Kind == (int)RangeOwner.None)
      node = new ListNode ();
    else
      // Filters are not rebuilt.
      throw new DecompileException ();
    if (config.SubScopes == null)
    {
      for (int i = config.First; !config.IsEmpty && i <= config.Last; i ++)
        node.AddSubNode(CacheRegistry.Items[i]);
    }
    else
    {
      for (int i = 0; i < config.SubScopes.Count; i ++)
      {
        Config child = config.SubScopes[i] as Config;
        if (!child.IsEmpty || child.Kind != (int)RangeOwner.None)
          node.AddSubNode(BuildScopeNode(child));
      }
    }
    if (config.Kind != (int)RangeOwner.None)
      DropLastLeave(config);
    return node;
  }

  private static CodeNode FirstItem(Config config)
  {
    if (config.SubScopes != null)
      return FirstItem(config.SubScopes[0] as Config);
    return CacheRegistry.Items[config.First];
  }

  /// <summary>
  /// The jump that ends a try or handler block and goes to the statement after the whole try
  /// statement is left out (marked empty): the block ends there anyway.
  /// </summary>
  private static void DropLastLeave(Config config)
  {
    int end = EndOfStatement(CacheRegistry.Current, config);
    Config last = config;
    while (last.SubScopes != null)
      last = last.SubScopes[last.SubScopes.Count - 1] as Config;
    if (last.IsEmpty || last.Last < 0)
      return;
    GotoStatement jump = CacheRegistry.Items[last.Last] as GotoStatement;
    if (jump != null && jump.inner != null && jump.inner.stamp == end && end < CacheRegistry.Items.Length && CacheRegistry.Items[end] == jump.inner)
      jump.isEmpty = true;
  }

  /// <summary>
  /// The index of the first statement after the try statement that config is part of (its try
  /// block followed by its handlers); -1 when config is not found under scope.
  /// </summary>
  private static int EndOfStatement(Config scope, Config config)
  {
    if (scope.SubScopes == null)
      return -1;
    for (int i = 0; i < scope.SubScopes.Count; i ++)
    {
      if (scope.SubScopes[i] == config)
      {
        int last = i;
        while (last + 1 < scope.SubScopes.Count && (scope.SubScopes[last + 1] as Config).Kind == (int)RangeOwner.Handler)
          last ++;
        return (scope.SubScopes[last] as Config).High + 1;
      }
      int found = EndOfStatement(scope.SubScopes[i] as Config, config);
      if (found != -1)
        return found;
    }
    return -1;
  }
}
