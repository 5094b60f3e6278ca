using System;
using System.ComponentModel;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Defines a timed event: entities that enter the level at a given time.
	/// </summary>
	[Serializable(), DefaultProperty("Time")]
	public class TimedEvent
	{
		/// <summary>
		/// The time in seconds from the start of the level.
		/// </summary>
		private float				time		= 0;
		/// <summary>
		/// The entities, created once with the timed event.
		/// </summary>
		private EntityCollection	entities	= new EntityCollection();

		/// <summary>
		/// Construct and initialise a new instance of <tt>TimedEvent</tt>.
		/// </summary>
		public TimedEvent()
		{
		}

		/// <summary>
		/// Gets and sets the time of the event in seconds.
		/// </summary>
		[Description("The time in seconds from the start of the level when the entities enter."), Category("Behaviour")]
		public float Time
		{
			get{ return time;}
			set{ time = value;}
		}

		/// <summary>
		/// Gets the collection of entities.
		/// </summary>
		[Description("The entities."), Category("Misc"), Browsable(false)]
		public EntityCollection Entities{ get{ return entities;} }
	}
}
