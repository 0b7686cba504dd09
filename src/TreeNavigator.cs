using System.Collections;

internal partial class TreeNavigator
{
	/// <summary>
	/// Both overloads pass true as the last argument. This one passes false for the third.
	/// </summary>
	internal static void Navigate(SelectedEntry entry, bool asIs)
	{
		MarkEntry(entry, asIs, false, true);
	}

	internal static void Navigate(SelectedEntry entry, bool asIs, bool negated)
	{
		MarkEntry(entry, asIs, negated, true);
	}


	/// <summary>
	/// Only items after SharedState.Counter count as queued. The match is by reference.
	/// </summary>
	internal static bool IsQueued(object item)
	{
		System.Collections.ArrayList items = SharedState.Items;
		
		for (int i = SharedState.Counter + 1; i < items.Count; i++)
		{

			if (items[i] == item)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Only the first Count entries of Items are removed from their parents.
	/// </summary>
	internal static void RemoveSelected()
	{
		for (int i = 0; i < NodeSelection.Count; i++)
		{
			NodeSelection.Items[i].Next.RemoveChild(NodeSelection.Items[i].Entry);
		}
	}

	/// <summary>
	/// Takes a selected jump into the condition being built. negated: the term is the jump's condition
	/// negated (the condition holds when the jump is not taken); otherwise (asIs) the jump's condition
	/// is the term as it is. fromStrand marks an entry taken by the strand builders (Navigate), whose links
	/// Refresh then cuts; the loop builders cut their own.
	/// </summary>
	internal static void MarkEntry(SelectedEntry entry, bool asIs, bool negated, bool fromStrand)
	{
		if (negated)
		{
			entry.innerExpression = Negate(entry.innerExpression, true);
		}
	}

	/// <summary>
	/// A single selected jump: guardsFollowing when the statements after it are the ones it guards.
	/// </summary>
	internal static void Select(SelectedEntry entry, bool guardsFollowing)
	{
		MarkEntry(entry, !guardsFollowing, guardsFollowing, true);
	}

	/// <summary>
	/// Before the selection is replaced by a condition node: every item of the list gets its index
	/// as its stamp (NodeReplacer finds positions by it), and the selected jumps are cut from the
	/// statements they jumped to.
	/// </summary>
	internal static void Refresh()
	{
		System.Collections.ArrayList items = SharedState.Items;
		for (int i = 0; i < items.Count; i++)
		{
			(items[i] as CodeNode).stamp = (ushort)i;
		}
		RemoveSelected();
	}

	/// <summary>
	/// The negation of a condition when negate is set: a comparison turns into the opposite one, a
	/// negation is dropped, a chain of conditions is negated term by term; anything else is negated
	/// with the not operator.
	/// </summary>
	internal static DataType Negate(DataType condition, bool negate)
	{
		if (!negate)
		{
			return condition;
		}
		PairType pair = condition as PairType;
		if (pair != null)
		{
			PairOperator op;
			switch (pair.opCode)
			{
				case PairOperator.Equal: op = PairOperator.NotEqual; break;
				case PairOperator.NotEqual: op = PairOperator.Equal; break;
				case PairOperator.Less: op = PairOperator.GreaterOrEqual; break;
				case PairOperator.LessOrEqual: op = PairOperator.Greater; break;
				case PairOperator.Greater: op = PairOperator.LessOrEqual; break;
				case PairOperator.GreaterOrEqual: op = PairOperator.Less; break;
				default: return new WrappedType(condition, WrapOperator.Not);
			}
			// PairType takes its operands the other way round.
			return new PairType(pair.second, pair.first, op);
		}
		WrappedType unary = condition as WrappedType;
		if (unary != null && unary.opCode == WrapOperator.Not)
		{
			return unary.inner;
		}
		BoolLiteral flag = condition as BoolLiteral;
		if (flag != null)
		{
			return new BoolLiteral(!flag.Value);
		}
		LogicalChainExpression sequence = condition as LogicalChainExpression;
		if (sequence != null)
		{
			DataType[] items = new DataType[sequence.Items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = sequence.Items[i];
			}
			LogicalChainExpression negated = new LogicalChainExpression(sequence.Separator, items);
			Negate(negated);
			return negated;
		}
		return new WrappedType(condition, WrapOperator.Not);
	}

	/// <summary>
	/// Negates a chain of conditions in place: each term is negated and and/or swap.
	/// </summary>
	internal static void Negate(LogicalChainExpression chain)
	{
		for (int i = 0; i < chain.Items.Length; i++)
		{
			chain.Items[i] = Negate(chain.Items[i], true);
		}
		chain.Separator = chain.Separator == SeparatorKind.LogicalAnd ? SeparatorKind.LogicalOr : SeparatorKind.LogicalAnd;
	}
}
