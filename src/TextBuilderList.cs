using System;
using System.Windows.Forms;
using System.Collections;

[System.Reflection.DefaultMemberAttribute("Item")]
internal class TextBuilderList
{
    /// <summary>
    /// Untyped storage of emit items. Elements are cast back to IEmitItem on read.
    /// </summary>
    private ArrayList items = new ArrayList();

    /// <summary>
    /// Shared static builder. ToString is not reentrant and not thread-safe across instances.
    /// </summary>
    private static System.Text.StringBuilder builder = new System.Text.StringBuilder(120);

	[System.Runtime.CompilerServices.SpecialName]
	internal IEmitItem GetItem(int index) 
	{
        return items[index] as IEmitItem;
    }

	[System.Runtime.CompilerServices.SpecialName]
	internal void SetItem(int index , IEmitItem item) 
	{
        items[index] = item;
    }

    /// <summary>
    /// Returns the index of the item in the list (-1 if not found).
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal int IndexOf(IEmitItem item) 
    {
        return items.IndexOf(item);
    }

    /// <summary>
    /// Returns the number of items in the list.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal int Count() {return items.Count;}

    /// <summary>
    /// Returns the total length of the list.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal int TotalLength ()
    {
        // This is the sum of item lengths. For example, items of length 3, 5 and 2 give 10. An
        // empty list gives 0.
        int len = 0;
        for (int i=0; i<items.Count ; i++)
            len += (items[i] as IEmitItem).Length;

        return len;
    }

    /// <summary>
    /// Adds an item to the list.
    /// </summary>
    internal void Add(IEmitItem item)
    {
        items.Add( item );
    }

    /// <summary>
    /// Appends all items of another list to this list.
    /// </summary>
    internal void AddRange( TextBuilderList  list )
    {
        int len = list.Count();
        for (int i=0 ; i<len ; i++)
        {
            items.Add(list.GetItem(i));
        }
    }

    internal void InsertAt(int index , IEmitItem item)
    {
        // Insert accepts an index equal to Count, which appends. Indexes beyond that throw.
        items.Insert(index , item);
    }

    // Removes the item at the given index.
    internal void RemoveAt( int index )
    {
        // Out-of-range indexes raise IndexOutOfRangeException with a localized message.
        if (index > items.Count-1 || index < 0)
            throw new System.IndexOutOfRangeException(Strings._751() + Strings._732());

        items.RemoveAt(index);
    }

    // Removes the first item equal to item, if any.
    internal void Remove( IEmitItem item )
    {
        int index = items.IndexOf(item);
        if (index != -1)
        {
            items.RemoveAt(index);
        }
    }

    // Clears the list entirely
    internal void Clear()
    {
        items.Clear();
    }

    /// <summary>
    /// Each item is passed on with its segment kind, so the target can tell segment types apart.
    /// </summary>
    internal void CopyTo(RtfHilite target)
    {
        for (int i=0; i<items.Count; i++)
        {
            IEmitItem  item = items[i] as IEmitItem;
            target.Append( item.SegmentKind , item.ToString() );
        }
    }
    
    // Writes the text of every item to the writer.
    internal void WriteTo(System.IO.StreamWriter writer)
    {
        for (int i=0; i<items.Count; i++)
            writer.Write( (items[i] as IEmitItem).ToString() );
    }
    
    // Appends the text of every item to the rich text box, each in its kind's colour.
    internal void AppendToRichText(ContextRichTextBox richText)
    {
        for (int i=0; i<items.Count; i++)
        {
            IEmitItem  item = items[i] as IEmitItem;
            // The colour is set before appending, so each segment takes the current colour for its
            // kind. An unknown kind throws from GetColor.
            richText.SelectionColor = ColorSettings.GetColor( item.SegmentKind );
            richText.AppendText( item.ToString() );
        }
    }

    // Callers use these second names for Count, GetItem, TotalLength and Clear.
    internal int ItemCount() { return Count(); }

    internal IEmitItem ItemAt(int index) { return GetItem(index); }

    internal int TextLength() { return TotalLength(); }

    internal void ClearItems() { Clear(); }

    public override string ToString ()
    {
        // This clears the shared builder. Without it, text from the previous call would be
        // prefixed.
        builder.Length = 0;
        for (int i=0 ; i< items.Count ; i++)
        {
            builder.Append( (items[i] as IEmitItem).ToString() );
        }
        return builder.ToString();
    }
}
