namespace Crownwood.Magic.Collections
{
    public class TabPageCollection : CollectionWithEvents
    {
        /// <summary>
        /// Returns the page it was given.
        /// </summary>
        public Controls.TabPage Add(Controls.TabPage x)
        {
            List.Add(x);
            return x;
        }

        public void AddRange(Controls.TabPage[] x)
        {
            // Pages are added in array order; a null array throws NullReferenceException.
            foreach (var y in x) Add(y);
        }

        public void Remove(Controls.TabPage x)
        {
            List.Remove(x);
        }

        public void Insert(int x, Controls.TabPage y)
        {
            List.Insert(x, y);
        }

        public bool Contains(Controls.TabPage x)
        {
            return List.Contains(x);
        }

        /// <summary>
        /// Uses 'as', so an item that isn't a TabPage yields null instead of throwing.
        /// </summary>
        public Controls.TabPage this[int x] => List[x] as Controls.TabPage;

        public Controls.TabPage this[string x]
        {
            get
            {
                // Titles are compared with ==, which is case-sensitive. Returns the first match,
                // or null.
                foreach (Controls.TabPage y in List)
                    if (y.Title == x)
                        return y;

                return null;
            }
        }

        public int IndexOf(Controls.TabPage x)
        {
            return List.IndexOf(x);
        }
    }
}
