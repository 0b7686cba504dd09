/// <summary>
/// Turns a pair whose Tail is a call on a two-element composite tagged HeaderSeed or ParentSeed into Head += or -=
/// that composite's second element.
/// </summary>
internal class IntrinsicRewriter
{
    /// <summary>
    /// Starts from the pending top-level statement list and rewrites it in place.
    /// </summary>
    internal static void Run()
    {
        Run(CacheRegistry.Pending);
    }

    /// <summary>
    /// Recurses only into child lists of nodes that are not pairs. A pair is rewritten or left as
    /// is, but its own children are not visited.
    /// </summary>
    private static void Run(System.Collections.ArrayList nodes)
    {
        for (int index = 0; index < nodes.Count; index++)
        {
            CodeNode node = nodes[index] as CodeNode;

            ExpressionPair pair = node as ExpressionPair;
            if (pair != null)
            {
                ValueWrapper call = pair.Tail as ValueWrapper;
                if (call != null)
                {
                    // Only a two-element composite qualifies. Its first element is dropped and its
                    // second becomes the right-hand side.
                    CompositeValue value = call.Inner as CompositeValue;
                    if (value != null && value.Tag == AppGlobals.Session.HeaderSeed && value.Elements.Length == 2)
                    {
                        // Replacing the slot keeps the index and count unchanged, so the loop
                        // continues normally.
                        nodes[index] = new BinaryNode(pair.Head, value.Elements[1], BinaryOperator.AddAssign);
                    }
                    else if (value != null && value.Tag == AppGlobals.Session.ParentSeed && value.Elements.Length == 2)
                    {
                        nodes[index] = new BinaryNode(pair.Head, value.Elements[1], BinaryOperator.SubtractAssign);
                    }
                }
            }
            else
            {
                System.Collections.ArrayList children = node.ChildNodes;
                if (children != null)
                {
                    Run(children);
                }
            }
        }
    }
}
