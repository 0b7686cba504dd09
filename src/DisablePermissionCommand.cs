/// <summary>
/// Command whose Execute ignores its parameter and calls ValidationHelper.ListReferences with 0 and
/// 0.
/// </summary>
internal class DisablePermissionCommand : PermissionCommand
{
    internal override void Execute(object parameter)
    {
        ValidationHelper.ListReferences(0, 0);
    }
}
