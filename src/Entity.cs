using System;
using System.ComponentModel;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Defines an entity that a timed event adds to the level.
	/// </summary>
	[Serializable(), DefaultProperty("Type")]
	public class Entity
	{
		/// <summary>
		/// The types of entities.
		/// </summary>
		public enum EntityType
		{
			/// <summary>Background object.</summary>
			FuelDepotStatic						  =  0, 
			/// <summary>The Alien Spinner in the menu system.</summary>
			AlienSpinner					      =  2,
			/// <summary>Alien Landers.</summary>
			AlienLander							  =  3,
			/// <summary>Alien Bombers.</summary>
			AlienBomber							  =  5,
			/// <summary>Alien Spawner.</summary>
			AlienSpawner						  =  6,
			/// <summary>Alien Swarmers.</summary>
			AlienSwarmer						  =  7,
			/// <summary>Alien Turrets.</summary>
			AlienTurret						      =  8,
			/// <summary>Ground based lasers.</summary>
			AlienGunner						      =  9,
			/// <summary>Void Terror.</summary>
			AlienVoidTerror						  = 10,
			/// <summary>Stationary Void Terror.</summary>
			AlienLevelLaser						  = 11,
			/// <summary>Grunt aliens.</summary>
			AlienGrunt							  = 13,
			/// <summary>Drone aliens.</summary>
			AlienDrone							  = 14,
			/// <summary>Mutant aliens.</summary>
			AlienMutant							  = 15,
			/// <summary>Alien radar jammers.</summary>
			AlienRadarJammer					  = 16,
			/// <summary>VIP aliens.</summary>
			AlienVip							  = 17,
			/// <summary>Eye aliens.</summary>
			AlienEye							  = 19,
			/// <summary>Plasma power up.</summary>
			PowerUpPlasma						  = 35,
			/// <summary>Rocket power up.</summary>
			PowerUpHomingMissile				  = 36, 
			/// <summary>Laser power up.</summary>
			PowerUpLaser						  = 37, 
			/// <summary>Lightning power up.</summary>
			PowerUpLightning					  = 38, 
			/// <summary>Cloak power up.</summary>
			PowerUpCloak						  = 39, 
			/// <summary>Shield power up.</summary>
			PowerUpShield						  = 40, 
		}

		/// <summary>
		/// The enum numbers are explicit and not contiguous, so 0 (FuelDepotStatic) is the default
		/// type of a new entity. Renumbering a member changes the stored values.
		/// </summary>
		private EntityType      entityType;
		/// <summary>
		/// Each entity starts with its own position. The setter shares whatever reference is
		/// assigned.
		/// </summary>
		private Position2d		  position = new Position2d();

		/// <summary>
		/// Construct and initialise a new instance of <tt>Entity</tt>.
		/// </summary>
		public Entity()
		{
		}

		/// <summary>
		/// Gets and sets the type of this entity.
		/// </summary>
		[Description("The type of entity (landing alien, laser power up, etc."), Category("Behaviour")]
		public EntityType Type
		{
			get{ return entityType;}
			set{ entityType = value;}
		}

		/// <summary>
		/// Gets and sets the position of the entity.
		/// </summary>
		[Description("The starting position of the entity."), Category("Layout"), MergableProperty(false)]
		public Position2d Position
		{
			get{ return position;}
			set{ position = value;}
		}
	}
}
