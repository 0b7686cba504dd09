using System.Collections;

internal partial class TreeNavigator
{
	/// <summary>
	/// Both overloads pass true as the last argument. This one passes false for the third.
	/// </summary>
	internal static void Navigate(SelectedEntry x, bool y)
	{
		_1(x, y, false, true);
	}

	internal static void Navigate(SelectedEntry x, bool y, bool d)
	{
		_1(x, y, d, true);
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
	/// Only the first depth entries of aia are removed from their parents.
	/// </summary>
	internal static void RemoveSelected()
	{
		for (int i = 0; i < NodeSelection.depth; i++)
		{
			NodeSelection.aia[i].ahx.RemoveChild(NodeSelection.aia[i]._1);
		}
	}
}
