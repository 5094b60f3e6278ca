/*
 * Checks a new main form's caption, settings object, toolbar buttons and images, then that
 * settings are read from settings.xml in the program's base folder whatever the working folder,
 * and stay at their defaults when the file is missing. Test parallelization is off for the
 * assembly because this test rewrites that file and changes the process-wide working folder.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlienAbductionMissionPakEditor.Tests
{
	/// <summary>
	/// Starting the editor.
	/// </summary>
	public class MainFormTests
	{
		[Fact]
		public void StartsWithCaptionAndSettings()
		{
			using (MainForm form = new MainForm())
			{
				Assert.Equal("Alien Abduction - Mission Pak Editor", form.Text);
				Assert.NotNull(Ui.Field<ApplicationSettings>(form, "settings"));
				Assert.Equal(9, Ui.Field<ToolBar>(form, "toolBar1").Buttons.Count);
				Assert.Equal(15, Ui.Field<ImageList>(form, "smallImageList").Images.Count);
			}

			// From another working folder the settings beside the program are read; without them the defaults stay
			string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml");
			// Saved so the finally block can restore the file exactly.
			byte[] settings = File.ReadAllBytes(settingsFile);
			string workingFolder = Environment.CurrentDirectory;
			try
			{
				ApplicationSettings written = new ApplicationSettings();
				written.GameFolder = "game";
				using (Stream stream = File.Create(settingsFile))
					new SoapFormatter().Serialize(stream, written);
				// A new, empty working folder means a settings.xml looked up relatively would not
				// be found.
				Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "elsewhere-" + Guid.NewGuid())).FullName;
				using (MainForm form = new MainForm())
					Assert.Equal("game", Ui.Field<ApplicationSettings>(form, "settings").GameFolder);
				File.Delete(settingsFile);
				using (MainForm form = new MainForm())
					Assert.Null(Ui.Field<ApplicationSettings>(form, "settings").GameFolder);
			}
			finally
			{
				Directory.Delete(Environment.CurrentDirectory);
				Environment.CurrentDirectory = workingFolder;
				File.WriteAllBytes(settingsFile, settings);
			}
		}
	}
}
