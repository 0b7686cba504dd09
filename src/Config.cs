using System.Collections;

/// <summary>
/// One scope of the method body: a layout group turned into a range of statement indexes
/// (First, Last, -1 when not known yet) with its sub-scopes in SubScopes.
/// </summary>
internal class Config
{
	// The group kind (RangeOwner value: 0 plain, 1 try, 2 handler, 3 finally).
	internal int Kind;
	internal int First;
	internal int Last;
	// The range as ScopeRangeAssigner fixed it, kept when First/Last move on.
	internal int Low;
	internal int High;
	internal ArrayList SubScopes;
	// The node built for this scope by StackTracker.
	internal CodeNode Node;
	// Set on scopes that are left out when the range of the parent is worked out.
	internal bool IsEmpty;
	// The layout group the scope was made from (its kind, and a handler's catch type).
	internal LayoutGroup Group;
	// Sort key for ConfigSorter.
	internal int order;

	internal Config(int kind, int first, int last)
	{
		Kind = kind;
		First = first;
		Last = last;
		Low = first;
		High = last;
		order = first;
	}

	/// <summary>
	/// A scope whose range is worked out later from its sub-scopes.
	/// </summary>
	internal Config(int kind) : this(kind, -1, -1)
	{
	}
}
