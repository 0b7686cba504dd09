/// <summary>
/// Base of every record that a browser tree item stands for; Node is that item.
/// </summary>
internal class RecordItem
{
    internal TreeItem Node;
}
