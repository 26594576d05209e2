using System.Collections.Generic;

namespace RenvoLix
{
    /// <summary>
    /// A special version of a list that allows elements to be added or removed while it's being looped through.
    /// Changes are buffered for the next loop.
    /// </summary>
    public class BufferedList<T> : IEnumerable<T> where T : class
    {
        List<T> items;
        public int count
        {
            get
            {
                return items.Count;
            }
        }
        public BufferedList()
        {
            this.items = new List<T>();
        }
        public void add(T t)
        {
            this.items.Add(t);
        }
        public void remove(T t)
        {
            // Removes only the first match; a missing item is ignored.
            this.items.Remove(t);
        }
        public void clear()
        {
            this.items.Clear();
        }
        /// <summary>
        /// Indexes the live list, not a loop snapshot.
        /// </summary>
        public T get(int index)
        {
            return this.items[index];
        }
        public IEnumerator<T> GetEnumerator()
        {
            // The copy is what lets add, remove and clear run during a foreach: the loop walks
            // this snapshot, so changes appear only in the next loop and never invalidate the
            // current enumerator.
            List<T> tempItems = new List<T>();
            tempItems.AddRange(this.items);
            return tempItems.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
