// Stand-in for the Crownwood.Magic UI library's tab control (third party; no registry serves it):
// pages with a title, a close button and selection events, shown through WinForms' own TabControl.
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Collections;

namespace Crownwood.Magic.Controls
{
    /// <summary>
    /// A page of the tab control: a panel with a title.
    /// </summary>
    public class TabPage : Panel
    {
        private string title = "";
        internal System.Windows.Forms.TabPage Host;

        public TabPage()
        {
            Dock = DockStyle.Fill;
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                if (Host != null)
                    Host.Text = value;
            }
        }

        /// <summary>
        /// Setting it to true selects this page in its tab control.
        /// </summary>
        public bool Selected
        {
            get { return Host != null && Host.Parent is System.Windows.Forms.TabControl && ((System.Windows.Forms.TabControl)Host.Parent).SelectedTab == Host; }
            set
            {
                if (value && Host != null && Host.Parent is System.Windows.Forms.TabControl)
                    ((System.Windows.Forms.TabControl)Host.Parent).SelectedTab = Host;
            }
        }
    }

    /// <summary>
    /// Tab pages with a close button for the selected one.
    /// </summary>
    public class TabControl : UserControl
    {
        public enum VisualAppearance { MultiDocument, MultiForm, MultiBox }

        public enum HideTabsModes { ShowAlways, HideAlways, HideUsingLogic, HideWithoutMouse }

        public delegate void DoubleClickTabHandler(TabControl sender, TabPage page);

        public event System.EventHandler ClosePressed;
        public event System.EventHandler SelectionChanging;
        public event System.EventHandler SelectionChanged;
        public event System.EventHandler PageGotFocus;
        public event System.EventHandler PageLostFocus;
        public event DoubleClickTabHandler DoubleClickTab;

        private readonly System.Windows.Forms.TabControl tabs = new System.Windows.Forms.TabControl();
        private readonly Button closeButton = new Button();
        private readonly TabPageCollection pages = new TabPageCollection();

        public TabControl()
        {
            tabs.Dock = DockStyle.Fill;
            closeButton.Text = "x";
            closeButton.Size = new Size(22, 22);
            closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeButton.Click += delegate { if (ClosePressed != null) ClosePressed(this, System.EventArgs.Empty); };
            tabs.Selecting += delegate { if (SelectionChanging != null) SelectionChanging(this, System.EventArgs.Empty); };
            tabs.SelectedIndexChanged += delegate { if (SelectionChanged != null) SelectionChanged(this, System.EventArgs.Empty); };
            tabs.GotFocus += delegate { if (PageGotFocus != null) PageGotFocus(this, System.EventArgs.Empty); };
            tabs.LostFocus += delegate { if (PageLostFocus != null) PageLostFocus(this, System.EventArgs.Empty); };
            tabs.MouseDoubleClick += delegate { if (DoubleClickTab != null && SelectedIndex >= 0) DoubleClickTab(this, pages[SelectedIndex]); };
            pages.Inserted += new CollectionWithEvents.CollectionChange(OnPageInserted);
            pages.Removed += new CollectionWithEvents.CollectionChange(OnPageRemoved);
            pages.Cleared += delegate { tabs.TabPages.Clear(); };
            Controls.Add(closeButton);
            Controls.Add(tabs);
            Resize += delegate { closeButton.Location = new Point(Width - closeButton.Width - 2, 0); };
        }

        /// <summary>
        /// Only stored in this stub, as are HideTabsMode and ShowArrows: none of them changes what
        /// is drawn on screen, while the library's tab control draws its tabs according to them.
        /// </summary>
        public VisualAppearance Appearance { get; set; }

        public HideTabsModes HideTabsMode { get; set; }

        public bool ShowClose
        {
            get { return closeButton.Visible; }
            set { closeButton.Visible = value; }
        }

        public bool ShowArrows { get; set; }

        public bool HotTrack
        {
            get { return tabs.HotTrack; }
            set { tabs.HotTrack = value; }
        }

        public TabPageCollection TabPages { get { return pages; } }

        public int SelectedIndex
        {
            get { return tabs.SelectedIndex; }
            set { tabs.SelectedIndex = value; }
        }

        public void MakePageVisible(TabPage page)
        {
            if (page.Host != null)
                tabs.SelectedTab = page.Host;
        }

        /// <summary>
        /// Selects the tab under the point; for the designer.
        /// </summary>
        public void ProcessMouseDown(System.IntPtr hWnd, Point mousePos)
        {
            for (int i = 0; i < tabs.TabCount; i++)
                if (tabs.GetTabRect(i).Contains(mousePos))
                    tabs.SelectedIndex = i;
        }

        /// <summary>
        /// True when the double click fell on a tab; for the designer.
        /// </summary>
        public bool ProcessDoubleClick(System.IntPtr hWnd, Point mousePos)
        {
            for (int i = 0; i < tabs.TabCount; i++)
                if (tabs.GetTabRect(i).Contains(mousePos))
                    return true;
            return false;
        }

        private void OnPageInserted(int index, object value)
        {
            TabPage page = (TabPage)value;
            page.Host = new System.Windows.Forms.TabPage(page.Title);
            page.Host.Controls.Add(page);
            tabs.TabPages.Insert(index, page.Host);
        }

        private void OnPageRemoved(int index, object value)
        {
            TabPage page = (TabPage)value;
            tabs.TabPages.Remove(page.Host);
            page.Host.Controls.Remove(page);
            page.Host = null;
        }
    }
}
