using System;
using System.Collections;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// A collection holding <tt>Entity</tt> objects.
	/// </summary>
	[Serializable()]
	public class EntityCollection : CollectionBase
	{
		/// <summary>
		/// Initialises a new empty instance of EntityCollection.
		/// </summary>
		public EntityCollection()
		{
		}

		/// <summary>
		/// Adds an <see cref="Entity"/> to the end of the <see cref="EntityCollection"/>.
		/// </summary>
		/// <param name="val">The <see cref="Entity"/> to add.</param>
		/// <returns>The index at which the new element was inserted.</returns>
		public int Add(Entity val)
		{
			return List.Add(val);
		}

		/// <summary>
		/// Removes a member from the <see cref="EntityCollection"/>.
		/// </summary>
		/// <param name="val">The <see cref="Entity"/> to remove.</param>
		public void Remove(Entity val)
		{
			List.Remove(val);
		}
	}
}
