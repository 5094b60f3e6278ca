using System;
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
		}
	}
}
