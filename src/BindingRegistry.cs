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
			int passes = 0;
			bool rescan = true;
			do
			{
				// Scan is expected to set this when it alters anything, and the loop stops once it
				// stays false.
				BindingRegistry.changed = false;
				BindingRegistry.Scan(CacheRegistry.Pending);
				if (!BindingRegistry.changed)
				{
					rescan = false;
				}
				passes++;
			}
			while (rescan && passes < 125);
		}
		catch
		{
			// Any exception ends the loop early and only sets this flag.
			StartupRunner.keepFlags = true;
		}
	}
	private static void Begin(ArrayList list)
	{
		BindingRegistry.scopes.Clear();
		BindingRegistry.nodes = list;
		BindingRegistry.finished = false;
		// Minus one marks that no node has been visited yet.
		BindingRegistry.current = -1;
	}
	/// <summary>
	/// Groups case values by target: a value goes into the scope starting at that index, otherwise a
	/// new scope starts with it.
	/// </summary>
	private static void AddScope(int index, int value)
	{
		for (int i = 0; i < BindingRegistry.scopes.Count; i++)
		{
			ScopeInfo scope = BindingRegistry.scopes[i] as ScopeInfo;
			if (scope.StartIndex == index)
			{
				scope.CaseValues.Add(value);
				return;
			}
		}
		BindingRegistry.scopes.Add(new ScopeInfo(index, value));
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
	private static bool HasOwner(ScopeInfo scope)
	{
		object owner = scope.Owner;
		if (owner == null)
		{
			return false;
		}
		for (int i = 0; i < BindingRegistry.nodes.Count; i++)
		{
			if (BindingRegistry.nodes[i] == owner)
			{
				return true;
			}
		}
		return false;
	}
	private static bool Contains(object node)
	{
		for (int i = 0; i < BindingRegistry.nodes.Count; i++)
		{
			if (BindingRegistry.nodes[i] == node)
			{
				return true;
			}
		}
		return false;
	}
	private static void PruneChildren(ScopeInfo scope)
	{
		CodeNode node = BindingRegistry.nodes[scope.StartIndex] as CodeNode;
		ArrayList children = node.children;
		if (children != null)
		{
			bool removed;
			do
			{
				removed = false;
				for (int i = 0; i < children.Count; i++)
				{
					CodeNode child = children[i] as CodeNode;
					int stamp = child.stamp;
					// A child counts as already listed when its stamp is a valid index whose slot
					// holds that same child.
					if (stamp >= 0 && stamp < BindingRegistry.nodes.Count && child == BindingRegistry.nodes[stamp])
					{
						children.Remove(child);
						removed = true;
						// Removing while indexing shifts the list, so the scan restarts after each
						// removal.
						break;
					}
				}
			}
			while (removed);
			if (children.Count == 0)
			{
				// An emptied child list becomes null, so an empty list never stays behind.
				node.children = null;
			}
		}
	}

	/// <summary>
	/// Finds a raw switch (RawSwitchNode) followed by its jump to the default, whose case targets
	/// all follow in the same list, and turns it into a switch statement (Apply); one per pass, as
	/// the list changes. The case values are gathered per target (scopes), the end of the switch is
	/// where the cases jump when they break (position), and finished tells whether the default jump
	/// leads to a section of its own rather than to that end.
	/// </summary>
	private static void Scan(ArrayList list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			RawSwitchNode node = list[i] as RawSwitchNode;
			if (node != null && i + 1 < list.Count && list[i + 1] is GotoStatement)
			{
				BindingRegistry.Begin(list);
				for (int j = 0; j < list.Count; j++)
				{
					(list[j] as CodeNode).stamp = (ushort)j;
				}
				BindingRegistry.current = i;
				BindingRegistry.currentNode = node;
				BindingRegistry.currentType = node.Owner;
				if (BindingRegistry.Collect())
				{
					BindingRegistry.Flush();
					BindingRegistry.changed = true;
					return;
				}
			}
			ArrayList children = (list[i] as CodeNode).ChildNodes;
			if (children != null)
			{
				BindingRegistry.Scan(children);
			}
		}
	}

	/// <summary>
	/// Case i of the switch jumps to its i-th item. False when a target is not a later item of the
	/// list, or the sections cannot be told apart.
	/// </summary>
	private static bool Collect()
	{
		RawSwitchNode node = BindingRegistry.currentNode as RawSwitchNode;
		GotoStatement fallback = BindingRegistry.nodes[BindingRegistry.current + 1] as GotoStatement;
		BindingRegistry.scopeIndices.Clear();
		BindingRegistry.scopeValues.Clear();
		int last = BindingRegistry.current + 1;
		for (int i = 0; i < node.items.Count; i++)
		{
			int index = BindingRegistry.nodes.IndexOf(node.items[i]);
			if (index <= BindingRegistry.current + 1)
			{
				return false;
			}
			BindingRegistry.scopeIndices.Add(index);
			BindingRegistry.scopeValues.Add(i);
			last = System.Math.Max(last, index);
		}
		int defaultIndex = BindingRegistry.nodes.IndexOf(fallback.inner);
		// The end: where the section before a later section jumps when it breaks.
		BindingRegistry.position = -1;
		for (int i = BindingRegistry.current + 3; i < BindingRegistry.nodes.Count; i++)
		{
			GotoStatement jump = BindingRegistry.nodes[i - 1] as GotoStatement;
			if (jump != null && BindingRegistry.IsStart(i, defaultIndex) && i - 1 != BindingRegistry.current + 1)
			{
				int target = BindingRegistry.nodes.IndexOf(jump.inner);
				if (target > last && (BindingRegistry.position == -1 || BindingRegistry.position == target))
				{
					BindingRegistry.position = target;
				}
				else if (target > last)
				{
					return false;
				}
			}
		}
		// Without such a jump, a default jump past every case that the last case jumps to too
		// leads to the end.
		if (BindingRegistry.position == -1 && defaultIndex > last && BindingRegistry.nodes[defaultIndex - 1] is GotoStatement && (BindingRegistry.nodes[defaultIndex - 1] as GotoStatement).inner == fallback.inner)
		{
			BindingRegistry.position = defaultIndex;
		}
		if (BindingRegistry.position == -1)
		{
			BindingRegistry.position = BindingRegistry.nodes.Count;
		}
		// Without a section of its own, the default jump leads to the end of the switch.
		BindingRegistry.finished = defaultIndex > BindingRegistry.current + 1 && defaultIndex < BindingRegistry.position;
		if (!BindingRegistry.finished && fallback.inner != null && defaultIndex != BindingRegistry.position && !(defaultIndex == -1 && BindingRegistry.position == BindingRegistry.nodes.Count))
		{
			return false;
		}
		if (BindingRegistry.finished)
		{
			last = System.Math.Max(last, defaultIndex);
		}
		// The sections follow the default jump without a gap and end before the end.
		int firstIndex = BindingRegistry.finished ? defaultIndex : int.MaxValue;
		for (int i = 0; i < BindingRegistry.scopeIndices.Count; i++)
		{
			firstIndex = System.Math.Min(firstIndex, BindingRegistry.scopeIndices[i]);
		}
		if (firstIndex != BindingRegistry.current + 2 || last >= BindingRegistry.position)
		{
			return false;
		}
		BindingRegistry.CollectScopes();
		if (BindingRegistry.finished && !BindingRegistry.IsCaseTarget(defaultIndex))
		{
			ScopeInfo fallbackScope = new ScopeInfo();
			fallbackScope.StartIndex = defaultIndex;
			BindingRegistry.scopes.Add(fallbackScope);
		}
		return true;
	}

	private static bool IsCaseTarget(int index)
	{
		for (int i = 0; i < BindingRegistry.scopeIndices.Count; i++)
		{
			if (BindingRegistry.scopeIndices[i] == index)
			{
				return true;
			}
		}
		return false;
	}

	private static bool IsStart(int index, int defaultIndex)
	{
		return index == defaultIndex || BindingRegistry.IsCaseTarget(index);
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

	/// <summary>
	/// Puts the switch statement in place of the raw switch, its default jump and its sections:
	/// one section per scope in list order, the case values of its target (and default), a
	/// section's closing jump to the end of the switch becoming its break.
	/// </summary>
	private static void Apply()
	{
		BindingRegistry.scopes.Sort(new ScopeOrder());
		GotoStatement fallback = BindingRegistry.nodes[BindingRegistry.current + 1] as GotoStatement;
		CodeNode end = BindingRegistry.position < BindingRegistry.nodes.Count ? BindingRegistry.nodes[BindingRegistry.position] as CodeNode : null;
		int defaultIndex = BindingRegistry.nodes.IndexOf(fallback.inner);
		ArrayList sections = new ArrayList();
		for (int i = 0; i < BindingRegistry.scopes.Count; i++)
		{
			ScopeInfo scope = BindingRegistry.scopes[i] as ScopeInfo;
			int next = i + 1 < BindingRegistry.scopes.Count ? (BindingRegistry.scopes[i + 1] as ScopeInfo).StartIndex : BindingRegistry.position;
			ArrayList items = new ArrayList();
			for (int j = scope.StartIndex; j < next; j++)
			{
				items.Add(BindingRegistry.nodes[j]);
			}
			CollectionMode mode = CollectionMode.None;
			GotoStatement jump = items[items.Count - 1] as GotoStatement;
			if (jump != null && end != null && jump.inner == end)
			{
				jump.inner.RemoveChild(jump);
				NodeUtil.MoveChildren(jump, end);
				items.RemoveAt(items.Count - 1);
				mode = CollectionMode.Break;
			}
			CollectionFlags flags = BindingRegistry.finished && scope.StartIndex == defaultIndex ? CollectionFlags.Default : CollectionFlags.None;
			sections.Add(new CollectionNode(null, items, scope.CaseValues.ToArray(), flags, mode, i));
		}
		SequenceBlock block = new SequenceBlock(BindingRegistry.currentType, sections);
		if (fallback.inner != null)
		{
			fallback.inner.RemoveChild(fallback);
		}
		NodeUtil.MoveChildren(fallback, block);
		NodeUtil.MoveChildren(BindingRegistry.currentNode, block);
		NodeUtil.RemoveRange(BindingRegistry.nodes, BindingRegistry.current, BindingRegistry.position - BindingRegistry.current);
		BindingRegistry.nodes.Insert(BindingRegistry.current, block);
	}

	/// <summary>
	/// Sections in list order.
	/// </summary>
	private class ScopeOrder : IComparer
	{
		public int Compare(object x, object y)
		{
			return (x as ScopeInfo).StartIndex - (y as ScopeInfo).StartIndex;
		}
	}
}
