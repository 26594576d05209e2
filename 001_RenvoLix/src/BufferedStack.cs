/*
 * Delays every change to a stack until commit. pop only counts a pending removal and push only
 * queues a pending addition, so count, peek, get and enumeration keep seeing the old contents for
 * the rest of the frame. commit first pops the counted number of items, which it returns in pop
 * order, and then pushes the queued items in the order they were pushed. count_after_commit takes
 * pending pops into account but ignores pending pushes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvoLix {
    /// <summary>
    /// A stack that allows for buffered and conditional additions and deletions.
    /// </summary>
    /// <typeparam name="T">Type of object</typeparam>
    public class BufferedStack<T> : IEnumerable<T> {
        Stack<T> items;
        Queue<T> items_add;
        int removecount;

        /// <summary>
        /// Constructor for the stack.
        /// </summary>
        public BufferedStack() {
            items = new Stack<T>();
            items_add = new Queue<T>();
            removecount = 0;
        }

        // Accessors
        public int count { get { return items.Count; } }
        /// <summary>
        /// Pending pushes are not included, so a value of 0 still allows queued items to arrive at
        /// the next commit.
        /// </summary>
        public int count_after_commit { get { return items.Count - removecount; } }

        /// <summary>
        /// Peeks the item at the top of the stack.
        /// </summary>
        /// <returns>The item at the top of the stack</returns>
        public T peek() {
            return items.Peek();
        }

        /// <summary>
        /// Gets an item in the stack at a specified index.
        /// </summary>
        /// <param name="index">Index to retreive</param>
        /// <returns>Item at index</returns>
        public T get(int index) {
            // Stack enumerates from the top, so index 0 is the top item and get(1) is the item
            // just below it.
            return items.ElementAt(index);
        }

        /// <summary>
        /// Pops the item from the buffered stack.
        /// </summary>
        public void pop() {
            // The number of pops between commits must not exceed the live item count, because
            // commit calls Stack.Pop once per pop and Pop throws on an empty stack.
            removecount++;
        }

        /// <summary>
        /// Pushes an item to the buffered stack.
        /// </summary>
        /// <param name="item">Item to push</param>
        public void push(T item) {
            items_add.Enqueue(item);
        }

        /// <summary>
        /// Commits an operation to the stack.
        /// </summary>
        /// <returns>Item queue that was removed</returns>
        public Queue<T> commit() {
            Queue<T> itemsdeleted = new Queue<T>();
            // Removals run before additions, so a pop and a push in the same frame take out the
            // old top and never the newly pushed item.
            for (int i = 0; i < removecount; i++) {
                itemsdeleted.Enqueue(items.Pop());
            }
            removecount = 0;

            while (items_add.Count > 0) {
                items.Push(items_add.Dequeue());
            }
            return itemsdeleted;
        }
        
        #region IEnumerable
        public IEnumerator<T> GetEnumerator() {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return items.GetEnumerator();
        }
        #endregion
    }
}
