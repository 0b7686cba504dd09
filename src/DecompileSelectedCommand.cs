internal partial class DecompileSelectedCommand : LoadedStateGuard
{
  internal override void Execute(object x)
  {
    if (CommandHub.IsEmpty()) return;
    TreeItem blockClass = AppGlobals.SelectedItem;
    if (blockClass.IsPersistent)
    {
      TreeItem block = ControlHelper.FindTopParent(blockClass);
      // Clears the queue before EnqueueMethods fills it for the top-level block, so work left over
      // from an earlier run is dropped. ProcessRemaining then runs the rest.
      DecompileQueue.ClearQueue();
      EnqueueMethods(block);
      DecompileQueue.ProcessRemaining();
      ShowDecompiled(blockClass);
    }
  }
  #region private
  /// <summary>
  /// Queues the method records of the item and of everything below it: its methods, the accessors
  /// of its properties and events, and its nested types.
  /// </summary>
  private void EnqueueMethods(TreeItem block)
  {
    ModelNode method = block as ModelNode;
    if (method != null)
      DecompileQueue.Enqueue(method.Definition);
    EntryItem entry = block as EntryItem;
    if (entry != null)
      DecompileQueue.Enqueue(entry.symbol);
    TypeList children = block.Children;
    for (int i = 0; i < children.Count(); i++)
      EnqueueMethods(children.GetItem(i));
  }

  private void ShowDecompiled(TreeItem blockClass)
  {
    CodeWriter text = MethodCompiler.Compile(blockClass, true);
    CommandHub.AddNodeWithFlags(text, blockClass, MethodCompiler.root.Name, Mode.ClassCode, Options.None);
  }
  #endregion
}
