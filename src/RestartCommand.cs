/// <summary>
/// Runs ValidationHelper._1 with arguments 2 and 1.
/// </summary>
internal class RestartCommand : PermissionCommand
{
  internal override void Execute(object x)
  {
    ValidationHelper._1(2, 1);
  }
}
