/// <summary>
/// Runs ValidationHelper.ListReferences with scope 2 and kind 1.
/// </summary>
internal class RestartCommand : PermissionCommand
{
  internal override void Execute(object parameter)
  {
    ValidationHelper.ListReferences(2, 1);
  }
}
