/// <summary>
/// A permission command that ignores its parameter and calls ValidationHelper.ListReferences(1, 0).
/// </summary>
internal class CheckCommand : PermissionCommand {
    internal override void Execute(object parameter) {
	ValidationHelper.ListReferences(1, 0);
    }
}
