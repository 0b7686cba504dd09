/*
 * Typed wrapper that keeps TabPage items in the List of the CollectionWithEvents base. Each method
 * forwards to that List, adding a cast when reading and a lookup by title.
 */
namespace Crownwood.Magic.Collections
{
    public class TabPageCollection : CollectionWithEvents
    {
        public Controls.TabPage Add(Controls.TabPage value)
        {
            List.Add(value);
            return value;
        }

        public void AddRange(Controls.TabPage[] values)
        {
            // Pages are added one at a time through Add, in array order.
            foreach (var page in values) Add(page);
        }

        public void Remove(Controls.TabPage value)
        {
            List.Remove(value);
        }

        public void Insert(int index, Controls.TabPage value)
        {
            List.Insert(index, value);
        }

        public bool Contains(Controls.TabPage value)
        {
            return List.Contains(value);
        }

        /// <summary>
        /// The as cast gives null for an element that is not a TabPage.
        /// </summary>
        public Controls.TabPage this[int index] => List[index] as Controls.TabPage;

        public Controls.TabPage this[string title]
        {
            get
            {
                // A linear scan where the first page whose Title equals title wins, so duplicate
                // titles resolve to the earliest one; null means no match.
                foreach (Controls.TabPage page in List)
                    if (page.Title == title)
                        return page;

                return null;
            }
        }

        public int IndexOf(Controls.TabPage value)
        {
            return List.IndexOf(value);
        }
    }
}
