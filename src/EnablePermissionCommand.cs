/// <summary>
/// Command whose Execute ignores its parameter and calls ValidationHelper.ListReferences with 1 and
/// 1.
/// </summary>
internal class EnablePermissionCommand : PermissionCommand
{
    internal override void Execute(object parameter)
    {
        ValidationHelper.ListReferences(1, 1);
    }
}
