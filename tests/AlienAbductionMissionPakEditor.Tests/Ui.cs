using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AlienAbductionMissionPakEditor.Tests
{
	/// <summary>
	/// Drives the editor's window as a user would, reaching its private members by reflection.
	/// </summary>
	internal static class Ui
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>
		/// Reads a private field of an object.
		/// </summary>
		internal static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, Private).GetValue(target);
		}

		/// <summary>
		/// Calls a private method of an object.
		/// </summary>
		internal static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, Private).Invoke(target, args);
		}

		/// <summary>
		/// Starts the editor as Main does, with or without a mission pak, and shows its window.
		/// </summary>
		internal static MainForm Start(string missionPakFile = null)
		{
			MainForm form = missionPakFile == null ? new MainForm() : new MainForm(missionPakFile);
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Clicks a menu item of the main menu.
		/// </summary>
		internal static void Click(MainForm form, string menuItem)
		{
			Field<MenuItem>(form, menuItem).PerformClick();
		}

		/// <summary>
		/// Clicks a toolbar button.
		/// </summary>
		internal static void ClickToolbar(MainForm form, string button)
		{
			ToolBar toolBar = Field<ToolBar>(form, "toolBar1");
			typeof(ToolBar).GetMethod("OnButtonClick", Private).Invoke(toolBar, new object[] { new ToolBarButtonClickEventArgs(Field<ToolBarButton>(form, button)) });
		}

		/// <summary>
		/// Makes a new pak of two levels; the first has a block and a timed event with an entity.
		/// </summary>
		internal static void MakeTwoLevels(MainForm form)
		{
			Click(form, "menuFileNew");
			RightClick(form, "MissionPak", "New Level");
			RightClick(form, "MissionPak", "New Level");
			RightClick(form, @"MissionPak\Level 1\Blocks", "New Block");
			RightClick(form, @"MissionPak\Level 1\Timed Events", "New Timed Event");
			RightClick(form, @"MissionPak\Level 1\Timed Events\Timed Event 1", "New Entity");
		}

		/// <summary>
		/// Finds a tree node by its path, e.g. @"MissionPak\Level 1\Blocks".
		/// </summary>
		internal static TreeNode Node(MainForm form, string path)
		{
			TreeNodeCollection nodes = Field<TreeView>(form, "treeView1").Nodes;
			TreeNode node = null;
			foreach (string text in path.Split('\\'))
			{
				node = nodes.Cast<TreeNode>().Single(n => n.Text == text);
				nodes = node.Nodes;
			}
			return node;
		}

		/// <summary>
		/// Lists a node and all the nodes below it.
		/// </summary>
		internal static IEnumerable<TreeNode> Descendants(TreeNode node)
		{
			yield return node;
			foreach (TreeNode child in node.Nodes)
				foreach (TreeNode inner in Descendants(child))
					yield return inner;
		}

		/// <summary>
		/// Right-clicks a tree node and returns the items of the menu that opens; the menu is
		/// closed before this returns.
		/// </summary>
		internal static MenuItem[] RightClick(MainForm form, TreeNode node)
		{
			TreeView treeView = Field<TreeView>(form, "treeView1");
			ContextMenu contextMenu = Field<ContextMenu>(form, "contextMenu1");
			treeView.ExpandAll();
			Application.DoEvents();
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0);
			// The menu's own loop runs what is posted to the window: close the menu from there
			form.BeginInvoke(new MethodInvoker(delegate
			{
				object tracker = typeof(Menu).GetField("tracker", Private).GetValue(contextMenu);
				tracker.GetType().GetMethod("Deactivate", Private).Invoke(tracker, null);
			}));
			Call(form, "treeView1_MouseDown", treeView, click);
			Call(form, "treeView1_MouseUp", treeView, click);
			return contextMenu.MenuItems.Cast<MenuItem>().ToArray();
		}

		/// <summary>
		/// Right-clicks a tree node and clicks an item of its menu.
		/// </summary>
		internal static void RightClick(MainForm form, string path, string item)
		{
			RightClick(form, Node(form, path)).Single(m => m.Text == item).PerformClick();
		}

		/// <summary>
		/// Acts on the next dialog or message box that opens, once it is showing; stop the timer
		/// returned where none may open.
		/// </summary>
		internal static Timer OnNextDialog(Action<Form, List<Control>> action)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				if (dialog == null)
					return;
				timer.Stop();
				action(dialog, All(dialog).ToList());
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Clicks the button of a dialog that has the given text.
		/// </summary>
		internal static void Press(List<Control> controls, string text)
		{
			controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
		}

		/// <summary>
		/// Types into the text box or combo box that stands beside a label of a dialog.
		/// </summary>
		internal static void Type(List<Control> controls, string label, string text)
		{
			Label beside = controls.OfType<Label>().First(l => l.Text == label);
			Control box = controls.First(c => (c is TextBox || c is ComboBox) && Math.Abs(c.Top - beside.Top) < 8 && c.Left > beside.Left);
			typeof(Control).GetMethod("OnKeyPress", Private).Invoke(box, new object[] { new KeyPressEventArgs(text[0]) });
			box.Text = text;
		}

		/// <summary>
		/// Answers the next file dialog with a file name.
		/// </summary>
		internal static void AnswerFileDialog(string fileName, string button)
		{
			OnNextDialog((dialog, controls) =>
			{
				Type(controls, "File name:", fileName);
				Press(controls, button);
			});
		}

		/// <summary>
		/// Finds a row of the property grid by its label, e.g. "Position", "X".
		/// </summary>
		internal static GridItem GridRow(PropertyGrid grid, params string[] labels)
		{
			GridItem item = grid.SelectedGridItem;
			while (item.Parent != null)
				item = item.Parent;
			foreach (string label in labels)
			{
				item = Rows(item).First(i => i.Label == label);
				item.Expanded = true;
			}
			return item;
		}

		/// <summary>
		/// Types a value into a row of the property grid.
		/// </summary>
		internal static void Edit(GridItem row, string value)
		{
			object[] args = { value, null };
			Assert.True((bool)row.GetType().GetMethod("SetValue", BindingFlags.Public | Private).Invoke(row, args), (string)args[1]);
		}

		/// <summary>
		/// Lists the rows below a grid item, through its categories.
		/// </summary>
		private static IEnumerable<GridItem> Rows(GridItem item)
		{
			foreach (GridItem child in item.GridItems)
			{
				yield return child;
				if (child.GridItemType == GridItemType.Category)
					foreach (GridItem row in Rows(child))
						yield return row;
			}
		}

		/// <summary>
		/// Lists a control and all the controls inside it.
		/// </summary>
		private static IEnumerable<Control> All(Control control)
		{
			yield return control;
			foreach (Control child in control.Controls)
				foreach (Control inner in All(child))
					yield return inner;
		}
	}
}
