/// <summary>
/// Shows or hides the main form's left panel together with its splitter, keeping the checked state
/// in step with the visible field.
/// </summary>
internal class ToggleViewCommand : AlwaysEnabledCommand
{
    private bool visible;

    /// <summary>
    /// Only resets the field and check mark to visible. The panel itself is not touched here.
    /// </summary>
    internal override void Reset()
    {
        visible = true;
        SetChecked(visible);
    }

    internal override void Execute(object parameter)
    {
        visible = !visible;
        SetChecked(visible);
        if (visible)
        {
            AppComponents.MainForm.LeftPanel.Visible = true;
            AppComponents.MainForm.LeftSplitter.Visible = true;
        }
        else
        {
            AppComponents.MainForm.LeftPanel.Visible = false;
            AppComponents.MainForm.LeftSplitter.Visible = false;
        }
    }
}
