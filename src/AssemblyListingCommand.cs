/*
 * Builds a listing of the module's resources. Each table entry after row 0 contributes its name
 * from the name pool and its data length. The lines are ordered by
 * ResourceListingSorter.SortByName and written one per line. The text is then handed to
 * CommandHub.AddNode under the project's resources item.
 */
using System.Text;
using System.Collections;

/// <summary>
/// Lists every resource with its data size as "name (size)".
/// </summary>
internal class AssemblyListingCommand : AssemblyDataCommand
{
  internal override void Execute(object parameter)
  {
    if (CommandHub.IsEmpty()) return;
    CodeWriter writer = new CodeWriter ();
    ArrayList entries = new ArrayList ();
    ArrayList resources = ResourceTable.ResourcesTable.entries;
    // Row 0 is skipped, so a table holding only that row gives an empty listing.
    for (int i = 1; i < resources.Count; i ++)
    {
      BinaryBlobCollection.BlobEntry resource = (BinaryBlobCollection.BlobEntry) resources[i];
      entries.Add(new ResourceListingLine (AppGlobals.NamePool.GetAt(resource.Id), resource.Data.Length));
    }
    ResourceListingSorter.SortByName(entries);
    StringBuilder sb = new StringBuilder (150);
    for (int i = 0; i < entries.Count; i++)
    {
      ResourceListingLine line = (ResourceListingLine) entries[i];
      sb.Length = 0;
      sb.Append(line.Name);
      sb.Append(" (");
      sb.Append(line.Size);
      sb.Append(')');
      writer.BeginLine(new ResourceName (sb.ToString()));
    }
    writer.LineBreak();
    CommandHub.AddNode(writer, AppGlobals.Project.resourcesItem, Strings._242(), Options.Listing);
  }
}
