/// <summary>
/// The third scope of the F3 analysis (Alt+F3): passes 2, 0, as RestartCommand passes 2, 1 for F2.
/// </summary>
internal class UsedByInModuleCommand : PermissionCommand
{
    internal override void Execute(object parameter)
    {
        ValidationHelper.ListReferences(2, 0);
    }
}
