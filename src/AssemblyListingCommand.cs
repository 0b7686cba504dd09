using System.Text;
using System.Collections;

/// <summary>
/// Lists every blob with its data size as "name (size)".
/// </summary>
internal class AssemblyListingCommand : AssemblyDataCommand
{
  internal override void Execute(object x)
  {
    if (CommandHub.IsEmpty()) return;
    CodeWriter text = new CodeWriter ();
    ArrayList entries = new ArrayList ();
    ArrayList blobs = ResourceTable.ResourcesTable.entries;
    // The loop starts at 1, so entry 0 of the table is never listed.
    for (int i = 1; i < blobs.Count; i ++)
    {
      BinaryBlobCollection.BlobEntry blob = (BinaryBlobCollection.BlobEntry) blobs[i];
      entries.Add(new _684 (AppGlobals.NamePool.GetAt(blob.Id), blob.Data.Length));
    }
    _685._1(entries);
    StringBuilder sb = new StringBuilder (150);
    for (int i = 0; i < entries.Count; i++)
    {
      _684 itm = (_684) entries[i];
      sb.Length = 0;
      sb.Append(itm.dor);
      sb.Append(" (");
      sb.Append(itm.dos);
      sb.Append(')');
      text.BeginLine(new ResourceName (sb.ToString()));
    }
    text.LineBreak();
    CommandHub.AddNode(text, (TreeItem) AppGlobals.Project.bookmarks, Strings._242(), Options.Listing);
  }
}
