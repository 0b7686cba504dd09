/*
 * Holds process-wide static state: a node array, a config, and one list plus four hashtables that
 * Reset empties.
 */
using System.Collections;

internal class CacheRegistry
{
    internal static CodeNode[] Items;
    internal static Config Current;

    /// <summary>
    /// Clears the five collections and keeps the same instances. Items and Current are left
    /// untouched.
    /// </summary>
    internal static void Reset()
    {
        Pending.Clear();
        Aliases.Clear();
        Resolved.Clear();
        Defined.Clear();
        Forwarded.Clear();
    }

    internal static System.Collections.ArrayList Pending = new System.Collections.ArrayList();
    internal static System.Collections.Hashtable Aliases = new System.Collections.Hashtable();
    internal static System.Collections.Hashtable Resolved = new System.Collections.Hashtable();
    internal static System.Collections.Hashtable Defined = new System.Collections.Hashtable();
    internal static System.Collections.Hashtable Forwarded = new System.Collections.Hashtable();
}
