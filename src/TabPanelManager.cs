using System;
using System.Collections;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Collections;

internal class TabPanelManager
{
  internal void Initialize()
  {
    placeholder = new SplashPanel ();
    tabControl = DocumentTabHost.DocumentTabs;
    tabPages = tabControl.TabPages;
    UpdatePlaceholder(true);
  }

  /// <summary>
  /// Shows code in a new tab. With the same-window option on and a tab open, it reuses the selected
  /// tab instead and clears its controls.
  /// </summary>
  internal CodeTabPage AddDecompiledPage(CodeWriter text, TreeItem hintBox, string title, Mode hintIndex, Options userType)
  {
    CodeTabPage tpg;
    // The placeholder is removed first so that it never sits beside a real tab.
    UpdatePlaceholder(false);
    if (!DisplayOptions.SameWindow || pages.Count == 0)
    {
      tpg = new CodeTabPage(hintBox, hintIndex);
      AddPage(tpg);
    }
    else
    {
      tpg = pages[SelectedIndex()] as CodeTabPage;
      tpg.Controls.Clear();
    }

    GridView tbox = new GridView (AppGlobals.Project, text, userType);
    tpg.Controls.Add(tbox);
    tpg.Title = title;
    tpg.Selected = true;
    tabControl.MakePageVisible (tpg);
    if (!DisplayOptions.AutoDecompile) tbox.Focus();
    CommandBase.ExecuteAll();
    return tpg;
  }	// AddDecompiledPage

  /// <param name="control">The control to add.</param>
  /// <param name="hintBox">The block whose shape best represents it.</param>
  /// <param name="title">The text for the label.</param>
  /// <param name="hintIndex">The index to the best block form bitmap.</param>
  internal CodeTabPage AddControlPage(System.Windows.Forms.Control control, TreeItem hintBox, string title, Mode hintIndex)
  {
    CodeTabPage tpg;
    UpdatePlaceholder(false);
    if (!DisplayOptions.SameWindow || pages.Count == 0)
    {
      tpg = new CodeTabPage(hintBox, hintIndex);
      AddPage(tpg);
    }
    else
    {
      tpg = pages[SelectedIndex()] as CodeTabPage;
      tpg.Controls.Clear();
    }

    tpg.Title = title;
    tpg.Selected = true;
    tpg.Controls.Add(control);
    tabControl.MakePageVisible (tpg);
    CommandBase.ExecuteAll();
    return tpg;
  }	// AddControlPage

  private void AddPage(CodeTabPage tpg)
  {
    tabPages.Add (tpg);
    pages.Add (tpg);
  }
  /// <summary>
  /// Pending edits are flushed before the page is removed. If no tabs are left, the placeholder
  /// comes back.
  /// </summary>
  internal void ClosePage(int index)
  {
    CodeTabPage tpg = pages[index] as CodeTabPage;
    tpg.FlushPending ();
    tabPages.RemoveAt (index);
    pages.RemoveAt (index);
    UpdatePlaceholder(true);
    CommandBase.ExecuteAll();
  }
  internal void RemovePage(CodeTabPage tpg)
  {
    int index;
    if ((index = pages.IndexOf (tpg)) != -1)
      ClosePage(index);
    CommandBase.ExecuteAll();
  }

  /// <summary>
  /// Keeps pages and tabPages index-aligned. The placeholder is always at index 0 and is the only
  /// tab while it shows.
  /// </summary>
  void UpdatePlaceholder(bool add)
  {
    if (add)
    {
      if (tabPages.Count == 0)
      {
        CodeTabPage tpg = new CodeTabPage (null, Mode.QuadrangleTile);
        tpg.Selected = true;
        tpg.Controls.Add (placeholder);
        AddPage(tpg);
        tabControl.MakePageVisible (tpg);
        showingPlaceholder = true;
      }
    }
    else
    {
      if (showingPlaceholder)
      {
        tabPages.RemoveAt (0);
        pages.RemoveAt (0);
        showingPlaceholder = false;
      }
    }
  }
  /// <summary>
  /// Gives every open code view the current display settings (font, colours).
  /// </summary>
  internal void Refresh()
  {
    foreach (CodeTabPage tp in pages)
    {
      GridView view = tp.Controls.Count > 0 ? tp.Controls[0] as GridView : null;
      if (view != null)
      {
        view.ApplyFont();
        view.InvalidateAll();
      }
    }
  }

  internal void RefreshPlaceholder()
  {
    if (showingPlaceholder)
    {
      CodeTabPage tpg = (CodeTabPage) tabPages[0];
      SplashPanel text = tpg.Controls[0] as SplashPanel;
      if (text != null)
        text.RefreshTrialText ();
    }
  }
  /// <param name="tpg">The tab to mark.</param>
  internal void SelectPage(CodeTabPage tpg)
  {
    int index = 0;
    foreach (CodeTabPage tp in pages)
    {
      if (tp == tpg)
      {
        tabControl.SelectedIndex = index;
        break;
      }
      index ++;
    }
    CommandBase.ExecuteAll();
    DeactivateAndFocus();
  }

  internal void DeactivateCurrent()
  {
    Deactivate();
  }

  internal void DeactivateAndFocus()
  {
    Deactivate();
    FocusView();
  }

  private void Deactivate()
  {
    if (SelectedView() != null)
      SelectedView().InvalidateAll();
  }

  private void FocusView()
  {
    if (SelectedView() != null)
      SelectedView().Focus();
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal int SelectedIndex()
  {
    return tabControl.SelectedIndex;
  }

  /// <summary>
  /// Returns null while only the placeholder shows. Otherwise it assumes the tab's first control is
  /// a GridView.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal GridView SelectedView()
  {
    if (showingPlaceholder || pages.Count == 0)
      return null;
    CodeTabPage tp = pages[SelectedIndex()] as CodeTabPage;
    return tp.Controls[0] as GridView;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  internal string SelectedTitle()
  {
    if (showingPlaceholder || pages.Count == 0)
      return "";
    CodeTabPage tp = pages[SelectedIndex()] as CodeTabPage;
    return tp.Title;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal bool IsEmpty()
  {
    return showingPlaceholder || pages.Count == 0;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal bool HasNoView()
  {
    return showingPlaceholder || pages.Count == 0 || SelectedView() == null;
  }

  #region Private fields
  private SplashPanel placeholder;
  private ArrayList pages = new ArrayList ();
  private TabControl tabControl;
  private TabPageCollection tabPages;
  private bool showingPlaceholder = false;
  #endregion
}
