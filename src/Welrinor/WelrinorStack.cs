using System.Collections.Generic;

namespace Welrinor
{
    /// <summary>
    /// A stack whose items can also be taken out from the middle.
    /// </summary>
    public class WelrinorStack<T>
    {
        private readonly List<T> items = new List<T>();

        public void Push(T item)
        {
            items.Add(item);
        }

        public T Peek()
        {
            return items[items.Count - 1];
        }

        public bool IsEmpty()
        {
            return items.Count == 0;
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void Remove(T item)
        {
            items.Remove(item);
        }
    }
}
