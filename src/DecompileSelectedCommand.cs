internal partial class DecompileSelectedCommand : LoadedStateGuard
{
  internal override void Execute(object parameter)
  {
    if (CommandHub.IsEmpty()) return;
    TreeItem selected = AppGlobals.SelectedItem;
    if (selected.IsPersistent)
    {
      TreeItem topItem = ControlHelper.FindTopParent(selected);
      // Clears the queue before EnqueueMethods fills it for the top-level block, so work left over
      // from an earlier run is dropped. ProcessRemaining then runs the rest.
      DecompileQueue.ClearQueue();
      EnqueueMethods(topItem);
      DecompileQueue.ProcessRemaining();
      ShowDecompiled(selected);
    }
  }
  #region private
  /// <summary>
  /// Queues the method records of the item and of everything below it: its methods, the accessors
  /// of its properties and events, and its nested types.
  /// </summary>
  private void EnqueueMethods(TreeItem item)
  {
    ModelNode method = item as ModelNode;
    if (method != null)
      DecompileQueue.Enqueue(method.Definition);
    EntryItem entry = item as EntryItem;
    if (entry != null)
      DecompileQueue.Enqueue(entry.symbol);
    TypeList children = item.Children;
    for (int i = 0; i < children.Count(); i++)
      EnqueueMethods(children.GetItem(i));
  }

  private void ShowDecompiled(TreeItem item)
  {
    CodeWriter text = MethodCompiler.Compile(item, true);
    CommandHub.AddNodeWithFlags(text, item, MethodCompiler.root.Name, Mode.ClassCode, Options.None);
  }
  #endregion
}
