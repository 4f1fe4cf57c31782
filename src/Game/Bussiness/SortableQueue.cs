using System.Collections.Generic;

namespace Game.Bussiness
{
	//Queue that hands out the most recently added item first
	public class SortableQueue<T> where T : class
	{
		/// <summary>
		/// The last element of the list is the top; pushing and popping at the end keeps both
		/// operations O(1).
		/// </summary>
		List<T> queue = new List<T>();

		//Add an item
		public void Enqueue(T item)
		{
			queue.Add(item);
		}

		//Remove and return the last added item
		public T Dequeue()
		{
			if (queue.Count > 0)
			{
				T item = queue[queue.Count - 1];
				queue.RemoveAt(queue.Count - 1);
				return item;
			}
			// An empty queue returns null instead of throwing, so callers cannot tell empty from a
			// stored null.
			return default(T);
		}
		//Return the last added item without removing it
		public T Front()
		{
			if (queue.Count > 0)
			{
				return queue[queue.Count - 1];
			}
			return default(T);
		}

		//Remove all items
		public void Clean()
		{
			queue.Clear();
		}

		/// <summary>
		/// Size, Count and Length all return the same number.
		/// </summary>
		public int Size()
		{
			return queue.Count;
		}
		public int Count()
		{
			return queue.Count;
		}
		public int Length()
		{
			return queue.Count;
		}
		public void SortLess()
		{

		}
		public void SortGreater()
		{

		}
	}
}
