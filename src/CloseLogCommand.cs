/// <summary>
/// Closes the log window. The command is always enabled.
/// </summary>
internal class CloseLogCommand : AlwaysEnabledCommand
{
  internal override void Execute(object x)
  {
    Resources2.ImageCatalog.Close();
  }
}
