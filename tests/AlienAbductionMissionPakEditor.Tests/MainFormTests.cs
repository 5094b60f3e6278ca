using System;
using System.Reflection;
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
		/// <summary>
		/// Reads a private field of an object.
		/// </summary>
		internal static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		[Fact]
		public void StartsWithCaptionAndSettings()
		{
			using (MainForm form = new MainForm())
			{
				Assert.Equal("Alien Abduction - Mission Pak Editor", form.Text);
				Assert.NotNull(Field<ApplicationSettings>(form, "settings"));
				Assert.Equal(9, Field<ToolBar>(form, "toolBar1").Buttons.Count);
				Assert.Equal(15, Field<ImageList>(form, "smallImageList").Images.Count);
			}
		}
	}
}
