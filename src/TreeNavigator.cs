using System.Collections;

internal partial class TreeNavigator
{
	/// <summary>
	/// Both overloads pass true as the last argument. This one passes false for the third.
	/// </summary>
	internal static void Navigate(SelectedEntry x, bool y)
	{
		MarkEntry(x, y, false, true);
	}

	internal static void Navigate(SelectedEntry x, bool y, bool d)
	{
		MarkEntry(x, y, d, true);
	}


	/// <summary>
	/// Only items after SharedState.Counter count as queued. The match is by reference.
	/// </summary>
	internal static bool IsQueued(object blh)
	{
		System.Collections.ArrayList ijf = SharedState.Items;
		
		for (int i = SharedState.Counter + 1; i < ijf.Count; i++)
		{

			if (ijf[i] == blh)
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

	internal static void MarkEntry(SelectedEntry x, bool y, bool d, bool e)
	{
		throw new System.NotImplementedException();
	}

	internal static void Select(SelectedEntry x, bool y)
	{
		throw new System.NotImplementedException();
	}

	internal static void Refresh()
	{
		throw new System.NotImplementedException();
	}

	internal static DataType _1(DataType x, bool y)
	{
		throw new System.NotImplementedException();
	}

	internal static void _1(SequenceNode3 x)
	{
		throw new System.NotImplementedException();
	}
}
