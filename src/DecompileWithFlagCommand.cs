/// <summary>
/// Compiles the selection with SkipMethodBodies set only for this call, even if Compile throws.
/// </summary>
internal class DecompileWithFlagCommand : LoadedStateGuard
{
  internal override void Execute(object parameter)
  {
    if (CommandHub.IsEmpty()) return;
    TreeItem selected = AppGlobals.SelectedItem;
    if (selected.IsPersistent)
    {
      DisplayOptions.SkipMethodBodies = true;
      try
      {
        CodeWriter code = MethodCompiler.Compile(selected, true);
        CommandHub.AddNodeWithFlags(code, selected, MethodCompiler.root.Name, Mode.ClassCode, Options.Listing);
      }
      finally
      {
        DisplayOptions.SkipMethodBodies = false;
      }
    }
  }
}
