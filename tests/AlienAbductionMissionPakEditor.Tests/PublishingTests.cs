/*
 * Tests publishing, the settings dialog and the about box through the editor's main window. xUnit
 * makes a new instance for each test, so every test gets a fresh form whose settings point at its
 * own temporary game folder. The constructor creates that folder, and Dispose deletes it and
 * restores settings.xml. Publish clicks a toolbar button while a timer waits for a message box,
 * then records the box's text and answers it. Published files are checked under scripts\levels\Pak
 * in the game folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlienAbductionMissionPakEditor.Tests
{
	/// <summary>
	/// Publishing a mission pak, the settings dialog and the about box.
	/// </summary>
	public class PublishingTests : IDisposable
	{
		/// <summary>
		/// Field initializers run in order, so settings.xml is copied before the form starts;
		/// Dispose writes this copy back.
		/// </summary>
		private readonly byte[] settingsFile = File.ReadAllBytes("settings.xml");
		private readonly MainForm form = Ui.Start();
		private readonly string gameFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

		public PublishingTests()
		{
			Directory.CreateDirectory(gameFolder);
			// Only the in-memory settings are changed; the Cancel case below still expects
			// settings.xml to equal the saved bytes.
			Ui.Field<ApplicationSettings>(form, "settings").GameFolder = gameFolder;
		}

		public void Dispose()
		{
			form.Dispose();
			// Undoes the rewrite of settings.xml made when the settings dialog is closed with OK.
			File.WriteAllBytes("settings.xml", settingsFile);
			Directory.Delete(gameFolder, true);
		}

		private string PakFolder
		{
			get { return Path.Combine(gameFolder, "scripts", "levels", "Pak"); }
		}

		/// <summary>
		/// Makes a pak named Pak of two levels, the first with a block and an entity.
		/// </summary>
		private Level MakePak()
		{
			Ui.MakeTwoLevels(form);
			MissionPak pak = Ui.Field<MissionPak>(form, "missionPak");
			pak.Name = "Pak";
			Level level = pak.Levels.Cast<Level>().First();
			return level;
		}

		/// <summary>
		/// Publishes and returns the text of the message box it shows, if any, answered with a
		/// button.
		/// </summary>
		private string Publish(string button, string answer)
		{
			string message = null;
			// The timer ticks inside the message box's modal loop, so the text is read and the box
			// answered while ClickToolbar is still blocked.
			using (Timer timer = Ui.OnNextDialog((dialog, controls) =>
			{
				message = Ui.Field<string>(dialog, "msgbox_text");
				Ui.Press(controls, answer);
			}))
			{
				Ui.ClickToolbar(form, button);
				// If publishing showed no box, stopping here keeps the timer from answering some
				// later dialog, and message stays null.
				timer.Stop();
			}
			return message;
		}

		[Fact]
		public void SettingsOkWritesTheGameFolderAndCancelChangesNothing()
		{
			string folder = Path.Combine(gameFolder, "chosen");
			// Cancel runs first so settings.xml can still be compared with the saved bytes; OK
			// then writes the folder, which is checked after the loop.
			foreach (string button in new[] { "Cancel", "OK" })
			{
				Ui.OnNextDialog((dialog, controls) =>
				{
					Ui.Edit(Ui.GridRow(controls.OfType<PropertyGrid>().Single(), "GameFolder"), folder);
					Ui.Press(controls, button);
				});
				Ui.ClickToolbar(form, "tbOptions");
				if (button == "Cancel")
				{
					Assert.Equal(settingsFile, File.ReadAllBytes("settings.xml"));
					Assert.NotEqual(folder, Ui.Field<ApplicationSettings>(form, "settings").GameFolder);
				}
			}

			Assert.Contains(folder, File.ReadAllText("settings.xml"));
			Assert.Equal(folder, Ui.Field<ApplicationSettings>(form, "settings").GameFolder);
		}

		[Fact]
		public void PublishForTestWritesTheScriptsAndLockFiles()
		{
			Level level = MakePak();
			level.Width = 250;
			level.Height = 20;
			level.Background = Level.BackgroundTexture.background2;
			level.BackgroundLayer1Colour.R = 1;
			level.TimedEvents[0].Time = 1.5f;
			Entity entity = level.TimedEvents[0].Entities.Cast<Entity>().Single();
			entity.Type = Entity.EntityType.AlienBomber;
			entity.Position.X = 4;
			entity.Position.Y = 5;
			level.Blocks[0].Position.Z = 3;
			level.Blocks[0].Model = Block.BlockModel.block9;
			level.Blocks[0].Colour.A = 0;

			// Null means this publish showed no message box.
			Assert.Null(Publish("tbPublishMissionPakTest", "OK"));

			// The event time of 1.5 is expected at tick 90, which is 60 ticks per unit; the
			// no-more-aliens call is expected at the same tick as that last event.
			Assert.Equal(new[] {
				"g_ticker = g_ticker + 1;", "",
				"if g_ticker == 1 then",
				"    c_setLevelSize(250, 20);",
				"    c_setBackgroundLayerTexture(\"background2.bmp\");",
				"    dofile(\"./Scripts/Levels/Pak/Level1/level1_colors.lua\");",
				"    dofile(\"./Scripts/Levels/Pak/Level1/level1_blocks.lua\");",
				"end", "",
				"if g_ticker == 90 then",
				"    c_addActorToScene(g_ActorClassEnum.AlienBomber, 4, 5);",
				"end", "",
				"if g_ticker == 90 then",
				"    c_setNoMoreAliens();",
				"end" }, File.ReadAllLines(Path.Combine(PakFolder, "Level1", "level1.lua")));
			string[] colours = File.ReadAllLines(Path.Combine(PakFolder, "Level1", "level1_colors.lua"));
			Assert.Equal(9, colours.Length);
			// Layer 0 has red set to 1; the other channels are expected at 255.
			Assert.Equal("c_setBackgroundLayerColour(0, 1, 255, 255, 255);", colours[0]);
			// The block's Z of 3 and its alpha of 0 are expected in their argument positions.
			Assert.Equal(new[] { "c_add_block_to_scene(g_BlockClassEnum.BlockStandard, 0, 0, 3, \"./models/block9.ms3d\", 255, 255, 255, 0);" },
				File.ReadAllLines(Path.Combine(PakFolder, "Level1", "level1_blocks.lua")));
			Assert.True(File.Exists(Path.Combine(PakFolder, "Level2", "level2.lua")));
			byte[] lockFile = File.ReadAllBytes(Path.Combine(PakFolder, "Pak.dll"));
			byte[] practice = File.ReadAllBytes(Path.Combine(PakFolder, "practice.dat"));
			// Both files are expected to hold 26 bytes. The first byte of practice.dat is 2 for
			// this two-level test publish, while the release test expects 0.
			Assert.Equal(new[] { 26, 1, 26, 2 }, new[] { lockFile.Length, lockFile[0], practice.Length, practice[0] });
		}

		[Fact]
		public void PublishForReleaseZeroesThePracticeLevelCount()
		{
			MakePak();

			Publish("tbPublishMissionPakRelease", "OK");

			Assert.Equal(0, File.ReadAllBytes(Path.Combine(PakFolder, "practice.dat"))[0]);
		}

		[Fact]
		public void PublishRefusesAPakWithoutNameOrLevels()
		{
			Ui.Click(form, "menuFileNew");

			string message = Publish("tbPublishMissionPakTest", "OK");

			Assert.Contains("Mission Pak name is missing.", message);
			Assert.Contains("No levels created.", message);
			// A refused publish must leave the game folder empty.
			Assert.Empty(Directory.GetFileSystemEntries(gameFolder));
		}

		[Fact]
		public void PublishOverAnExistingPakAsksAndNoKeepsTheOldFiles()
		{
			MakePak();
			Publish("tbPublishMissionPakTest", "OK");
			byte[] practice = File.ReadAllBytes(Path.Combine(PakFolder, "practice.dat"));

			// The test publish wrote a count of 2 and a release would write 0, so unchanged bytes
			// show that answering No rewrote nothing.
			string message = Publish("tbPublishMissionPakRelease", "No");

			Assert.Contains("A mission pak called Pak already exists.", message);
			Assert.Equal(practice, File.ReadAllBytes(Path.Combine(PakFolder, "practice.dat")));
		}

		[Fact]
		public void AboutOpensTheAboutBoxAndOkClosesIt()
		{
			Form shown = null;
			Ui.OnNextDialog((dialog, controls) =>
			{
				shown = dialog;
				Ui.Press(controls, "OK");
			});

			Ui.Click(form, "menuHelpAbout");

			Assert.IsType<AboutForm>(shown);
			// Pressing OK must hide the about box.
			Assert.False(shown.Visible);
		}
	}
}
