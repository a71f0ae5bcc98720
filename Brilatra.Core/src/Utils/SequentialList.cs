/*
 * Keeps an ordered list with a cursor for undo and redo. Add drops everything after the cursor,
 * appends the item and moves the cursor onto it. Undo returns the item at the cursor and then
 * steps back. Redo steps forward and then returns that item. The cursor starts at 0 and Clear
 * resets it to 0. Remove, Insert and the indexer change the list without moving the cursor.
 */
using System.Collections.Generic;
 
namespace Brilatra.Core.Utils
{
    /// <summary>
    /// 线性表
    /// </summary>
    public class SequentialList<T>
    {
        private List<T> list = new List<T>();

        private int cursorIndex;

        public void Add(T item)
        {
            // Steps undone past the cursor are dropped, so they can be neither undone nor redone.
            if (cursorIndex + 1 < Count)
            {
                list.RemoveRange(cursorIndex + 1, Count - cursorIndex - 1);
            }
            list.Add(item);
            
            // Each Add moves the cursor to the newest item.
            cursorIndex = Count - 1;
        }

        public void Remove(T item)
        {
            list.Remove(item);
        }

        public void Insert(int index, T item)
        {
            list.Insert(index, item);
        }

        /// <summary>
        /// Example: after adding A and B the cursor is 1. Undo returns B (cursor 0), Undo returns A
        /// (cursor -1), and a third Undo returns default(T); Redo then returns A again. On an empty
        /// list Undo also returns default(T), because 0 is not below Count.
        /// </summary>
        public T Undo()
        {

            if (cursorIndex < 0 || cursorIndex >= Count)
            {
                return default(T);
            }

            T result = this[cursorIndex];

            cursorIndex--;
            
            return result;
        }

        public T Redo()
        {
            // Redo stops at the last item and returns default(T) instead of moving past it.
            if (cursorIndex >= Count - 1)
            {
                return default(T);
            }

            cursorIndex++;
            return this[cursorIndex];
        }

        /// <summary>
        /// 获取集合元素
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public T this[int index]
        {
            get
            {
                return list[index];
            }
            set
            {
                list[index] = value;
            }
        }


        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        public void Clear()
        {
            cursorIndex = 0;
            list.Clear();
        }

        public int CursorIndex
        {
            get { return cursorIndex; }
        }

        public override string ToString()
        {
            return string.Join(", ", list.ToArray());
        }
    }
}
