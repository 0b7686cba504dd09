/// <summary>
/// Shows the register window, then lets the start page re-read the trial state.
/// </summary>
internal class ItemAction50 : AlwaysEnabledCommand
{
    internal override void Execute(object parameter)
    {
        GlobalForms.RegisterWindow.ShowDialog();
        CommandHub.Tabs.RefreshPlaceholder();
    }
}
