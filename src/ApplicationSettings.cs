using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms.Design;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Stores program settings like the game folder.
	/// </summary>
	[Serializable(), DefaultProperty("GameFolder")]
	public class ApplicationSettings : ICloneable
	{
		/// <summary>
		/// A null folder stays null until it is set.
		/// </summary>
		private string			gameFolder		= null;

		/// <summary>
		/// Construct and initialise a new instance of <tt>ApplicationSettings</tt>.
		/// </summary>
		public ApplicationSettings()
		{
		}
			
		/// <summary>
		/// Clone the <tt>ApplicationSettings</tt> object.
		/// </summary>
		/// <returns>The cloned (exact copy) of this <tt>ApplicationSettings</tt> object.</returns>
		public virtual object Clone()
		{
			// The copy is shallow, but the only field is an immutable string, so the clone is
			// independent.
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Gets and sets the Alien Abduction game folder.
		/// </summary>
		[Description("The folder where Alien Abduction is installed."), Editor(typeof(FolderNameEditor), typeof (UITypeEditor)), Category("Folders")]
		public string GameFolder
		{
			get{ return gameFolder;}
			set{ gameFolder = value;}
		}

		/// <summary>
		/// Gets the path of the settings file, which lives beside the program whatever the working folder.
		/// </summary>
		public static string FilePath
		{
			get{ return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml");}
		}

		/// <summary>
		/// Gets the folder where mission paks are published.
		/// </summary>
		[Description("The folder where mission paks will be published."), Category("Folders")]
		public string PublishFolder
		{
			// Built by string concatenation without checking. If GameFolder is null the result is
			// "\scripts\levels\". A trailing backslash on GameFolder gives a doubled separator.
			get{ return gameFolder + @"\scripts\levels\";}
		}
	}
}
