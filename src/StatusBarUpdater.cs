/*
 * Builds the status-bar line for a selected tree item from its scope name, a kind label chosen by
 * the item's type, and its name. UpdateStatus remembers the last item and rebuilds the text only
 * when a different item arrives, reusing one shared StringBuilder.
 */
using System;
using System.Text;
using System.Windows.Forms;

internal partial class StatusBarUpdater
{
    /// <summary>
    /// Last item shown; compared by reference so a repeated selection skips the rebuild.
    /// </summary>
    static TreeItem lastItem = null;
    /// <summary>
    /// Shared builder for the status text.
    /// </summary>
    static StringBuilder  statusText  = new StringBuilder (100);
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


    /// <summary>
    /// The label for the kind of item, or an empty string for a module.
    /// </summary>
    internal static string KindLabel(TreeItem item)
    {
        // The checks run in this order and the first match wins, so if one of these types derives
        // from another, the earlier test decides its label; a type that matches none of them gets
        // an empty string.
        if (item is ObjectLinkNode) return label01;
        if (item is DefinitionEntry) return label02;
        if (item is FieldItem) return label03;
        if (item is NullNode) return label04;
        if (item is FieldNode) return label05;
        if (item is ContentBlock) return label06;
        if (item is SymbolElement) return label07;
        if (item is ProxyNode) return label08;
        if (item is ModelNode) return label09;
        if (item is ValueItem) return label10;
        if (item is SavedItem) return label11;
        if (item is PooledNameSymbol) return label12;
        if (item is EntryItem) return label13;
        return "";
    }

    internal static void ClearStatus ()
    {
        AppComponents.StatusBar.Text = "";
    }


    internal static void UpdateStatus(
        TreeItem item)
    {
        // Passing the same item again leaves the text as it is, even if that item's name has
        // changed in the meantime.
        if (lastItem == null || item != lastItem)
        {
            lastItem = item;

            statusText.Length = 0;
            statusText.Append(scopeLabel);
            statusText.Append(item.Scope.Name);

            String kindLabel = KindLabel(item);
            // An empty result from KindLabel leaves only the scope part. The separator and the item name
            // are then skipped too.
            if (kindLabel != "")
            {
	            // The result reads as scope label, scope name, this separator, kind label and item
	            // name, with no spacing added beyond what the labels and separator contain.
	            statusText.Append(",  "); 
                statusText.Append(kindLabel);
                statusText.Append(item.Name);
            }
            AppComponents.StatusBar.Text = statusText.ToString();
        }
    }
}
