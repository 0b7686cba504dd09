using System.Windows.Forms;
using System.Collections;

internal partial class CodeTabPage: Crownwood.Magic.Controls.TabPage
{
    /// <summary>
    /// Item shown by this tab page.
    /// </summary>
    private        TreeItem   item;
    /// <summary>
    /// Items queued by AddPending until FlushPending runs.
    /// </summary>
    private        ArrayList  pending;
    /// <summary>
    /// What the page holds (code, class code, a control, the placeholder).
    /// </summary>
    private        Mode       cbg;

    [System.Runtime.CompilerServices.SpecialName]
    internal Mode OwnerItem ()
    {
        return cbg;
    }

    internal CodeTabPage (
        TreeItem   item ,
        Mode       owner  )
    {
        pending = new ArrayList();
        this.item = item;

        this.cbg = owner;
    }

    internal void AddPending(Item be)
    {
        pending.Add(be);
    }

    /// <summary>
    /// Each queued item is handed to its own declaration, in order of addition. The queue is then
    /// emptied, so a second flush does nothing.
    /// </summary>
    internal void FlushPending()
    {
        for (int i=0; i<pending.Count; i++)
        {
            Item be = pending[i] as Item;
            be.declaration.RemoveHandler( be );
        }
        pending.Clear();
    }
}
