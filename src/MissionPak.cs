using System;
using System.ComponentModel;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Defines a mission pak, a named set of levels.
	/// </summary>
	[Serializable(), DefaultProperty("Name")]
	public class MissionPak
	{
		/// <summary>
		/// The name stays null until it is set; publishing needs it.
		/// </summary>
		private string			name		= null;
		/// <summary>
		/// The levels, created once with the mission pak.
		/// </summary>
		private LevelCollection	levels		= new LevelCollection();

		/// <summary>
		/// Construct and initialise a new instance of <tt>MissionPak</tt>.
		/// </summary>
		public MissionPak()
		{
		}

		/// <summary>
		/// Gets and sets the name of the mission pak.
		/// </summary>
		[Description("The name of the mission pak, also the name of the folder it is published to."), Category("Misc")]
		public string Name
		{
			get{ return name;}
			set{ name = value;}
		}

		/// <summary>
		/// Gets the collection of levels.
		/// </summary>
		[Description("The levels."), Category("Misc"), Browsable(false)]
		public LevelCollection Levels{ get{ return levels;} }
	}
}
