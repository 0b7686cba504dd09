using System.Collections;
using System.Windows.Forms;
internal partial class BindingRegistry
{
	private static bool changed = false;
	private static ArrayList scopes = new ArrayList();
	private static ArrayList nodes = null;
	private static int position = 0;
	private static bool finished = false;
	private static DataType currentType = null;
	private static int current = 0;
	private static CodeNode currentNode = null;
	private static IntList scopeIndices = new IntList(40);
	private static IntList scopeValues = new IntList(40);
	private static ScopeInfo firstScope = new ScopeInfo();
	private static ScopeInfo secondScope = new ScopeInfo();
	/// <summary>
	/// Repeats Scan over the pending items until a pass leaves changed false, capped at 125 passes
	/// so a pass that always reports a change still ends.
	/// </summary>
	internal static void RunUpdateLoop()
	{
		try
		{
			int num = 0;
			bool flag = true;
			do
			{
				// Scan is expected to set this when it alters anything, and the loop stops once it
				// stays false.
				BindingRegistry.changed = false;
				BindingRegistry.Scan(CacheRegistry.Pending);
				if (!BindingRegistry.changed)
				{
					flag = false;
				}
				num++;
			}
			while (flag && num < 125);
		}
		catch
		{
			// Any exception ends the loop early and only sets this flag.
			StartupRunner.keepFlags = true;
		}
	}
	private static void Begin(ArrayList x)
	{
		BindingRegistry.scopes.Clear();
		BindingRegistry.nodes = x;
		BindingRegistry.finished = false;
		// Minus one marks that no node has been visited yet.
		BindingRegistry.current = -1;
	}
	/// <summary>
	/// Groups pairs by depth: a value goes into the first scope with a matching depth, otherwise a
	/// new scope starts with it.
	/// </summary>
	private static void AddScope(int x, int y)
	{
		for (int i = 0; i < BindingRegistry.scopes.Count; i++)
		{
			ScopeInfo scope = BindingRegistry.scopes[i] as ScopeInfo;
			if (scope.Depth == x)
			{
				scope.Bits2.Add(y);
				return;
			}
		}
		BindingRegistry.scopes.Add(new ScopeInfo(x, y));
	}
	private static void CollectScopes()
	{
		for (int i = 0; i < BindingRegistry.scopeIndices.Count; i++)
		{
			BindingRegistry.AddScope(BindingRegistry.scopeIndices[i], BindingRegistry.scopeValues[i]);
		}
	}
	private static void Flush()
	{
		BindingRegistry.PruneAll();
		BindingRegistry.Apply();
	}
	private static bool HasOwner(ScopeInfo x)
	{
		object obj = x.Owner;
		if (obj == null)
		{
			return false;
		}
		for (int i = 0; i < BindingRegistry.nodes.Count; i++)
		{
			if (BindingRegistry.nodes[i] == obj)
			{
				return true;
			}
		}
		return false;
	}
	private static bool Contains(object x)
	{
		for (int i = 0; i < BindingRegistry.nodes.Count; i++)
		{
			if (BindingRegistry.nodes[i] == x)
			{
				return true;
			}
		}
		return false;
	}
	private static void PruneChildren(ScopeInfo x)
	{
		CodeNode node = BindingRegistry.nodes[x.Depth] as CodeNode;
		ArrayList children = node.children;
		if (children != null)
		{
			bool flag;
			do
			{
				flag = false;
				for (int i = 0; i < children.Count; i++)
				{
					CodeNode child = children[i] as CodeNode;
					int stamp = child.stamp;
					// A child counts as already listed when its stamp is a valid index whose slot
					// holds that same child.
					if (stamp >= 0 && stamp < BindingRegistry.nodes.Count && child == BindingRegistry.nodes[stamp])
					{
						children.Remove(child);
						flag = true;
						// Removing while indexing shifts the list, so the scan restarts after each
						// removal.
						break;
					}
				}
			}
			while (flag);
			if (children.Count == 0)
			{
				// An emptied child list becomes null, so an empty list never stays behind.
				node.children = null;
			}
		}
	}

	private static void Scan(ArrayList x)
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Drops, from the node of every collected scope, the children that the list itself holds.
	/// </summary>
	private static void PruneAll()
	{
		for (int i = 0; i < BindingRegistry.scopes.Count; i++)
		{
			BindingRegistry.PruneChildren(BindingRegistry.scopes[i] as ScopeInfo);
		}
	}

	private static void Apply()
	{
		throw new System.NotImplementedException();
	}
}
