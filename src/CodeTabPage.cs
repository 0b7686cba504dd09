/*
 * Tab page holding a tree item and a Mode, plus a queue of Item objects; FlushPending detaches
 * every queued item from its owner group, in the order added, then empties the queue so a later
 * flush starts fresh.
 */
using System.Windows.Forms;
using System.Collections;

internal partial class CodeTabPage: Crownwood.Magic.Controls.TabPage
{
    private        TreeItem   item;
    private        ArrayList  pending;
    /// <summary>
    /// What the page holds (code, class code, a control, the placeholder).
    /// </summary>
    private        Mode       mode;

    /// <summary>
    /// Returns the page's mode; the stored tree item is not exposed here.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal Mode OwnerItem ()
    {
        return mode;
    }

    internal CodeTabPage (
        TreeItem   item ,
        Mode       mode  )
    {
        pending = new ArrayList();
        this.item = item;

        this.mode = mode;
    }

    internal void AddPending(Item pendingItem)
    {
        pending.Add(pendingItem);
    }

    internal void FlushPending()
    {
        for (int i=0; i<pending.Count; i++)
        {
            Item pendingItem = pending[i] as Item;
            pendingItem.ownerGroup.RemoveHandler( pendingItem );
        }
        pending.Clear();
    }
}
