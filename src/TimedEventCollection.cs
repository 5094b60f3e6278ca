using System;
using System.Collections;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// A collection holding <tt>TimedEvent</tt> objects.
	/// </summary>
	[Serializable()]
	public class TimedEventCollection : CollectionBase
	{
		/// <summary>
		/// Initialises a new empty instance of TimedEventCollection.
		/// </summary>
		public TimedEventCollection()
		{
		}

		/// <summary>
		/// Initialises a new instance of TimedEventCollection based on another TimedEventCollection.
		/// </summary> 
		/// <param name="val">A TimedEventCollection from which the contents are copied</param>
		public TimedEventCollection(TimedEventCollection val)
		{
			// The items are added by reference, so both collections share the same TimedEvent
			// objects. Passing null throws a NullReferenceException when Count is read.
			this.AddRange(val);
		}

		/// <summary>
		/// Initialises a new instance of TimedEventCollection containing any array of TimedEvent objects.
		/// </summary>
		/// <param name="val">A array of TimedEvent objects with which to intialise the collection</param>
		public TimedEventCollection(TimedEvent[] val)
		{
			// The array's elements are added by reference in array order. A null array throws a
			// NullReferenceException when Length is read.
			this.AddRange(val);
		}

		/// <summary>
		/// Represents the entry at the specified index of the TimedEvent.
		/// </summary>
		/// <param name="index">The zero-based index of the entry to locate in the collection.</param>
		/// <value>The entry at the specified index of the collection.</value>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is outside the valid range of indexes for the collection.</exception>
		public TimedEvent this[int index] 
		{
			// The cast throws InvalidCastException if a non-TimedEvent reached the inner list
			// through the untyped IList view of CollectionBase.
			get { return ((TimedEvent)List[index]); }
			// Nothing here checks the type, so a null value or another type is stored as given.
			set { List[index] = value; }
		}

		/// <summary>
		/// Adds a <see cref="TimedEvent"/> with the specified value to the 
		/// <see cref="TimedEventCollection"/> .
		/// </summary>
		/// <param name="val">The <see cref="TimedEvent"/> to add.</param>
		/// <returns>The index at which the new element was inserted.</returns>
		/// <seealso cref="TimedEventCollection.AddRange(TimedEvent[])"/>
		public int Add(TimedEvent val)
		{
			// CollectionBase appends the item and returns its new index. Null and duplicate
			// references are accepted.
			return List.Add(val);
		}

		/// <summary>
		/// Copies the elements of an array to the end of the TimedEventCollection.
		/// </summary>
		/// <param name="val">An array of type TimedEvent containing the objects to add to the collection.</param>
		/// <returns>None.</returns>
		/// <see cref="TimedEventCollection.Add"/>
		public void AddRange(TimedEvent[] val)
		{
			// Elements are added one at a time through Add, so a failure part way leaves the
			// earlier elements in the collection.
			for (int i = 0; i < val.Length; i++)
			{
				this.Add(val[i]);
			}
		}
		
		/// <summary>
		/// Adds the contents of another TimedEventCollection to the end of the collection.
		/// </summary>
		/// <param name="val">A TimedEventCollection containing the objects to add to the collection.</param>
		/// <returns>None</returns>
		/// <see cref="TimedEventCollection.Add"/>
		public void AddRange(TimedEventCollection val)
		{
			// Count is read on every pass. Passing this collection to itself keeps adding until
			// memory runs out, because each Add raises Count.
			for (int i = 0; i < val.Count; i++)
			{
				this.Add(val[i]);
			}
		}
		
		/// <summary>
		/// Determines whether a specfic TimedEvent value is in the TimedEventCollection.
		/// </summary>
		/// <param name="val">The TimedEvent value to locate in the TimedEventCollection.</param>
		/// <returns><c>true</c> if value is found in the TimedEventCollection; otherwise, <c>false</c>.</returns>
		/// <see cref="TimedEventCollection.IndexOf"/>
		public bool Contains(TimedEvent val)
		{
			// The match uses Equals, which is reference equality unless TimedEvent overrides it.
			return List.Contains(val);
		}

		/// <summary>
		/// Copies the TimedEventCollection values to a one-dimensional System.Array instance at the 
		/// specified index.
		/// </summary>
		/// <param name="array">The one-dimensional System.Array that is the  destination of the values copied from TimedEventCollection.</param>
		/// <param name="index">The index in array where copying begins.</param>
		/// <returns>None.</returns>
		/// <exception cref="System.ArgumentException">
		///		<para><paramref name="array"/> is multidimensional.</para>
		///		<para>-or-</para>
		///		<para>The number of elements in the <see cref="TimedEventCollection"/> is greater than
		///     the available space between <paramref name="index"/> and the end of
		///     <paramref name="array"/>.</para>
		/// </exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is <see langword="null"/>. </exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than <paramref name="array"/>'s lowbound. </exception>
		/// <seealso cref="System.Array"/>
		public void CopyTo(TimedEvent[] array, int index)
		{
			// The typed array makes the runtime throw if an element cannot be stored as a
			// TimedEvent.
			List.CopyTo(array, index);
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a TimedEvent value in the TimedEventCollection.
		/// </summary>
		/// <param name="val">The <see cref="TimedEvent"/> value to locate in the TimedEventCollection.</param>
		/// <returns>The zero-based index of the first occurrence of the TimedEvent value if found; otherwise, -1.</returns>
		/// <seealso cref="TimedEventCollection.Contains"/>
		public int IndexOf(TimedEvent val)
		{
			// Returns -1 when the value is not found. Only the first of any duplicates is
			// reported.
			return List.IndexOf(val);
		}

		/// <summary>
		/// Inserts a TimedEvent into the TimedEventCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <paramref name="val"/> should be inserted.</param>
		/// <param name="val">The <see cref="TimedEvent"/> to insert.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than zero.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is equal to or greater than <see cref="TimedEventCollection.Count"/>.</exception>
		/// <seealso cref="TimedEventCollection.Add"/>
		public void Insert(int index, TimedEvent val)
		{
			// An index equal to Count is accepted by the inner list and appends the item.
			List.Insert(index, val);
		}
		
		/// <summary>
		/// Returns an enumerator that can iterate through the TimedEventCollection.
		/// </summary>
		/// <returns>A TimedEventEnumerator over the collection.</returns>
		/// <seealso cref="System.Collections.IEnumerator"/>
		public new TimedEventEnumerator GetEnumerator()
		{
			// This hides CollectionBase.GetEnumerator, so foreach over the typed collection yields
			// TimedEvent without a cast.
			return new TimedEventEnumerator(this);
		}
		
		/// <summary>
		/// Removes a member from the <see cref="TimedEventCollection"/>.
		/// </summary>
		/// <param name="val">The <see cref="TimedEvent"/> value to remove from the <see cref="TimedEventCollection"/>.</param>
		/// <returns>None.</returns>
		/// <exception cref="System.ArgumentException">The <paramref name="val"/> value was not found in the <see cref="TimedEventCollection"/>.</exception>
		public void Remove(TimedEvent val)
		{
			// Only the first matching reference is removed.
			List.Remove(val);
		}

		/// <summary>
		/// Enumerator for TimedEventCollection
		/// </summary>
		public class TimedEventEnumerator : System.Collections.IEnumerator
			// The base class for the strongly typed collection enumerator.
		{
			/// <summary>
			/// The enumerator wraps the list's own enumerator, so changing the collection while
			/// enumerating makes MoveNext throw.
			/// </summary>
			private System.Collections.IEnumerator	baseEnumerator;

			/// <summary>
			/// Initialises an instance of the TimedEventEnumerator.
			/// </summary>
			/// <param name="collection">The collection to enumerate.</param>
			public TimedEventEnumerator(TimedEventCollection collection)
			{
				// The cast goes through IEnumerable to reach the base enumerator rather than the
				// typed GetEnumerator, which would recurse forever.
				this.baseEnumerator = ((System.Collections.IEnumerable)(collection)).GetEnumerator();
			}

			/// <summary>
			/// Gets the current element in the collection.
			/// </summary>
			public TimedEvent Current
			{
				// The cast throws InvalidCastException if a foreign object is in the list.
				get { return ((TimedEvent)(this.baseEnumerator.Current)); }
			}

			/// <summary>
			/// Explicit implementation so that untyped callers still receive an object.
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
				// Returns false once the end is passed. For an empty collection the first call
				// returns false.
				return baseEnumerator.MoveNext();
			}
            
			/// <summary>
			/// Sets the enumerator to its initial position, before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				// After Reset, MoveNext must be called before Current can be read.
				baseEnumerator.Reset();
			}
		}
	}
}
