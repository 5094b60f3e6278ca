using System;
using System.ComponentModel;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Defines a position in three dimensions.
	/// </summary>
	[Serializable(), TypeConverter(typeof(ExpandableObjectConverter))]
	public class Position
	{
		/// <summary>
		/// The coordinates start at the origin.
		/// </summary>
		private float x = 0;
		private float y = 0;
		private float z = 0;

		/// <summary>
		/// Construct and initialise a new instance of <tt>Position</tt>.
		/// </summary>
		public Position()
		{
		}

		/// <summary>
		/// Gets and sets the X coordinate.
		/// </summary>
		[Description("The X coordinate.")]
		public float X
		{
			get{ return x;}
			set{ x = value;}
		}

		/// <summary>
		/// Gets and sets the Y coordinate.
		/// </summary>
		[Description("The Y coordinate.")]
		public float Y
		{
			get{ return y;}
			set{ y = value;}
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
			return x + ", " + y + ", " + z;
		}
	}
}
