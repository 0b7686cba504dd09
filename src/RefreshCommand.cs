/// <summary>
/// Selects every row of the view in the current tab; when no view is selected it does nothing.
/// </summary>
internal class RefreshCommand : ConfigurableCommand
{
	internal override void Execute(object parameter)
	{
		GridView view = CommandHub.Tabs.SelectedView();
		if (view != null)
		{
			view.SelectAll();
		}
	}
}
