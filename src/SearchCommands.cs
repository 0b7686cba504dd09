/*
 * Runs the find dialog and repeated finds over the selected tab's rich text view. The last search
 * text, options and view are kept in static fields so that FindAgain can continue what Find
 * started. On OK, Find records the text in the box's history, rebuilds the search flags and
 * searches from the selection or the text start, or within the selection. FindAgain acts only when
 * the selected view is the one Find last searched.
 */
using System;
using System.Windows.Forms;

class SearchCommands
{

	internal static void Find()
	{
		if (CommandHub.Tabs.IsEmpty () == true)
		{
			return;
		}
		findForm.findWhatBox.Text = ""; if (findForm.ShowDialog () == System.Windows.Forms.DialogResult.OK)
		{
			currentRichTextBox = CommandHub.Tabs.SelectedView ().SearchText ();
			// New text is inserted at the top of the dropdown history only when it is not already
			// there, so repeats do not pile up.
			lastFindWhat = findForm.findWhatBox.Text; if (! findForm.findWhatBox.Items.Contains (lastFindWhat)) findForm.findWhatBox.Items.Insert (0, lastFindWhat); UpdateFindOptions (); int start = currentRichTextBox.SelectionStart; int end = currentRichTextBox.SelectionStart + currentRichTextBox.SelectionLength; int pos = 0; if (findForm.wholeText.Checked)
			{
				// With wholeText checked, the search runs from the selection start to the end of the
				// text, or from the start of the text when fromStart is checked.
				if (findForm.fromStart.Checked)
				{
					pos = currentRichTextBox.Find (lastFindWhat, 0, lastFindOptions);
				}
				else
				{
					pos = currentRichTextBox.Find (lastFindWhat, start, lastFindOptions);
				}
			}
			else
			{
				// Without wholeText, the search is limited to the current selection, from its
				// start to start plus length.
				pos = currentRichTextBox.Find (lastFindWhat, start, end, lastFindOptions);
			}
			// The else covers only ShowMatch; Focus runs whether or not a match was found.
			if (pos < 0) ShowNotFound (); else currentRichTextBox.ShowMatch (pos, lastFindWhat.Length); currentRichTextBox.Focus ();
		}
	}

	internal static void FindAgain()
	{
		if (CommandHub.Tabs.IsEmpty () == true)
		{
			return;
		}
		RtfView view = CommandHub.Tabs.SelectedView ().SearchText (); if (view != null && view == currentRichTextBox)
		{
			int start = currentRichTextBox.SelectionStart; int pos = 0; if (findForm.searchDown.Checked)
			{
				// Searching down starts one past the selection start, so the match just shown is
				// skipped. Searching up covers 0 to start − 1; for example, a selection at 10
				// searches 0 to 9.
				pos = currentRichTextBox.Find (lastFindWhat, start + 1, lastFindOptions);
			}
			else
			{
				pos = currentRichTextBox.Find (lastFindWhat, 0, start - 1, lastFindOptions);
			}
			if (pos < 0) ShowNotFound (); else currentRichTextBox.ShowMatch (pos, lastFindWhat.Length); currentRichTextBox.Focus ();
		}
	}

	private static void UpdateFindOptions()
	{
		// Flags are reset to None and rebuilt from the three check boxes on each Find.
		lastFindOptions = System.Windows.Forms.RichTextBoxFinds.None; if (findForm.matchWholeWord.Checked) lastFindOptions |= System.Windows.Forms.RichTextBoxFinds.WholeWord; if (findForm.matchCase.Checked) lastFindOptions |= System.Windows.Forms.RichTextBoxFinds.MatchCase; if (findForm.reverse.Checked) lastFindOptions |= System.Windows.Forms.RichTextBoxFinds.Reverse;
	}

	/// <summary>
	/// Releases the find dialog once the main form has closed.
	/// </summary>
	internal void Shutdown()
	{
		// Disposes the dialog shared by every caller, since findForm is static.
		findForm.Dispose ();
	}

	private static void ShowNotFound()
	{
		MessageBox.Show (notFoundPrefix + lastFindWhat + notFoundSuffix, notFoundCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
	}

	private static string notFoundPrefix = Strings._195(); private static string notFoundSuffix = Strings._350(); private static string notFoundCaption = Strings._397();
	private static DisSharp.SearchForm findForm = new DisSharp.SearchForm(); private static RtfView currentRichTextBox = null; private static RichTextBoxFinds lastFindOptions = RichTextBoxFinds.WholeWord | RichTextBoxFinds.MatchCase; private static string lastFindWhat = null;
}
