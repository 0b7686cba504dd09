/*
 * Static slots for a list, a counter and a current node shared across code.
 */
using System.Collections;

internal class SharedState {
    internal static ArrayList Items;
    internal static int Counter;
    internal static CodeNode CurrentNode;
}
