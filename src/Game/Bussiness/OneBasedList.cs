/*
 * A 1-based wrapper over List<T>. The indexer, Insert, RemoveAt and IndexOf shift positions by
 * one, and bounds are checked before the inner list is touched, so a bad position throws
 * ArgumentOutOfRangeException with a 1-based message. Add, AddRange, Remove, Contains, Clear and
 * enumeration pass straight through in list order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class OneBasedList<T> : IEnumerable<T>
    {
        readonly List<T> list = new List<T>();

        public OneBasedList()
        {
        }

        public OneBasedList(IEnumerable<T> collection)
        {
            // The collection is copied into a new inner list.
            list = new List<T>(collection);
        }

        public T this[int index]
        {
            get
            {
                CheckIndex(index);
                // Position 1 maps to the inner list's element 0.
                return this.list[index - 1];
            }
            set
            {
                CheckIndex(index);
                this.list[index - 1] = value;
            }
        }

        public int Count
        {
            get
            {
                return this.list.Count;
            }
        }

        public bool ContainsIndex(int index)
        {
            // For three items only 1, 2 and 3 are valid.
            return index >= 1 && index <= this.list.Count ? true : false;
        }

        public void Add(T item)
        {
            this.list.Add(item);
        }

        public void AddRange(IEnumerable<T> collection)
        {
            this.list.AddRange(collection);
        }

        public void Insert(int position, T item)
        {
            CheckInsertPosition(position);
            // Position Count + 1 appends: with three items, Insert(4, x) becomes an inner insert
            // at 3.
            this.list.Insert(position - 1, item);
        }

        public bool Remove(T item)
        {
            return this.list.Remove(item);
        }

        public void RemoveAt(int position)
        {
            CheckIndex(position);
            this.list.RemoveAt(position - 1);
        }

        public int IndexOf(T item)
        {
            var index = this.list.IndexOf(item);
            // -1 is kept for not found; a match at inner element 0 is reported as 1.
            return index == -1 ? -1 : (index + 1);
        }

        public void Clear()
        {
            this.list.Clear();
        }

        public bool Contains(T item)
        {
            return this.list.Contains(item);
        }

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        void CheckIndex(int index)
        {
            // On an empty list every index fails one of these checks.
            if (index < 1)
            {
                throw new System.ArgumentOutOfRangeException("此list的index必须大于等于1");
            }

            if (index > list.Count)
            {
                throw new System.ArgumentOutOfRangeException("index", string.Format("Index[{0}] must be between 1 and {1}", index, list.Count));
            }
        }

        void CheckInsertPosition(int position)
        {
            if (position < 1)
            {
                throw new System.ArgumentOutOfRangeException("插入的位置必须 必须大于等于1");
            }

            // Valid positions run from 1 to Count + 1, one past the indexer's range.
            if (position < 1 || position > (list.Count + 1))
            {
                throw new System.ArgumentOutOfRangeException("position", string.Format("Insert position[{0}] must be between 1 and {1}", position, list.Count + 1));
            }
        }
    }
}
