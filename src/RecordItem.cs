/// <summary>
/// Base of every record that a browser tree item stands for; _1 is that item.
/// </summary>
internal class RecordItem
{
    internal TreeItem Node;
}
