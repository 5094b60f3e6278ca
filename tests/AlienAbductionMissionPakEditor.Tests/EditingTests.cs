/*
 * Drives the main form and checks both the tree and the MissionPak model after each step: a new
 * pak, adding, reordering and deleting nodes, grid edits, the colour editor, save, open and exit.
 * xUnit builds a new instance for every fact, so each test gets its own form and temporary folder,
 * and Dispose removes both. Most checks use Assert.Same, so nodes and the grid must hold the
 * model's own objects, not copies.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using Xunit;

namespace AlienAbductionMissionPakEditor.Tests
{
	/// <summary>
	/// Editing a mission pak: new, the tree's menus, the property grid, save, open and exit.
	/// </summary>
	public class EditingTests : IDisposable
	{
		private readonly MainForm form = Ui.Start();
		/// <summary>
		/// A GUID in the name keeps each test's folder apart, so files from one test never meet
		/// another's.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "pak-tests-" + Guid.NewGuid());

		public EditingTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			form.Dispose();
			// Recursive, so the pak files a test wrote go with the folder.
			Directory.Delete(folder, true);
		}

		private MissionPak Pak
		{
			get { return Ui.Field<MissionPak>(form, "missionPak"); }
		}

		private PropertyGrid Grid
		{
			get { return Ui.Field<PropertyGrid>(form, "propertyGrid1"); }
		}

		private TreeView Tree
		{
			get { return Ui.Field<TreeView>(form, "treeView1"); }
		}

		[Fact]
		public void NewMissionPakShowsItsNodeAndEnablesSaving()
		{
			Ui.Click(form, "menuFileNew");

			// Single fails unless the tree has exactly one root; Assert.Same then requires the
			// grid to show the pak object itself.
			Assert.Equal("MissionPak", Tree.Nodes.Cast<TreeNode>().Single().Text);
			Assert.Same(Pak, Grid.SelectedObject);
			Assert.True(Ui.Field<MenuItem>(form, "menuFileSave").Enabled);
			Assert.True(Ui.Field<MenuItem>(form, "menuFileSaveAs").Enabled);
			Assert.True(Ui.Field<MenuItem>(form, "menuToolsPublishMissionPak").Enabled);
			Assert.EndsWith("New Mission Pak", form.Text);
		}

		[Fact]
		public void TreeMenusAddLevelsBlocksTimedEventsAndEntities()
		{
			Ui.MakeTwoLevels(form);

			Assert.Equal(new[] { "Level 1", "Level 2" }, Ui.Node(form, "MissionPak").Nodes.Cast<TreeNode>().Select(n => n.Text));
			Assert.Equal(new[] { "Timed Events", "Blocks" }, Ui.Node(form, @"MissionPak\Level 2").Nodes.Cast<TreeNode>().Select(n => n.Text));
			Level level = Pak.Levels.Cast<Level>().First();
			Assert.Equal(2, Pak.Levels.Count);
			// Each leaf node's Tag must be the very object in the model, so edits made through the
			// grid change the model.
			Assert.Same(level.Blocks[0], Ui.Node(form, @"MissionPak\Level 1\Blocks\Block 1").Tag);
			Assert.Same(level.TimedEvents[0], Ui.Node(form, @"MissionPak\Level 1\Timed Events\Timed Event 1").Tag);
			Assert.Same(level.TimedEvents[0].Entities.Cast<Entity>().Single(), Ui.Node(form, @"MissionPak\Level 1\Timed Events\Timed Event 1\Entity 1").Tag);
		}

		[Fact]
		public void MoveUpAndDownSwapLevelsAndAreDisabledAtTheEnds()
		{
			Ui.MakeTwoLevels(form);
			Level first = (Level)Ui.Node(form, @"MissionPak\Level 1").Tag;
			Level second = (Level)Ui.Node(form, @"MissionPak\Level 2").Tag;

			// Move Up is off on the first level and Move Down on the last; Single throws unless
			// the menu shows the item exactly once.
			Assert.False(Ui.RightClick(form, Ui.Node(form, @"MissionPak\Level 1")).Single(m => m.Text == "Move Up").Enabled);
			Assert.False(Ui.RightClick(form, Ui.Node(form, @"MissionPak\Level 2")).Single(m => m.Text == "Move Down").Enabled);
			Ui.RightClick(form, @"MissionPak\Level 2", "Move Up");

			Assert.Equal(new[] { second, first }, Pak.Levels.Cast<Level>());
			Assert.Equal(new[] { "Level 2", "Level 1" }, Ui.Node(form, "MissionPak").Nodes.Cast<TreeNode>().Select(n => n.Text));

			// Node text travels with its level rather than being renumbered, so the node named
			// "Level 2" is now first and Move Down on it restores first, second; the Tag check
			// confirms each node still carries its own level.
			Ui.RightClick(form, @"MissionPak\Level 2", "Move Down");

			Assert.Equal(new[] { first, second }, Pak.Levels.Cast<Level>());
			Assert.Equal(new object[] { first, second }, Ui.Node(form, "MissionPak").Nodes.Cast<TreeNode>().Select(n => n.Tag));
		}

		[Fact]
		public void DeleteRemovesFromModelAndTree()
		{
			Ui.MakeTwoLevels(form);
			Level level = Pak.Levels.Cast<Level>().First();

			// Deletes from the deepest node upward; the entity goes first, leaving its timed event
			// empty.
			Ui.RightClick(form, @"MissionPak\Level 1\Timed Events\Timed Event 1\Entity 1", "Delete");
			Assert.Empty(level.TimedEvents[0].Entities);
			Ui.RightClick(form, @"MissionPak\Level 1\Timed Events\Timed Event 1", "Delete");
			Ui.RightClick(form, @"MissionPak\Level 1\Blocks\Block 1", "Delete");
			// The sum is 0 only if every timed event and block is gone; the next line checks the
			// same for the tree.
			Assert.Equal(0, level.TimedEvents.Count + level.Blocks.Count);
			Assert.Equal(0, Ui.Node(form, @"MissionPak\Level 1\Timed Events").Nodes.Count + Ui.Node(form, @"MissionPak\Level 1\Blocks").Nodes.Count);
			Ui.RightClick(form, @"MissionPak\Level 1", "Delete");

			// The remaining level keeps the text "Level 2", so deleting does not renumber the
			// others.
			Assert.Equal(new[] { "Level 2" }, Ui.Node(form, "MissionPak").Nodes.Cast<TreeNode>().Select(n => n.Text));
			Assert.DoesNotContain(level, Pak.Levels.Cast<Level>());
		}

		[Fact]
		public void PropertyGridShowsTheSelectedNodeAndEditsTheModel()
		{
			Ui.MakeTwoLevels(form);
			Level level = Pak.Levels.Cast<Level>().First();

			Tree.SelectedNode = Ui.Node(form, @"MissionPak\Level 1");
			Assert.Same(level, Grid.SelectedObject);
			Assert.Equal(@"MissionPak\Level 1", Ui.Field<Label>(form, "selectedNodeLabel").Text);
			Ui.Edit(Ui.GridRow(Grid, "Width"), "250");
			Ui.Edit(Ui.GridRow(Grid, "Background"), "background3");

			Tree.SelectedNode = Ui.Node(form, @"MissionPak\Level 1\Blocks\Block 1");
			Ui.Edit(Ui.GridRow(Grid, "Position", "Z"), "-2.5");
			Ui.Edit(Ui.GridRow(Grid, "Model"), "block9");

			Tree.SelectedNode = Ui.Node(form, @"MissionPak\Level 1\Timed Events\Timed Event 1\Entity 1");
			Ui.Edit(Ui.GridRow(Grid, "Type"), "AlienBomber");
			Ui.Edit(Ui.GridRow(Grid, "Position", "Y"), "7");

			Tree.SelectedNode = Ui.Node(form, @"MissionPak\Level 1\Timed Events\Timed Event 1");
			Ui.Edit(Ui.GridRow(Grid, "Time"), "1.5");

			Entity entity = level.TimedEvents[0].Entities.Cast<Entity>().Single();
			// The expected values are boxed, so each element's type must match too: 250f equals
			// the float Width, but an int 250 would not.
			Assert.Equal(new object[] { 250f, Level.BackgroundTexture.background3, -2.5f, Block.BlockModel.block9, Entity.EntityType.AlienBomber, 7f, 1.5f },
				new object[] { level.Width, level.Background, level.Blocks[0].Position.Z, level.Blocks[0].Model, entity.Type, entity.Position.Y, level.TimedEvents[0].Time });
		}

		[Fact]
		public void ColourEditorReturnsThePickedColourWithTheAlphaKept()
		{
			RGBAColour colour = new RGBAColour();
			colour.A = 128;
			RGBAColourEditor editor = new RGBAColourEditor();

			Ui.OnNextDialog((dialog, controls) => { Ui.Type(controls, "Red:", "10"); Ui.Press(controls, "OK"); });
			RGBAColour picked = (RGBAColour)editor.EditValue(null, null, colour);
			Ui.OnNextDialog((dialog, controls) => Ui.Press(controls, "Cancel"));
			object cancelled = editor.EditValue(null, null, colour);

			// Only red was typed: the start colour is white, so green and blue stay 255 and alpha
			// 128 is copied from the old colour.
			Assert.Equal("10, 255, 255, 128", picked.ToString());
			// On Cancel the same instance comes back, not an equal copy.
			Assert.Same(colour, cancelled);
		}

		[Fact]
		public void SaveAsksForAFileNameFirstAndWritesThePak()
		{
			string file = Path.Combine(folder, "saved.pak");
			Ui.Click(form, "menuFileNew");
			Ui.RightClick(form, "MissionPak", "New Level");

			Ui.AnswerFileDialog(file, "Save");
			Ui.Click(form, "menuFileSave");
			// Renaming between two saves: finding "Renamed" in the file shows the second Save
			// wrote to the same path.
			Pak.Name = "Renamed";
			Ui.Click(form, "menuFileSave");

			Assert.EndsWith(file, form.Text);
			using (Stream stream = File.OpenRead(file))
			{
				MissionPak saved = (MissionPak)new SoapFormatter().Deserialize(stream);
				Assert.Equal("Renamed", saved.Name);
				Assert.Single(saved.Levels);
			}
		}

		[Fact]
		public void OpenAndStartingWithAPakRebuildTheTreeWithTheSameValues()
		{
			string file = Path.Combine(folder, "two levels.pak");
			Ui.MakeTwoLevels(form);
			Ui.RightClick(form, @"MissionPak\Level 2\Blocks", "New Block");
			Level level = Pak.Levels.Cast<Level>().First();
			level.Width = 321;
			level.TimedEvents[0].Time = 2;
			level.TimedEvents[0].Entities.Cast<Entity>().Single().Position.X = 4;
			level.Blocks[0].Colour.G = 9;
			Ui.AnswerFileDialog(file, "Save");
			Ui.Click(form, "menuFileSaveAs");
			// The node paths are taken after saving and before New, so both reopened forms must
			// rebuild exactly this tree.
			string[] paths = Tree.Nodes.Cast<TreeNode>().SelectMany(Ui.Descendants).Select(n => n.FullPath).ToArray();

			Ui.Click(form, "menuFileNew");
			Ui.AnswerFileDialog(file, "Open");
			Ui.Click(form, "menuFileOpen");
			using (MainForm started = Ui.Start(file))
			{
				foreach (MainForm opened in new[] { form, started })
				{
					Assert.EndsWith(file, opened.Text);
					Assert.Equal(paths, Ui.Field<TreeView>(opened, "treeView1").Nodes.Cast<TreeNode>().SelectMany(Ui.Descendants).Select(n => n.FullPath));
					Level loaded = Ui.Field<MissionPak>(opened, "missionPak").Levels.Cast<Level>().First();
					// Traced: Width and Time print as "321" and "2", the entity's position as "4,
					// 0", and the block colour keeps white around the changed green: "255, 9, 255,
					// 255".
					Assert.Equal("321 2 4, 0 255, 9, 255, 255", loaded.Width + " " + loaded.TimedEvents[0].Time + " " + loaded.TimedEvents[0].Entities.Cast<Entity>().Single().Position + " " + loaded.Blocks[0].Colour);
				}
			}

			// A pak that names a type no mission pak holds is refused, and nothing of it is opened
			MissionPak foreign = new MissionPak();
			((IList)foreign.Levels).Add(new Version(1, 2));
			// Levels now holds a Version, added through IList past the typed Add; it lies outside
			// the editor's assembly and is none of ArrayList, object[], string or a primitive, so
			// MissionPakSurrogateSelector refuses it.
			using (Stream stream = File.Create(file))
				new SoapFormatter().Serialize(stream, foreign);
			string message = null;
			using (Ui.OnNextDialog((dialog, controls) => { message = Ui.Field<string>(dialog, "msgbox_text"); Ui.Press(controls, "OK"); }))
			using (MainForm refused = Ui.Start(file))
			{
				Assert.Contains("System.Version", message);
				// Nothing of the refused file reaches the form: its pak has no levels.
				Assert.Empty(Ui.Field<MissionPak>(refused, "missionPak").Levels);
			}
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			Ui.Click(form, "menuFileExit");

			// Either outcome counts, since a closed form may be disposed or only hidden.
			Assert.True(form.IsDisposed || !form.Visible);
		}
	}
}
