internal partial class DecompileSelectedCommand : LoadedStateGuard
{
  internal override void Execute(object x)
  {
    if (CommandHub.IsEmpty()) return;
    TreeItem blockClass = AppGlobals.sr;
    if (blockClass.IsPersistent)
    {
      TreeItem block = ControlHelper.FindTopParent(blockClass);
      // Clears the queue before _1 fills it for the top-level block, so work left over from an
      // earlier run is dropped. ProcessRemaining then runs the rest.
      DecompileQueue.ClearQueue();
      _1(block);
      DecompileQueue.ProcessRemaining();
      ShowDecompiled(blockClass);
    }
  }
  #region private
  private void ShowDecompiled(TreeItem blockClass)
  {
    CodeWriter text = MethodCompiler.Compile(blockClass, true);
    CommandHub.AddNodeWithFlags(text, blockClass, MethodCompiler.root.Name, Mode.ClassTile, Options.None);
  }
  #endregion
}
