using System;

internal class OptimizationPass
{
    /// <summary>
    /// Repeats the normalization walk until a pass leaves RewriteState.Changed unset, or 25 passes have run.
    /// </summary>
    internal static void RunPasses()
    {
        bool traced = false;

        if (ScopeTracker.IsActive)
        {
            ScopeTracker.Begin();
        }

        StartupRunner.initialized = true;

        int passes = 0;
        bool changed = true;
        do
        {
            RewriteState.Changed = false;
            RunPasses(CacheRegistry.Pending);
            // Tracing covers only the first pass. It is switched off after that and finished with
            // DeclareLocals once the loop ends.
            if (ScopeTracker.IsActive)
            {
                traced = true;
                ScopeTracker.IsActive = false;
            }

            if (!RewriteState.Changed) { changed = false; }
            passes++;
        }
        // stop looping if we couldnt do anything with the 
        // instructions
        while (changed && passes < 25);

        // Cleared so code running after the loop does not see state left by the last pass.
        RewriteState.Changed = false;
        StartupRunner.initialized = false;

        if (traced)
        {
            ScopeTracker.DeclareLocals();
        }
    }

    private static void RunPasses(System.Collections.ArrayList nodes)
    {
        if (ScopeTracker.IsActive)
        {
            ScopeTracker.Push();
        }

        if (nodes != null)
        {
            // Exposes the list being walked and the current index while Normalize runs. Nodes
            // gathered in RewriteState.Removed are removed after the loop, so indexes stay stable during it.
            RewriteState.Nodes = nodes;
            RewriteState.Removed.Clear();
            for (int index = 0; index < nodes.Count; index++)
            {
                RewriteState.Index = index;

                if (ScopeTracker.IsActive)
                {
                    ScopeTracker.SetLevel(index);
                }

                CodeNode node = nodes[index] as CodeNode;
                CodeNode replacement = node.Normalize();
                if (replacement != node)
                {
                    // The old node is detached before its slot is overwritten.
                    node.Detach(replacement);
                    nodes[index] = replacement;
                }
            }

            // remove all defunct instruction
            if (RewriteState.Removed.Count > 0)
            {
                for (int removed = 0; removed < RewriteState.Removed.Count; removed++)
                {
                    nodes.Remove(RewriteState.Removed[removed]);
                }
            }

            // Runs only after removal, because each recursive call resets RewriteState.Nodes and clears
            // RewriteState.Removed.
            for (int childIndex = 0; childIndex < nodes.Count; childIndex++)
            {
                System.Collections.ArrayList children = (nodes[childIndex] as CodeNode).ChildNodes;

                if (ScopeTracker.IsActive)
                {
                    ScopeTracker.SetLevel(childIndex);
                }

                RunPasses(children);
            }
        }

        if (ScopeTracker.IsActive)
        {
            ScopeTracker.Pop();
        }
    }
}
