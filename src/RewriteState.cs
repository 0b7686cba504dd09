using System.Collections;

/// <summary>
/// State of the normalization walk (OptimizationPass) that Normalize overrides read and set: the
/// list being walked, the nodes to drop once the walk of that list ends, the current index, and
/// whether the pass changed anything.
/// </summary>
internal class RewriteState
{
	internal static ArrayList Nodes;
	internal static ArrayList Removed = new ArrayList();
	internal static int Index;
	internal static bool Changed;
}
