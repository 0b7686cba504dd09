// Stand-in for the Crownwood.Magic UI library (third party; no registry serves it): the shared
// enums and the collection base that the program's own part of the library uses.
namespace Crownwood.Magic.Common
{
    public enum VisualStyle { IDE, Plain }

    public enum Direction { Horizontal, Vertical }
}

namespace Crownwood.Magic.Docking
{
}

namespace Crownwood.Magic.Collections
{
    /// <summary>
    /// A CollectionBase that reports each change, so an owner can keep its controls in step.
    /// </summary>
    public class CollectionWithEvents : System.Collections.CollectionBase
    {
        public delegate void CollectionChange(int index, object value);

        public event CollectionChange Inserted;
        public event CollectionChange Removed;
        public event System.EventHandler Cleared;

        protected override void OnInsertComplete(int index, object value)
        {
            if (Inserted != null)
                Inserted(index, value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (Removed != null)
                Removed(index, value);
        }

        protected override void OnClearComplete()
        {
            if (Cleared != null)
                Cleared(this, System.EventArgs.Empty);
        }
    }
}
