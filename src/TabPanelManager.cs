/*
 * Manages the document tabs that hold code views and other controls. The pages list mirrors the
 * tab control's page collection index for index; AddPage, ClosePage and the placeholder code keep
 * the two in step. The selected index is read from the tab control and used to look up the page in
 * pages. When no tab is open, a splash placeholder page sits at index 0 and showingPlaceholder is
 * set. Initialize must run before any other member.
 */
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

  internal CodeTabPage AddDecompiledPage(CodeWriter code, TreeItem item, string title, Mode mode, Options options)
  {
    CodeTabPage page;
    UpdatePlaceholder(false);
    // With SameWindow set and a page open, the selected page is cleared and reused. It keeps the
    // item and mode it was created with; only its title and content change.
    if (!DisplayOptions.SameWindow || pages.Count == 0)
    {
      page = new CodeTabPage(item, mode);
      AddPage(page);
    }
    else
    {
      page = pages[SelectedIndex()] as CodeTabPage;
      page.Controls.Clear();
    }

    GridView view = new GridView (AppGlobals.Project, code, options);
    page.Controls.Add(view);
    page.Title = title;
    page.Selected = true;
    tabControl.MakePageVisible (page);
    if (!DisplayOptions.AutoDecompile) view.Focus();
    CommandBase.ExecuteAll();
    return page;
  }	// AddDecompiledPage

  /// <param name="control">The control to add.</param>
  /// <param name="item">The tree item the page shows.</param>
  /// <param name="title">The text for the label.</param>
  /// <param name="mode">What the page holds.</param>
  internal CodeTabPage AddControlPage(System.Windows.Forms.Control control, TreeItem item, string title, Mode mode)
  {
    CodeTabPage page;
    UpdatePlaceholder(false);
    if (!DisplayOptions.SameWindow || pages.Count == 0)
    {
      page = new CodeTabPage(item, mode);
      AddPage(page);
    }
    else
    {
      page = pages[SelectedIndex()] as CodeTabPage;
      page.Controls.Clear();
    }

    page.Title = title;
    page.Selected = true;
    page.Controls.Add(control);
    tabControl.MakePageVisible (page);
    CommandBase.ExecuteAll();
    return page;
  }	// AddControlPage

  private void AddPage(CodeTabPage page)
  {
    tabPages.Add (page);
    pages.Add (page);
  }
  internal void ClosePage(int index)
  {
    CodeTabPage page = pages[index] as CodeTabPage;
    // The page's pending work is flushed before it leaves both lists, and the placeholder returns
    // once the last tab is gone.
    page.FlushPending ();
    tabPages.RemoveAt (index);
    pages.RemoveAt (index);
    UpdatePlaceholder(true);
    CommandBase.ExecuteAll();
  }
  internal void RemovePage(CodeTabPage page)
  {
    int index;
    // A page that is not in the list leaves the tabs as they are.
    if ((index = pages.IndexOf (page)) != -1)
      ClosePage(index);
    CommandBase.ExecuteAll();
  }

  void UpdatePlaceholder(bool add)
  {
    if (add)
    {
      // The placeholder is only created when no tab exists, which is why removing it can take
      // index 0.
      if (tabPages.Count == 0)
      {
        CodeTabPage page = new CodeTabPage (null, Mode.Placeholder);
        page.Selected = true;
        page.Controls.Add (placeholder);
        AddPage(page);
        tabControl.MakePageVisible (page);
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
    foreach (CodeTabPage page in pages)
    {
      // Only pages whose first control is a GridView are refreshed; pages holding other controls
      // are skipped.
      GridView view = page.Controls.Count > 0 ? page.Controls[0] as GridView : null;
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
  /// <param name="target">The tab to mark.</param>
  internal void SelectPage(CodeTabPage target)
  {
    // The position in pages is used as the tab index. A target not in the list leaves the
    // selection unchanged, but ExecuteAll and DeactivateAndFocus still run.
    int index = 0;
    foreach (CodeTabPage page in pages)
    {
      if (page == target)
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

  [System.Runtime.CompilerServices.SpecialName]
  internal GridView SelectedView()
  {
    // Returns null while only the placeholder shows, and also when the selected page holds a
    // control other than a GridView.
    if (showingPlaceholder || pages.Count == 0)
      return null;
    CodeTabPage page = pages[SelectedIndex()] as CodeTabPage;
    return page.Controls[0] as GridView;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  internal string SelectedTitle()
  {
    if (showingPlaceholder || pages.Count == 0)
      return "";
    CodeTabPage page = pages[SelectedIndex()] as CodeTabPage;
    return page.Title;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal bool IsEmpty()
  {
    // True while only the placeholder is open, even though it counts as a page.
    return showingPlaceholder || pages.Count == 0;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal bool HasNoView()
  {
    // Also true when the selected page holds no GridView.
    return showingPlaceholder || pages.Count == 0 || SelectedView() == null;
  }

  #region Private fields
  private SplashPanel placeholder;
  private ArrayList pages = new ArrayList ();
  private TabControl tabControl;
  private TabPageCollection tabPages;
  /// <summary>
  /// Set while the placeholder page sits at index 0 of both lists.
  /// </summary>
  private bool showingPlaceholder = false;
  #endregion
}
