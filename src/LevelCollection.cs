using System;
using System.Collections;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// A collection holding <tt>Level</tt> objects.
	/// </summary>
	[Serializable()]
	public class LevelCollection : CollectionBase
	{
		/// <summary>
		/// Initialises a new empty instance of LevelCollection.
		/// </summary>
		public LevelCollection()
		{
		}

		/// <summary>
		/// Adds a <see cref="Level"/> to the end of the <see cref="LevelCollection"/>.
		/// </summary>
		/// <param name="val">The <see cref="Level"/> to add.</param>
		/// <returns>The index at which the new element was inserted.</returns>
		public int Add(Level val)
		{
			return List.Add(val);
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a Level in the LevelCollection.
		/// </summary>
		/// <param name="val">The <see cref="Level"/> to locate.</param>
		/// <returns>The zero-based index if found; otherwise, -1.</returns>
		public int IndexOf(Level val)
		{
			return List.IndexOf(val);
		}

		/// <summary>
		/// Inserts a Level into the LevelCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <paramref name="val"/> should be inserted.</param>
		/// <param name="val">The <see cref="Level"/> to insert.</param>
		public void Insert(int index, Level val)
		{
			List.Insert(index, val);
		}

		/// <summary>
		/// Removes a member from the <see cref="LevelCollection"/>.
		/// </summary>
		/// <param name="val">The <see cref="Level"/> to remove.</param>
		public void Remove(Level val)
		{
			List.Remove(val);
		}
	}
}
