using System;
using System.Windows.Forms;
using System.Collections;

[System.Reflection.DefaultMemberAttribute("Item")]
internal class TypeList
{
    /// <summary>
    /// Untyped storage. Elements are cast back to TreeItem on read, and any non-TreeItem element
    /// reads as null.
    /// </summary>
    private ArrayList items = new ArrayList();
    private static  NameSorter sorter = new NameSorter();
    private static  TreeItemSorter fullSorter = new TreeItemSorter();

	[System.Runtime.CompilerServices.SpecialName]
	internal TreeItem GetItem(int index) 
	{
        return items[index] as TreeItem;
    }

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetItem(int index , TreeItem item) 
	{
        items[index] = item;
    }

    /// <summary>
    /// Returns the index of the item in the list (-1 if not found).
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal int IndexOf(TreeItem item) {return items.IndexOf(item);}

    /// <summary>
    /// Returns the number of items in the list.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal int Count() {return items.Count;}

    /// <summary>
    /// Adds an item to the list.
    /// </summary>
    internal void Add(TreeItem item)
    {
        items.Add( item );
    }

    /// <summary>
    /// Appends all items of another list to this list.
    /// </summary>
    internal void AddRange( TypeList  list )
    {
        for (int i=0 ; i<list.Count() ; i++)
        {
            items.Add(list.GetItem(i));
        }
    }

    // removes an item from list at given index
    internal void RemoveAt( int index )
    {
        // This raises IndexOutOfRangeException with a localized message. ArrayList's own
        // ArgumentOutOfRangeException is not used.
        if (index > items.Count-1 || index < 0)
            throw new System.IndexOutOfRangeException(Strings._784() + Strings._732());

        items.RemoveAt(index);
    }

    // removes item from list thats equal to parameter (first occurence)
    internal void Remove( TreeItem item )
    {
        int index = items.IndexOf(item);
        if (index != -1)
        {
            items.RemoveAt(index);
        }
    }

    // Removes the first item with the given name
    internal void RemoveByName(string name)
    {
        // Only the first match is removed. Names are compared exactly, case included.
        for (int i=0 ; i<items.Count ; i++)
        {
            // An element that is not a TreeItem would throw a NullReferenceException here.
            if ((items[i] as TreeItem).Name == name)
            {
                this.RemoveAt(i);
                break;
            }
        }
    }

    // Returns the index of the item with the given name
    // -1 if not found.
    internal int IndexOfName(string name)
    {
        for (int i=0 ; i<items.Count ; i++)
        {
            if ((items[i] as TreeItem).Name == name)
            {
                return i;
            }
        }
        return -1;
    }

    // Clears the list entirely
    internal void Clear()
    {
        items.Clear();
    }

    /// <summary>
    /// SortItems uses a name sorter. SortAll uses a different sorter, so the two can order items
    /// differently.
    /// </summary>
    internal void SortItems()
    {
        sorter.Sort( items );
    }

    internal void SortItemsFrom(int start)
    {
        sorter.SortFrom( items , start );
    }

    /// <summary>
    /// The bUp flag applies only at the top level. For example, SetAllExpanded(true) sorts the
    /// direct children with SortItems, but every deeper level is always given SortAll, because the
    /// recursive call passes false.
    /// </summary>
    internal void SetAllExpanded(bool bUp)
    {
        for (int i=0; i<items.Count ; i++)
        {
            TypeList children = (items[i] as TreeItem).Children;
            if (bUp)
            {
                children.SortItems();
            }else
            {
                children.SortAll();
            }

            children.SetAllExpanded(false);
        }
    }

    internal void SortAll()
    {
        fullSorter.Sort( items );
    }
}
