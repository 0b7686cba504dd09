/// <summary>
/// Compiles the selection with OptionFlag19 set only for this call, even if Compile throws.
/// </summary>
internal class DecompileWithFlagCommand : LoadedStateGuard
{
  internal override void Execute(object x)
  {
    if (CommandHub.IsEmpty()) return;
    TreeItem selected = AppGlobals.ActiveView;
    if (selected.IsPersistent)
    {
      DisplayOptions.OptionFlag19 = true;
      try
      {
        CodeWriter txt = MethodCompiler.Compile(selected, true);
        CommandHub.AddNodeWithFlags(txt, selected, MethodCompiler.root.Name, Mode.ClassTile, Options.Listing);
      }
      finally
      {
        DisplayOptions.OptionFlag19 = false;
      }
    }
  }
}
