using System;
using System.ComponentModel;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Defines a position in three dimensions: a <tt>Position2d</tt> with a Z coordinate.
	/// </summary>
	[Serializable(), TypeConverter(typeof(ExpandableObjectConverter))]
	public class Position : Position2d
	{
		/// <summary>
		/// The Z coordinate starts at the origin.
		/// </summary>
		private float z = 0;

		/// <summary>
		/// Construct and initialise a new instance of <tt>Position</tt>.
		/// </summary>
		public Position()
		{
		}

		/// <summary>
		/// Gets and sets the Z coordinate.
		/// </summary>
		[Description("The Z coordinate.")]
		public float Z
		{
			get{ return z;}
			set{ z = value;}
		}

		/// <summary>
		/// Gets the coordinates as the arguments of a script call.
		/// </summary>
		/// <returns>"x, y, z"</returns>
		public override string ToString()
		{
			return base.ToString() + ", " + z;
		}
	}
}
