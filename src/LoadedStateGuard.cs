/// <summary>
/// A command that is available only when CommandHub is not empty and the selected item reports
/// IsPersistent.
/// </summary>
class LoadedStateGuard : CommandBase
{
    protected override bool IsAvailable
    {
        get
        {
            return !CommandHub.IsEmpty() && AppGlobals.SelectedItem.IsPersistent;
        }
    }
}
