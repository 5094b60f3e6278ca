using System;
using System.ComponentModel;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Defines a colour by its red, green, blue and alpha parts, each from 0 to 255.
	/// </summary>
	[Serializable(), TypeConverter(typeof(ExpandableObjectConverter))]
	public class RGBAColour
	{
		/// <summary>
		/// A new colour is opaque white.
		/// </summary>
		private byte r = 255;
		private byte g = 255;
		private byte b = 255;
		private byte a = 255;

		/// <summary>
		/// Construct and initialise a new instance of <tt>RGBAColour</tt>.
		/// </summary>
		public RGBAColour()
		{
		}

		/// <summary>
		/// Gets and sets the red part.
		/// </summary>
		[Description("The red part, from 0 to 255.")]
		public byte R
		{
			get{ return r;}
			set{ r = value;}
		}

		/// <summary>
		/// Gets and sets the green part.
		/// </summary>
		[Description("The green part, from 0 to 255.")]
		public byte G
		{
			get{ return g;}
			set{ g = value;}
		}

		/// <summary>
		/// Gets and sets the blue part.
		/// </summary>
		[Description("The blue part, from 0 to 255.")]
		public byte B
		{
			get{ return b;}
			set{ b = value;}
		}

		/// <summary>
		/// Gets and sets the alpha (opacity) part.
		/// </summary>
		[Description("The alpha (opacity) part, from 0 (transparent) to 255 (opaque).")]
		public byte A
		{
			get{ return a;}
			set{ a = value;}
		}

		/// <summary>
		/// Gets the parts as the arguments of a script call.
		/// </summary>
		/// <returns>"r, g, b, a"</returns>
		public override string ToString()
		{
			return r + ", " + g + ", " + b + ", " + a;
		}
	}
}
