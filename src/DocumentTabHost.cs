/// <summary>
/// Creates the static multi-document tab control that fills the right panel, and routes its events.
/// Pressing close asks CommandHub.Tabs to close the selected page. A selection change starts a 10
/// ms timer; its tick stops the timer and calls DeactivateAndFocus, so that call runs from the
/// message loop after the tab control's own event handling has returned. The remaining handlers are
/// empty.
/// </summary>
internal class DocumentTabHost
{
    internal static Crownwood.Magic.Controls.TabControl DocumentTabs;
    private System.Windows.Forms.Timer selectionTimer;
    internal DocumentTabHost()
    {
        // The control is static, so constructing a second DocumentTabHost would replace the
        // reference to the one already placed on the form.
        DocumentTabHost.DocumentTabs = new Crownwood.Magic.Controls.TabControl();
        DocumentTabHost.DocumentTabs.Appearance = Crownwood.Magic.Controls.TabControl.VisualAppearance.MultiDocument;
        DocumentTabHost.DocumentTabs.HideTabsMode = Crownwood.Magic.Controls.TabControl.HideTabsModes.HideUsingLogic;
        DocumentTabHost.DocumentTabs.ShowClose = true;
        DocumentTabHost.DocumentTabs.ShowArrows = true;
        DocumentTabHost.DocumentTabs.HotTrack = true;

        // With Dock set to Fill the control takes its parent's client area, so the Location and
        // Size below are overridden once it is docked.
        DocumentTabHost.DocumentTabs.Dock = System.Windows.Forms.DockStyle.Fill;
        DocumentTabHost.DocumentTabs.Location = new System.Drawing.Point(275, 32);
        DocumentTabHost.DocumentTabs.Size = new System.Drawing.Size(405, 317);

        DocumentTabHost.DocumentTabs.ClosePressed += new System.EventHandler(this.OnClosePressed);
        DocumentTabHost.DocumentTabs.SelectionChanging += new System.EventHandler(this.OnSelectionChanging);
        DocumentTabHost.DocumentTabs.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
        DocumentTabHost.DocumentTabs.PageGotFocus += new System.EventHandler(this.OnPageGotFocus);
        DocumentTabHost.DocumentTabs.PageLostFocus += new System.EventHandler(this.OnPageLostFocus);
		
        DocumentTabHost.DocumentTabs.DoubleClickTab += new Crownwood.Magic.Controls.TabControl.DoubleClickTabHandler(this.OnDoubleClickTab);

        this.selectionTimer = new System.Windows.Forms.Timer();
        // Starts disabled; only OnSelectionChanged starts it.
        this.selectionTimer.Enabled = false;
        this.selectionTimer.Interval = 10;
        this.selectionTimer.Tick += new System.EventHandler(this.OnTimerTick);
    }

    private void OnClosePressed(object sender, System.EventArgs e)
    {
        // Uses SelectedIndex, so the page that is closed is the currently selected one.
        CommandHub.Tabs.ClosePage(DocumentTabHost.DocumentTabs.SelectedIndex);
    }

    private void OnSelectionChanging(object sender, System.EventArgs e)
    {
    }

    private void OnSelectionChanged(object sender, System.EventArgs e)
    {
        // Defers the focus handling so the page switch is complete before DeactivateAndFocus runs.
        this.selectionTimer.Start();
    }

    private void OnTimerTick(object sender, System.EventArgs e)
    {
        // Stopping before the call makes each start produce a single tick.
        this.selectionTimer.Stop();
        CommandHub.Tabs.DeactivateAndFocus();
    }

    private void OnPageGotFocus(object sender, System.EventArgs e)
    {
    }

    private void OnPageLostFocus(object sender, System.EventArgs e)
    {
    }

    private void OnDoubleClickTab(Crownwood.Magic.Controls.TabControl tabControl, Crownwood.Magic.Controls.TabPage page)
    {
    }
}
