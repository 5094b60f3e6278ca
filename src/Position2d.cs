using System;
using System.ComponentModel;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Defines a position in two dimensions.
	/// </summary>
	[Serializable(), TypeConverter(typeof(ExpandableObjectConverter))]
	public class Position2d
	{
		/// <summary>
		/// The coordinates start at the origin.
		/// </summary>
		private float x = 0;
		private float y = 0;

		/// <summary>
		/// Construct and initialise a new instance of <tt>Position2d</tt>.
		/// </summary>
		public Position2d()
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
		/// Gets the coordinates as the arguments of a script call.
		/// </summary>
		/// <returns>"x, y"</returns>
		public override string ToString()
		{
			return x + ", " + y;
		}
	}
}
