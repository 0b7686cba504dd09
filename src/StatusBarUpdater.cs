using System;
using System.Text;
using System.Windows.Forms;

internal partial class StatusBarUpdater
{
    /// <summary>
    /// This caches the item last shown, so reselecting the same item does not rebuild the status
    /// text.
    /// </summary>
    static TreeItem lastItem = null;
    /// <summary>
    /// Shared builder for the status text.
    /// </summary>
    static StringBuilder  statusText  = new StringBuilder (100);
    /// <summary>
    /// Labels are read once, when the class is first initialized. Label changes after that are not
    /// picked up.
    /// </summary>
    static String 
        scopeLabel = Strings._74(),
        label01   = Strings._582(),
        label02 = Strings._285(),
        label03 = Strings._183(),
        label04  = Strings._516(),
        label05  = Strings._555(),
        label06 = Strings._428(),
        label07 = Strings._700(),
        label08   = Strings._263(),
        label09   = Strings._787(),
        label10 = Strings._289(),
        label11 = Strings._522(),
        label12 = Strings._131(),
        label13 = Strings._129();


    internal static void ClearStatus ()
    {
        Resources2.abb.Text = "";
    }


    internal static void UpdateStatus(
        TreeItem item)
    {
        // A null lastItem forces the first update. After that, the status text is rebuilt only
        // when a different item arrives.
        if (lastItem == null || item != lastItem)
        {
            lastItem = item;

            // This resets the shared builder. Without it, text from the previous item would be
            // kept at the front.
            statusText.Length = 0;
            statusText.Append(scopeLabel);
            statusText.Append(item.Scope.Name);

            String lv = _2(item);
            // An empty result from _2 leaves only the scope part. The separator and the item name
            // are then skipped too.
            if (lv != "")
            {
	            statusText.Append(",  "); 
                statusText.Append(lv);
                statusText.Append(item.Name);
            }
            Resources2.abb.Text = statusText.ToString();
        }
    }
}
