using System.Collections;

/// <summary>
/// A reusable pool of lists. count is the index of the last list in use, and -1 means none.
/// </summary>
[System.Reflection.DefaultMemberAttribute("Item")]
internal class ItemCollection
{
    private int count = -1;

    internal TextBuilderList GetItem(int index)
    {
        return lists[index] as TextBuilderList;
    }

    internal int GetCount()
    {
        return this.count + 1;
    }

    /// <summary>
    /// Keeps the allocated lists so they can be reused. Append clears each one when it hands it out
    /// again.
    /// </summary>
    internal void Reset()
    {
        this.count = -1;
    }

    /// <summary>
    /// Returns the index of a fresh, empty list and grows the pool only when every existing list is
    /// in use.
    /// </summary>
    internal int Append()
    {
        this.count++;

        if (this.count > lists.Count - 1)
        {
            lists.Add(new TextBuilderList());
        }

        (lists[this.count] as TextBuilderList).Clear();
        return this.count;
    }

    /// <summary>
    /// index must be one that Append returned. Other values hit a missing slot or a cleared list
    /// that is not in use.
    /// </summary>
    internal void AddOperand(int index, IEmitItem item)
    {
        TextBuilderList container = lists[index] as TextBuilderList;
        container.Add(item);
    }

    internal void AddAll(int index, TextBuilderList items)
    {
        TextBuilderList container = lists[index] as TextBuilderList;

        for (int i = 0; i < items.ItemCount(); i++)
        {
            container.Add(items.ItemAt(i));
        }
    }

    private System.Collections.ArrayList lists = new System.Collections.ArrayList();
}
