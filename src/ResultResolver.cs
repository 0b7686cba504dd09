partial class ResultResolver
{
    private static bool useAlternative;
    /// <summary>
    /// Returns -1 when a single selection is shown directly; otherwise the result of whichever
    /// resolver the flag picks.
    /// </summary>
    internal static int ResolveOperation(int counter, CodeNode node)
    {
        SharedState.Counter = counter;
        Prepare(counter, node);
        if (NodeSelection.Count == 1)
        {
            NodeSelector.ShowSelectedNode();
            return -1;
        }
        SelectionOrder.Arrange();
        if (useAlternative)
        {
            return AlternativeResolver.Resolve();
        }
        return ResolveDefault();
    }

    private static void Prepare(int counter, CodeNode node)
    {
        throw new System.NotImplementedException();
    }

    private static int ResolveDefault()
    {
        throw new System.NotImplementedException();
    }
}
