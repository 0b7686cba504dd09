// Stand-in for the Crownwood.Magic UI library's menus (third party; no registry serves it): the
// menu bar, menu commands and popup menus, drawn by WinForms' own MenuStrip and ContextMenuStrip.
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Common;

namespace Crownwood.Magic.Menus
{
    /// <summary>
    /// One menu entry. A caption of "-" is a separator. Its WinForms item follows every change.
    /// </summary>
    public class MenuCommand : System.ComponentModel.Component
    {
        private readonly ToolStripItem item;
        private readonly MenuCommandCollection commands;
        private object tag;
        private bool infrequent;

        public event System.EventHandler Click;

        public MenuCommand(string text)
        {
            if (text == "-")
                item = new ToolStripSeparator();
            else
                item = new ToolStripMenuItem(text);
            item.Click += new System.EventHandler(OnItemClick);
            commands = new MenuCommandCollection(item as ToolStripMenuItem);
        }

        public MenuCommand(string text, System.EventHandler clickHandler) : this(text)
        {
            if (clickHandler != null)
                Click += clickHandler;
        }

        public MenuCommand(string text, ImageList imageList, int imageIndex, System.EventHandler clickHandler)
            : this(text, imageList, imageIndex, Shortcut.None, clickHandler)
        {
        }

        public MenuCommand(string text, ImageList imageList, int imageIndex, Shortcut shortcut, System.EventHandler clickHandler)
            : this(text, clickHandler)
        {
            if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
                item.Image = imageList.Images[imageIndex];
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null && shortcut != Shortcut.None)
                menuItem.ShortcutKeys = (Keys)shortcut;
        }

        internal ToolStripItem Item { get { return item; } }

        public string Text
        {
            get { return item.Text; }
            set { item.Text = value; }
        }

        public bool Enabled
        {
            get { return item.Enabled; }
            set { item.Enabled = value; }
        }

        public bool Visible
        {
            get { return item.Available; }
            set { item.Available = value; }
        }

        public bool Checked
        {
            get { ToolStripMenuItem menuItem = item as ToolStripMenuItem; return menuItem != null && menuItem.Checked; }
            set { ToolStripMenuItem menuItem = item as ToolStripMenuItem; if (menuItem != null) menuItem.Checked = value; }
        }

        public bool Infrequent
        {
            get { return infrequent; }
            set { infrequent = value; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public MenuCommandCollection MenuCommands { get { return commands; } }

        private void OnItemClick(object sender, System.EventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }
    }

    /// <summary>
    /// The entries below one menu; the items of the WinForms menu that shows them follow it.
    /// </summary>
    public class MenuCommandCollection : Crownwood.Magic.Collections.CollectionWithEvents
    {
        private ToolStripItemCollection target;

        internal MenuCommandCollection(ToolStripDropDownItem owner)
        {
            if (owner != null)
                target = owner.DropDownItems;
        }

        internal MenuCommandCollection(ToolStrip owner)
        {
            target = owner.Items;
        }

        public MenuCommand this[int index] { get { return (MenuCommand)List[index]; } }

        public MenuCommand Add(MenuCommand command)
        {
            List.Add(command);
            return command;
        }

        public void AddRange(MenuCommand[] values)
        {
            foreach (MenuCommand command in values)
                Add(command);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (target != null)
                target.Insert(index, ((MenuCommand)value).Item);
            base.OnInsertComplete(index, value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (target != null)
                target.Remove(((MenuCommand)value).Item);
            base.OnRemoveComplete(index, value);
        }

        protected override void OnClear()
        {
            if (target != null)
                foreach (MenuCommand command in List)
                    target.Remove(command.Item);
            base.OnClear();
        }
    }

    /// <summary>
    /// The menu bar at the top of a form. The shortcuts of its commands work wherever the focus is:
    /// it takes them from the message loop before the focused control does, so they also work when
    /// the focus stays on a control that has left the form (Mono moves no focus off a removed one).
    /// </summary>
    public class MenuControl : MenuStrip, IMessageFilter
    {
        private readonly MenuCommandCollection commands;
        private VisualStyle style = VisualStyle.IDE;

        public MenuControl()
        {
            commands = new MenuCommandCollection(this);
            Dock = DockStyle.Top;
            Application.AddMessageFilter(this);
        }

        public MenuCommandCollection MenuCommands { get { return commands; } }

        /// <summary>
        /// A key-down (WM_KEYDOWN, WM_SYSKEYDOWN) that is the shortcut of an enabled command runs it,
        /// unless it goes to a control of another form, such as a dialog.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (m.Msg != 0x100 && m.Msg != 0x104)
                return false;
            Form form = FindForm();
            Control target = Control.FromHandle(m.HWnd);
            if (form == null || target == null || (target.FindForm() != null && target.FindForm() != form))
                return false;
            ToolStripMenuItem item = FindShortcut(Items, (Keys)(int)m.WParam | ModifierKeys);
            if (item == null || !item.Enabled)
                return false;
            item.PerformClick();
            return true;
        }

        private static ToolStripMenuItem FindShortcut(ToolStripItemCollection items, Keys keys)
        {
            foreach (ToolStripItem entry in items)
            {
                ToolStripMenuItem item = entry as ToolStripMenuItem;
                if (item == null)
                    continue;
                if (item.ShortcutKeys == keys)
                    return item;
                ToolStripMenuItem found = item.HasDropDownItems ? FindShortcut(item.DropDownItems, keys) : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        public VisualStyle Style
        {
            get { return style; }
            set { style = value; RenderMode = value == VisualStyle.IDE ? ToolStripRenderMode.Professional : ToolStripRenderMode.System; }
        }
    }

    /// <summary>
    /// A menu shown at a screen position.
    /// </summary>
    public class PopupMenu
    {
        private readonly ContextMenuStrip strip = new ContextMenuStrip();
        private readonly MenuCommandCollection commands;
        private VisualStyle style = VisualStyle.IDE;

        public PopupMenu()
        {
            commands = new MenuCommandCollection(strip);
        }

        public MenuCommandCollection MenuCommands { get { return commands; } }

        public VisualStyle Style
        {
            get { return style; }
            set { style = value; strip.RenderMode = value == VisualStyle.IDE ? ToolStripRenderMode.Professional : ToolStripRenderMode.System; }
        }

        public void TrackPopup(Point screenPosition)
        {
            strip.Show(screenPosition);
        }
    }
}
