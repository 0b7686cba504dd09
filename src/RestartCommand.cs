/// <summary>
/// Runs ValidationHelper.Validate with arguments 2 and 1.
/// </summary>
internal class RestartCommand : PermissionCommand
{
  internal override void Execute(object x)
  {
    ValidationHelper.ListReferences(2, 1);
  }
}
