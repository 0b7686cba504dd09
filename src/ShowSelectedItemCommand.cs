/// <summary>
/// Writes the selected tree item's code and adds it through CommandHub, if the hub has content and
/// the item is relevant.
/// </summary>
class ShowSelectedItemCommand : PermissionCommand
{
	internal override void Execute( object parameter )
	{
		if( CommandHub.IsEmpty() )
			return;
		TreeItem item = AppGlobals.SelectedItem;
		if( item.IsRelevant )
		{
			var writer = new CodeWriter( true );
			item.EmitExit( writer );
			writer.NewLine();
			CommandHub.AddNodeWithFlags( writer, item, item.Name, Mode.Code, Options.None );
		}
	}
}
