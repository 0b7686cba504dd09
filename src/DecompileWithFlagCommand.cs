/// <summary>
/// Compiles the selection with OptionFlag19 set only for this call. If Compile throws, the flag
/// stays set.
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
      CodeWriter txt = MethodCompiler.Compile(selected, true);
      CommandHub.AddNodeWithFlags(txt, selected, MethodCompiler.root.Name, Mode.ClassTile, Options.Listing);
      DisplayOptions.OptionFlag19 = false;
    }
  }
}
