using System;
using System.Collections;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// A collection holding <tt>Block</tt> objects.
	/// </summary>
	[Serializable()]
	public class BlockCollection : CollectionBase
	{
		/// <summary>
		/// Initialises a new empty instance of BlockCollection.
		/// </summary>
		public BlockCollection()
		{
		}

		/// <summary>
		/// Initialises a new instance of BlockCollection based on another BlockCollection.
		/// </summary> 
		/// <param name="val">A BlockCollection from which the contents are copied</param>
		public BlockCollection(BlockCollection val)
		{
			// Blocks are shared by reference with the source collection. A null source throws a
			// NullReferenceException.
			this.AddRange(val);
		}

		/// <summary>
		/// Initialises a new instance of BlockCollection containing an array of Block objects.
		/// </summary>
		/// <param name="val">A array of Block objects with which to intialise the collection</param>
		public BlockCollection(Block[] val)
		{
			// Elements are added in order. A null array throws a NullReferenceException.
			this.AddRange(val);
		}

		/// <summary>
		/// Represents the entry at the specified index of the Block.
		/// </summary>
		/// <param name="index">The zero-based index of the entry to locate in the collection.</param>
		/// <value>The entry at the specified index of the collection.</value>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is outside the valid range of indexes for the collection.</exception>
		public Block this[int index] 
		{
			// The cast throws InvalidCastException if a non-Block entered the list through the
			// untyped IList view.
			get { return ((Block)List[index]); }
			// No type or null check is made here.
			set { List[index] = value; }
		}

		/// <summary>
		/// Adds a <see cref="Block"/> with the specified value to the 
		/// <see cref="BlockCollection"/>.
		/// </summary>
		/// <param name="val">The <see cref="Block"/> to add.</param>
		/// <returns>The index at which the new element was inserted.</returns>
		/// <seealso cref="BlockCollection.AddRange(Block[])"/>
		public int Add(Block val)
		{
			// Appends the item and returns its index. Nulls and duplicate references are accepted.
			return List.Add(val);
		}

		/// <summary>
		/// Copies the elements of an array to the end of the BlockCollection.
		/// </summary>
		/// <param name="val">An array of type Block containing the objects to add to the collection.</param>
		/// <returns>None.</returns>
		/// <see cref="BlockCollection.Add"/>
		public void AddRange(Block[] val)
		{
			// A failure part way keeps the blocks that were already added.
			for (int i = 0; i < val.Length; i++)
			{
				this.Add(val[i]);
			}
		}
		
		/// <summary>
		/// Adds the contents of another BlockCollection to the end of the collection.
		/// </summary>
		/// <param name="val">A BlockCollection containing the objects to add to the collection.</param>
		/// <returns>None</returns>
		/// <see cref="BlockCollection.Add"/>
		public void AddRange(BlockCollection val)
		{
			// Adding a collection to itself never ends, because Count grows with each Add.
			for (int i = 0; i < val.Count; i++)
			{
				this.Add(val[i]);
			}
		}
		
		/// <summary>
		/// Determines whether a specfic Block value is in the BlockCollection.
		/// </summary>
		/// <param name="val">The Block value to locate in the BlockCollection.</param>
		/// <returns><c>true</c> if value is found in the BlockCollection; otherwise, <c>false</c>.</returns>
		/// <see cref="BlockCollection.IndexOf"/>
		public bool Contains(Block val)
		{
			// The match uses Equals, which means reference identity unless Block overrides it.
			return List.Contains(val);
		}

		/// <summary>
		/// Copies the BlockCollection values to a one-dimensional System.Array instance at the 
		/// specified index.
		/// </summary>
		/// <param name="array">The one-dimensional System.Array that is the  destination of the values copied from BlockCollection.</param>
		/// <param name="index">The index in array where copying begins.</param>
		/// <returns>None.</returns>
		/// <exception cref="System.ArgumentException">
		///		<para><paramref name="array"/> is multidimensional.</para>
		///		<para>-or-</para>
		///		<para>The number of elements in the <see cref="BlockCollection"/> is greater than
		///     the available space between <paramref name="index"/> and the end of
		///     <paramref name="array"/>.</para>
		/// </exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is <see langword="null"/>. </exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than <paramref name="array"/>'s lowbound. </exception>
		/// <seealso cref="System.Array"/>
		public void CopyTo(Block[] array, int index)
		{
			// Throws if the destination cannot hold the elements from the given index onward.
			List.CopyTo(array, index);
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a Block value in the BlockCollection.
		/// </summary>
		/// <param name="val">The <see cref="Block"/> value to locate in the BlockCollection.</param>
		/// <returns>The zero-based index of the first occurrence of the Block value if found; otherwise, -1.</returns>
		/// <seealso cref="BlockCollection.Contains"/>
		public int IndexOf(Block val)
		{
			// Returns -1 when the value is absent, or the first index if it appears more than
			// once.
			return List.IndexOf(val);
		}

		/// <summary>
		/// Inserts a Block into the BlockCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <paramref name="val"/> should be inserted.</param>
		/// <param name="val">The <see cref="Block"/> to insert.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than zero.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is equal to or greater than <see cref="BlockCollection.Count"/>.</exception>
		/// <seealso cref="BlockCollection.Add"/>
		public void Insert(int index, Block val)
		{
			// An index equal to Count appends the item.
			List.Insert(index, val);
		}
		
		/// <summary>
		/// Returns an enumerator that can iterate through the BlockCollection.
		/// </summary>
		/// <returns>A BlockEnumerator over the collection.</returns>
		/// <seealso cref="System.Collections.IEnumerator"/>
		public new BlockEnumerator GetEnumerator()
		{
			// Hides the base enumerator so that foreach yields Block directly.
			return new BlockEnumerator(this);
		}
		
		/// <summary>
		/// Removes a member from the <see cref="BlockCollection"/>.
		/// </summary>
		/// <param name="val">The <see cref="Block"/> value to remove from the <see cref="BlockCollection"/>.</param>
		/// <returns>None.</returns>
		/// <exception cref="System.ArgumentException">The <paramref name="val"/> value was not found in the <see cref="BlockCollection"/>.</exception>
		public void Remove(Block val)
		{
			// Only the first occurrence is removed.
			List.Remove(val);
		}

		/// <summary>
		/// Enumerator for BlockCollection
		/// </summary>
		public class BlockEnumerator : System.Collections.IEnumerator
			// The base class for the strongly typed collection enumerator.
		{
			/// <summary>
			/// Changing the collection during enumeration makes the base enumerator throw on
			/// MoveNext.
			/// </summary>
			private System.Collections.IEnumerator	baseEnumerator;

			/// <summary>
			/// Initialises an instance of the BlockEnumerator.
			/// </summary>
			/// <param name="collection">The collection to enumerate.</param>
			public BlockEnumerator(BlockCollection collection)
			{
				// The cast goes through IEnumerable to get the base enumerator and avoid recursing
				// into the typed GetEnumerator.
				this.baseEnumerator = ((System.Collections.IEnumerable)(collection)).GetEnumerator();
			}

			/// <summary>
			/// Gets the current element in the collection.
			/// </summary>
			public Block Current
			{
				// The cast throws InvalidCastException if the list holds a foreign object.
				get { return ((Block)(this.baseEnumerator.Current)); }
			}

			/// <summary>
			/// Explicit implementation for untyped callers.
			/// </summary>
			object System.Collections.IEnumerator.Current
			{
				// Infrastructure.
				get { return baseEnumerator.Current; }
			}

			/// <summary>
			/// Moves to the next element in the collection.
			/// </summary>
			/// <returns><c>true</c> if the enumerator was successfully advanced to the next element; otherwise, <c>false</c>.</returns>
			public bool MoveNext()
			{
				// For an empty collection the first call returns false.
				return baseEnumerator.MoveNext();
			}
            
			/// <summary>
			/// Sets the enumerator to its initial position, before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				// After Reset, MoveNext must be called before Current is read.
				baseEnumerator.Reset();
			}
		}
	}
}
