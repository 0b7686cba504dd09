using System;
using System.Collections;

internal partial class OpSequenceMatcher
{
	static ArrayList matches = new ArrayList();
	static bool changed;

	/// <summary>
	/// Repeats while a pass reports a change, capped at 125 passes so an ever-changing rewrite
	/// still ends.
	/// </summary>
	internal static void Run()
	{
		int i = 0;
		bool found = true;
		do
		{
			// Reset each pass. Only RunPass sets it.
			changed = false;
			RunPass(CacheRegistry.Pending);
			if (!changed) found = false;
			i++;
		} while (found && i < 125);
	}

	/// <summary>
	/// True when count consecutive items from start are pairs whose head is a ConcatNode of an
	/// IndexNode of value index and the literals 0, 1, 2 in turn. The tails go into matches. Example: start 4 and
	/// count 3 check items 4, 5 and 6.
	/// </summary>
	static bool MatchIndexed(System.Collections.ArrayList nodes, int start,
		int index, int count)
	{
		// The last index checked, start + count - 1, must exist.
		if (start + count - 1 >= nodes.Count) return false;
		// matches is shared and cleared on each call. A failed match leaves partial tails in it.
		matches.Clear();
		for (int i = 0; i < count; i++)
		{
			ExpressionPair pair = nodes[start + i] as ExpressionPair;
			if (pair == null) return false;
			ConcatNode address = pair.Head as ConcatNode;
			if (address == null) return false;
			IndexNode indexNode = address.Left as IndexNode;
			if (indexNode == null) return false;
			if (indexNode.Value != index) return false;
			IntLiteral position = address.Right as IntLiteral;
			if (position == null) return false;
			if (position.Value != i) return false;
			matches.Add(pair.Tail);
		}
		return true;

	}

	/// <summary>
	/// The same pattern, keyed on ReferenceExpression.Index.
	/// </summary>
	static bool MatchReferenced(System.Collections.ArrayList nodes, int start, uint index, int count)
	{
		if (start + count - 1 >= nodes.Count) return false;
		matches.Clear();
		for (int i = 0; i < count; i++)
		{
			ExpressionPair pair = nodes[start + i] as ExpressionPair;
			if (pair == null) return false;
			ConcatNode address = pair.Head as ConcatNode;
			if (address == null) return false;
			ReferenceExpression reference = address.Left as ReferenceExpression;
			if (reference == null) return false;
			if (reference.Index != index) return false;
			IntLiteral position = address.Right as IntLiteral;
			if (position == null) return false;
			if (position.Value != i) return false;
			matches.Add(pair.Tail);
		}
		return true;

	}

	/// <summary>
	/// The same pattern, keyed on the UIntLiteral value.
	/// </summary>
	static bool MatchUnsigned(System.Collections.ArrayList nodes, int start, uint value, int count)
	{
		if (start + count - 1 >= nodes.Count) return false;
		matches.Clear();
		for (int i = 0; i < count; i++)
		{
			ExpressionPair pair = nodes[start + i] as ExpressionPair;
			if (pair == null) return false;
			ConcatNode address = pair.Head as ConcatNode;
			if (address == null) return false;
			UIntLiteral literal = address.Left as UIntLiteral;
			if (literal == null) return false;
			if (literal.Value != value) return false;
			IntLiteral position = address.Right as IntLiteral;
			if (position == null) return false;
			if (position.Value != i) return false;
			matches.Add(pair.Tail);
		}
		return true;
	}

	/// <summary>
	/// One pass over the statements. The runs the matchers look for are stores through ConcatNode
	/// (an element's address), which StatementBuilder does not make: an element it stores is a
	/// BracketedPair. So there is nothing to join, and the statements stay as they are.
	/// </summary>
	private static void RunPass(ArrayList nodes)
	{
	}
}
