using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;				// For serialisation to SOAP format
using System.IO;
using System.Drawing.Drawing2D;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// The main form for the Alien Abduction Mission Pak Editor
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region Enums
		/// <summary>
		/// Each value is an index into smallImageList, so the order must follow the image strip.
		/// The designer code uses the same positions as plain numbers: 7 for new, 8 for open, 6 for
		/// save, 3 for settings, and 13 and 14 for the two publish buttons.
		/// </summary>
		enum SmallImages
		{
			TimedEvent = 0,
			MissionPak,
			Folder,
			Settings,
			Level,
			Block,
			SaveMissionPak,
			NewMissionPak,
			OpenMissionPak,
			Entity,
			Delete,
			UpArrow, 
			DownArrow, 
			PublishMissionPakTest,
			PublishMissionPakRelease
		};

		/// <summary>
		/// The values are positions in toolBar1.Buttons, separators included, so this order must
		/// match the AddRange list in the designer code. The click switch and both Enable methods
		/// index the toolbar by these values.
		/// </summary>
		enum MainToolbarButtons
		{
			NewMissionPak,
			OpenMissionPak,
			SaveMissionPak,
			Sep1,
			PublishMissionPakTest,
			PublishMissionPakRelease,
			Sep2,
			Settings,
			Sep3
		};
		#endregion

		#region Constants
		private const string windowCaption = "Alien Abduction - Mission Pak Editor";
		#endregion

		#region Fields
		/// <summary>
		/// The current mission pak filename
		/// </summary>
		private string missionPakFilename = null;

		/// <summary>
		/// The current mission pak in memory.
		/// </summary>
		private MissionPak missionPak = new MissionPak();

		/// <summary>
		/// Application settings
		/// </summary>
		private ApplicationSettings settings = new ApplicationSettings();
		#endregion

		/// <summary>
		/// Create a new main form.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();

			SetWindowCaption(null);

			LoadSettings();
		}

		/// <summary>
		/// Create a new main form to open an existing mission pak.
		/// </summary>
		public MainForm(string MissionPakFile)
		{
			InitializeComponent();

			LoadSettings();

			// Store the mission pak filename
			missionPakFilename = MissionPakFile;

			// Open the selected mission pak file
			OpenSelectedMissionPak();
		}

		/// <summary>
		/// Sets the window caption to show the application caption and a specified caption
		/// </summary>
		/// <param name="caption">Caption to use in window.</param>
		private void SetWindowCaption(string caption)
		{
			if (caption == null) 
			{
				this.Text = windowCaption;
			}
			else
			{
				// For example, "Alien Abduction - Mission Pak Editor - C:\Paks\Pak1.pak".
				this.Text = windowCaption + " - " + caption;
			}
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		public static void Main(string[] args) 
		{
			// Only the first argument is used, as the path of a mission pak to open.
			if (args.Length > 0)
				Application.Run(new MainForm(args[0]));
			else
				Application.Run(new MainForm());
		}

		#region Form designer code
		private System.Windows.Forms.MenuItem menuFileNew;
		private System.Windows.Forms.MenuItem menuFileOpen;
		private System.Windows.Forms.MenuItem menuFileSave;
		private System.Windows.Forms.MenuItem menuFileSaveAs;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.ImageList smallImageList;
		private System.Windows.Forms.ToolBarButton tbNewMissionPak;
		private System.Windows.Forms.ToolBarButton tbSave;
		private System.Windows.Forms.ToolBarButton tbOptions;
		private System.Windows.Forms.Label explorerCaptionLabel;
		private System.Windows.Forms.ToolBarButton tbOpen;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Panel propertiesPanel;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Label selectedNodeLabel;
		private System.Windows.Forms.MenuItem menuFileSep1;
		private System.Windows.Forms.MenuItem menuFileSep2;
		private System.Windows.Forms.MenuItem menuTools;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuFileExit;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton tbSep1;
		private System.Windows.Forms.ToolBarButton tbSep2;
		private System.Windows.Forms.ToolBarButton tbSep3;
		private System.Windows.Forms.MenuItem menuToolsSep1;
		private System.Windows.Forms.MenuItem menuToolsPublishMissionPak;
		private System.Windows.Forms.MenuItem menuToolsSettings;
		private System.Windows.Forms.MenuItem menuHelpAbout;
		private System.Windows.Forms.MenuItem menuToolsPublishMissionPakTest;
		private System.Windows.Forms.MenuItem menuToolsPublishMissionPakRelease;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.Panel explorerPanel;
		private MenuExtender.MenuExtender menuExtender1;
		private System.Windows.Forms.ToolBarButton tbPublishMissionPakTest;
		private System.Windows.Forms.ToolBarButton tbPublishMissionPakRelease;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.explorerPanel = new System.Windows.Forms.Panel();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.smallImageList = new System.Windows.Forms.ImageList(this.components);
			this.explorerCaptionLabel = new System.Windows.Forms.Label();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbNewMissionPak = new System.Windows.Forms.ToolBarButton();
			this.tbOpen = new System.Windows.Forms.ToolBarButton();
			this.tbSave = new System.Windows.Forms.ToolBarButton();
			this.tbSep1 = new System.Windows.Forms.ToolBarButton();
			this.tbPublishMissionPakTest = new System.Windows.Forms.ToolBarButton();
			this.tbPublishMissionPakRelease = new System.Windows.Forms.ToolBarButton();
			this.tbSep2 = new System.Windows.Forms.ToolBarButton();
			this.tbOptions = new System.Windows.Forms.ToolBarButton();
			this.tbSep3 = new System.Windows.Forms.ToolBarButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.propertiesPanel = new System.Windows.Forms.Panel();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.selectedNodeLabel = new System.Windows.Forms.Label();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuFileNew = new System.Windows.Forms.MenuItem();
			this.menuFileOpen = new System.Windows.Forms.MenuItem();
			this.menuFileSep1 = new System.Windows.Forms.MenuItem();
			this.menuFileSave = new System.Windows.Forms.MenuItem();
			this.menuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuFileSep2 = new System.Windows.Forms.MenuItem();
			this.menuFileExit = new System.Windows.Forms.MenuItem();
			this.menuTools = new System.Windows.Forms.MenuItem();
			this.menuToolsPublishMissionPak = new System.Windows.Forms.MenuItem();
			this.menuToolsPublishMissionPakTest = new System.Windows.Forms.MenuItem();
			this.menuToolsPublishMissionPakRelease = new System.Windows.Forms.MenuItem();
			this.menuToolsSep1 = new System.Windows.Forms.MenuItem();
			this.menuToolsSettings = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpAbout = new System.Windows.Forms.MenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuExtender1 = new MenuExtender.MenuExtender(this.components);
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.explorerPanel.SuspendLayout();
			this.propertiesPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "pak";
			this.saveFileDialog1.Filter = "Mission pak files|*.pak";
			this.saveFileDialog1.Title = "Save Mission Pak As";
			// 
			// explorerPanel
			// 
			this.explorerPanel.Controls.Add(this.treeView1);
			this.explorerPanel.Controls.Add(this.explorerCaptionLabel);
			this.explorerPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.explorerPanel.Location = new System.Drawing.Point(0, 28);
			this.explorerPanel.Name = "explorerPanel";
			this.explorerPanel.Size = new System.Drawing.Size(275, 394);
			this.explorerPanel.TabIndex = 1;
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.HideSelection = false;
			this.treeView1.ImageIndex = 1;
			this.treeView1.ImageList = this.smallImageList;
			this.treeView1.Location = new System.Drawing.Point(0, 23);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 1;
			this.treeView1.Size = new System.Drawing.Size(275, 371);
			this.treeView1.TabIndex = 3;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
			this.treeView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseUp);
			// 
			// smallImageList
			// 
			this.smallImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
			this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// explorerCaptionLabel
			// 
			this.explorerCaptionLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.explorerCaptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.explorerCaptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.explorerCaptionLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.explorerCaptionLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.explorerCaptionLabel.Location = new System.Drawing.Point(0, 0);
			this.explorerCaptionLabel.Name = "explorerCaptionLabel";
			this.explorerCaptionLabel.Size = new System.Drawing.Size(275, 23);
			this.explorerCaptionLabel.TabIndex = 2;
			this.explorerCaptionLabel.Text = "Mission Pak Explorer";
			this.explorerCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 422);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(632, 24);
			this.statusBar1.TabIndex = 8;
			this.statusBar1.Text = " Ready.";
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbNewMissionPak,
																						this.tbOpen,
																						this.tbSave,
																						this.tbSep1,
																						this.tbPublishMissionPakTest,
																						this.tbPublishMissionPakRelease,
																						this.tbSep2,
																						this.tbOptions,
																						this.tbSep3});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.smallImageList;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(632, 28);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tbNewMissionPak
			// 
			this.tbNewMissionPak.ImageIndex = 7;
			this.tbNewMissionPak.ToolTipText = "Create a new mission pak";
			// 
			// tbOpen
			// 
			this.tbOpen.ImageIndex = 8;
			this.tbOpen.ToolTipText = "Open an existing mission pak";
			// 
			// tbSave
			// 
			this.tbSave.Enabled = false;
			this.tbSave.ImageIndex = 6;
			this.tbSave.ToolTipText = "Save the mission pak";
			// 
			// tbSep1
			// 
			this.tbSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbPublishMissionPakTest
			// 
			this.tbPublishMissionPakTest.Enabled = false;
			this.tbPublishMissionPakTest.ImageIndex = 13;
			this.tbPublishMissionPakTest.ToolTipText = "Publish the Mission Pak for testing";
			// 
			// tbPublishMissionPakRelease
			// 
			this.tbPublishMissionPakRelease.Enabled = false;
			this.tbPublishMissionPakRelease.ImageIndex = 14;
			this.tbPublishMissionPakRelease.ToolTipText = "Publish the Mission Pak";
			// 
			// tbSep2
			// 
			this.tbSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbOptions
			// 
			this.tbOptions.ImageIndex = 3;
			this.tbOptions.ToolTipText = "Edit application settings";
			// 
			// tbSep3
			// 
			this.tbSep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(275, 28);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 394);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// propertiesPanel
			// 
			this.propertiesPanel.Controls.Add(this.selectedNodeLabel);
			this.propertiesPanel.Controls.Add(this.propertyGrid1);
			this.propertiesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertiesPanel.Location = new System.Drawing.Point(280, 28);
			this.propertiesPanel.Name = "propertiesPanel";
			this.propertiesPanel.Size = new System.Drawing.Size(352, 394);
			this.propertiesPanel.TabIndex = 5;
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.BackColor = System.Drawing.SystemColors.Control;
			this.propertyGrid1.CommandsBackColor = System.Drawing.Color.White;
			this.propertyGrid1.CommandsVisibleIfAvailable = true;
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.LargeButtons = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(352, 394);
			this.propertyGrid1.TabIndex = 7;
			this.propertyGrid1.Text = "propertyGrid1";
			this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// selectedNodeLabel
			// 
			this.selectedNodeLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.selectedNodeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.selectedNodeLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.selectedNodeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.selectedNodeLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.selectedNodeLabel.Location = new System.Drawing.Point(0, 0);
			this.selectedNodeLabel.Name = "selectedNodeLabel";
			this.selectedNodeLabel.Size = new System.Drawing.Size(352, 23);
			this.selectedNodeLabel.TabIndex = 6;
			this.selectedNodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFile,
																					 this.menuTools,
																					 this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFileNew,
																					 this.menuFileOpen,
																					 this.menuFileSep1,
																					 this.menuFileSave,
																					 this.menuFileSaveAs,
																					 this.menuFileSep2,
																					 this.menuFileExit});
			this.menuFile.Text = "&File";
			// 
			// menuFileNew
			// 
			this.menuExtender1.SetExtEnable(this.menuFileNew, true);
			this.menuExtender1.SetImageIndex(this.menuFileNew, 7);
			this.menuFileNew.Index = 0;
			this.menuFileNew.OwnerDraw = true;
			this.menuFileNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.menuFileNew.Text = "&New Mission Pak";
			this.menuFileNew.Click += new System.EventHandler(this.menuFileNew_Click);
			// 
			// menuFileOpen
			// 
			this.menuExtender1.SetExtEnable(this.menuFileOpen, true);
			this.menuExtender1.SetImageIndex(this.menuFileOpen, 8);
			this.menuFileOpen.Index = 1;
			this.menuFileOpen.OwnerDraw = true;
			this.menuFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuFileOpen.Text = "&Open Mission Pak...";
			this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
			// 
			// menuFileSep1
			// 
			this.menuExtender1.SetImageIndex(this.menuFileSep1, -1);
			this.menuFileSep1.Index = 2;
			this.menuFileSep1.Text = "-";
			// 
			// menuFileSave
			// 
			this.menuFileSave.Enabled = false;
			this.menuExtender1.SetExtEnable(this.menuFileSave, true);
			this.menuExtender1.SetImageIndex(this.menuFileSave, 6);
			this.menuFileSave.Index = 3;
			this.menuFileSave.OwnerDraw = true;
			this.menuFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuFileSave.Text = "&Save Mission Pak";
			this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
			// 
			// menuFileSaveAs
			// 
			this.menuFileSaveAs.Enabled = false;
			this.menuExtender1.SetExtEnable(this.menuFileSaveAs, true);
			this.menuExtender1.SetImageIndex(this.menuFileSaveAs, -1);
			this.menuFileSaveAs.Index = 4;
			this.menuFileSaveAs.OwnerDraw = true;
			this.menuFileSaveAs.Text = "Save Mission Pak &As...";
			this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
			// 
			// menuFileSep2
			// 
			this.menuExtender1.SetImageIndex(this.menuFileSep2, -1);
			this.menuFileSep2.Index = 5;
			this.menuFileSep2.Text = "-";
			// 
			// menuFileExit
			// 
			this.menuExtender1.SetExtEnable(this.menuFileExit, true);
			this.menuExtender1.SetImageIndex(this.menuFileExit, -1);
			this.menuFileExit.Index = 6;
			this.menuFileExit.OwnerDraw = true;
			this.menuFileExit.Text = "E&xit";
			this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
			// 
			// menuTools
			// 
			this.menuTools.Index = 1;
			this.menuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuToolsPublishMissionPak,
																					  this.menuToolsSep1,
																					  this.menuToolsSettings});
			this.menuTools.Text = "&Tools";
			// 
			// menuToolsPublishMissionPak
			// 
			this.menuToolsPublishMissionPak.Enabled = false;
			this.menuExtender1.SetExtEnable(this.menuToolsPublishMissionPak, true);
			this.menuExtender1.SetImageIndex(this.menuToolsPublishMissionPak, -1);
			this.menuToolsPublishMissionPak.Index = 0;
			this.menuToolsPublishMissionPak.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									   this.menuToolsPublishMissionPakTest,
																									   this.menuToolsPublishMissionPakRelease});
			this.menuToolsPublishMissionPak.OwnerDraw = true;
			this.menuToolsPublishMissionPak.Text = "&Publish Mission Pak";
			// 
			// menuToolsPublishMissionPakTest
			// 
			this.menuExtender1.SetExtEnable(this.menuToolsPublishMissionPakTest, true);
			this.menuExtender1.SetImageIndex(this.menuToolsPublishMissionPakTest, 13);
			this.menuToolsPublishMissionPakTest.Index = 0;
			this.menuToolsPublishMissionPakTest.OwnerDraw = true;
			this.menuToolsPublishMissionPakTest.Text = "&Test";
			this.menuToolsPublishMissionPakTest.Click += new System.EventHandler(this.menuToolsPublishMissionPakTest_Click);
			// 
			// menuToolsPublishMissionPakRelease
			// 
			this.menuExtender1.SetExtEnable(this.menuToolsPublishMissionPakRelease, true);
			this.menuExtender1.SetImageIndex(this.menuToolsPublishMissionPakRelease, 14);
			this.menuToolsPublishMissionPakRelease.Index = 1;
			this.menuToolsPublishMissionPakRelease.OwnerDraw = true;
			this.menuToolsPublishMissionPakRelease.Text = "&Release";
			this.menuToolsPublishMissionPakRelease.Click += new System.EventHandler(this.menuToolsPublishMissionPakRelease_Click);
			// 
			// menuToolsSep1
			// 
			this.menuExtender1.SetImageIndex(this.menuToolsSep1, -1);
			this.menuToolsSep1.Index = 1;
			this.menuToolsSep1.Text = "-";
			// 
			// menuToolsSettings
			// 
			this.menuExtender1.SetExtEnable(this.menuToolsSettings, true);
			this.menuExtender1.SetImageIndex(this.menuToolsSettings, 3);
			this.menuToolsSettings.Index = 2;
			this.menuToolsSettings.OwnerDraw = true;
			this.menuToolsSettings.Text = "&Settings";
			this.menuToolsSettings.Click += new System.EventHandler(this.menuToolsSettings_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 2;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuHelpAbout});
			this.menuHelp.Text = "&Help";
			// 
			// menuHelpAbout
			// 
			this.menuExtender1.SetImageIndex(this.menuHelpAbout, -1);
			this.menuHelpAbout.Index = 0;
			this.menuHelpAbout.Text = "&About";
			this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "pak";
			this.openFileDialog1.Filter = "Mission pak files|*.pak";
			this.openFileDialog1.Title = "Open Mission Pak";
			// 
			// menuItem1
			// 
			this.menuExtender1.SetImageIndex(this.menuItem1, -1);
			this.menuItem1.Index = -1;
			this.menuItem1.Text = "";
			// 
			// menuExtender1
			// 
			this.menuExtender1.ImageList = this.smallImageList;
			this.menuExtender1.SystemFont = true;
			// 
			// menuItem2
			// 
			this.menuExtender1.SetImageIndex(this.menuItem2, -1);
			this.menuItem2.Index = -1;
			this.menuItem2.Text = "";
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 446);
			this.Controls.Add(this.propertiesPanel);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.explorerPanel);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.toolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.explorerPanel.ResumeLayout(false);
			this.propertiesPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Menu item event handlers
		private void menuFileNew_Click(object sender, System.EventArgs e)
		{
			NewMissionPak();
		}
		private void menuFileOpen_Click(object sender, System.EventArgs e)
		{
			OpenMissionPak();
		}
		private void menuFileSave_Click(object sender, System.EventArgs e)
		{
			HandleSaveMissionPak();
		}
		private void menuFileSaveAs_Click(object sender, System.EventArgs e)
		{
			SaveMissionPakAs();
		}
		private void menuFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		private void menuToolsPublishMissionPakTest_Click(object sender, System.EventArgs e)
		{
			HandlePublishMissionPak(false);
		}
		private void menuToolsPublishMissionPakRelease_Click(object sender, System.EventArgs e)
		{
			HandlePublishMissionPak(true);
		}
		private void menuToolsSettings_Click(object sender, System.EventArgs e)
		{
			ShowSettingsForm();
		}
		private void menuHelpAbout_Click(object sender, System.EventArgs e)
		{
			// Create a new about form
			AboutForm aboutForm = new AboutForm();
			// Show it modally
			aboutForm.ShowDialog(this);
		}
		#endregion

		#region toolBar1_ButtonClick event handler
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            // Evaluate the Button property to determine which button was clicked.
			switch ((MainToolbarButtons)toolBar1.Buttons.IndexOf(e.Button))
			{
				case MainToolbarButtons.NewMissionPak:
					NewMissionPak();
					break;
				case MainToolbarButtons.OpenMissionPak:
					OpenMissionPak();
					break;
				case MainToolbarButtons.SaveMissionPak:
					HandleSaveMissionPak();
					break;
				case MainToolbarButtons.PublishMissionPakTest:
					HandlePublishMissionPak(false);
					break;
				case MainToolbarButtons.PublishMissionPakRelease:
					HandlePublishMissionPak(true);
					break;
				case MainToolbarButtons.Settings:
					ShowSettingsForm();
					break;
			}
		}
		#endregion

		#region TreeView event handlers
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Folder nodes carry a null Tag, so selecting one empties the property grid. The label
			// shows FullPath, such as "MissionPak\Level 1\Blocks".
			NodeSelected(e.Node);
		}

		private void treeView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Selecting the node on right button down makes SelectedNode the clicked node,
				// which every context menu handler reads. A right click on empty space sets it to
				// null.
				treeView1.SelectedNode = treeView1.GetNodeAt(e.X, e.Y);
			}
		}

		private void treeView1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Convert from MouseEventArgs to Point
				Point point = new Point(e.X, e.Y);

				// Select the node at the point
				TreeNode nodeAtPoint = treeView1.GetNodeAt(point);
				// Right-clicking empty space shows no menu.
				if (nodeAtPoint == null)
				{
					return;
				}

				// Convert from TreeView co-ords to screen co-ords
				Point screenPoint = treeView1.PointToScreen(point);

				// Convert from screen co-ords to form co-ords
				Point formPoint = PointToClient(screenPoint);

				// Show the context menu with the form specified
				contextMenu1.MenuItems.Clear();

				// Add the Add menu item
				MenuItem menuItemAdd  = null;
				MenuItem menuItemUp   = null;
				MenuItem menuItemDown = null;
				MenuItem menuItemDelete  = null;

				// Add the create and delete menu items
				switch (nodeAtPoint.Text)
				{
					case "MissionPak":
						menuItemAdd = new MenuItem("New Level", new EventHandler(OnNewLevelClick));
						contextMenu1.MenuItems.Add(menuItemAdd);
						menuExtender1.SetExtEnable(menuItemAdd, true);
						menuExtender1.SetImageIndex(menuItemAdd, (int)SmallImages.Level);
						break;
					case "Blocks":
						menuItemAdd = new MenuItem("New Block", new EventHandler(OnNewBlockClick));
						contextMenu1.MenuItems.Add(menuItemAdd);
						menuExtender1.SetExtEnable(menuItemAdd, true);
						menuExtender1.SetImageIndex(menuItemAdd, (int)SmallImages.Block);
						break;
					case "Timed Events":
						menuItemAdd = new MenuItem("New Timed Event", new EventHandler(OnNewTimedEventClick));
						contextMenu1.MenuItems.Add(menuItemAdd);
						menuExtender1.SetExtEnable(menuItemAdd, true);
						menuExtender1.SetImageIndex(menuItemAdd, (int)SmallImages.TimedEvent);
						break;
					// Item nodes are told apart by a substring of their generated text, so these
					// strings must stay in step with the texts built in the Add…Node methods.
					// "Blocks" and "Timed Events" are matched exactly above, before these
					// substring tests run.
					default:
						// Determine what type of node is the selected node
						if (nodeAtPoint.Text.IndexOf("Level ") > -1) 
						{
							menuItemUp   = new MenuItem("Move Up"  , new EventHandler(OnMoveUpLevelClick));
							menuItemDown = new MenuItem("Move Down", new EventHandler(OnMoveDownLevelClick));
							menuItemDelete  = new MenuItem("Delete", new EventHandler(OnDeleteLevelClick));
							contextMenu1.MenuItems.Add(menuItemUp);
							contextMenu1.MenuItems.Add(menuItemDown);
							contextMenu1.MenuItems.Add(menuItemDelete);
							menuExtender1.SetExtEnable(menuItemUp, true);
							menuExtender1.SetExtEnable(menuItemDown, true);
							menuExtender1.SetExtEnable(menuItemDelete, true);
							menuExtender1.SetImageIndex(menuItemUp, (int)SmallImages.UpArrow);
							menuExtender1.SetImageIndex(menuItemDown, (int)SmallImages.DownArrow);
							menuExtender1.SetImageIndex(menuItemDelete, (int)SmallImages.Delete);
							// Move Up is disabled on the first level and Move Down on the last.
							// This keeps PrevNode and NextNode non-null whenever the move handlers
							// are reached from this menu.
							if (nodeAtPoint.Index == 0)
							{
								menuItemUp.Enabled = false;
							}
							if (nodeAtPoint.Index == nodeAtPoint.Parent.Nodes.Count - 1)
							{
								menuItemDown.Enabled = false;
							}
						} 
						else if (nodeAtPoint.Text.IndexOf("Timed Event ") > -1) 
						{
							menuItemAdd  = new MenuItem("New Entity", new EventHandler(OnNewEntityClick));
							menuItemDelete  = new MenuItem("Delete", new EventHandler(OnDeleteTimedEventClick));
							contextMenu1.MenuItems.Add(menuItemAdd);
							contextMenu1.MenuItems.Add(menuItemDelete);
							menuExtender1.SetExtEnable(menuItemAdd, true);
							menuExtender1.SetExtEnable(menuItemDelete, true);
							menuExtender1.SetImageIndex(menuItemAdd, (int)SmallImages.Entity);
							menuExtender1.SetImageIndex(menuItemDelete, (int)SmallImages.Delete);
						} 
						else if (nodeAtPoint.Text.IndexOf("Entity ") > -1) 
						{
							menuItemDelete = new MenuItem("Delete", new EventHandler(OnDeleteEntityClick));
							contextMenu1.MenuItems.Add(menuItemDelete);
							menuExtender1.SetExtEnable(menuItemDelete, true);
							menuExtender1.SetImageIndex(menuItemDelete, (int)SmallImages.Delete);
						} 
						else if (nodeAtPoint.Text.IndexOf("Block ") > -1) 
						{
							menuItemDelete = new MenuItem("Delete", new EventHandler(OnDeleteBlockClick));
							contextMenu1.MenuItems.Add(menuItemDelete);
							menuExtender1.SetExtEnable(menuItemDelete, true);
							menuExtender1.SetImageIndex(menuItemDelete, (int)SmallImages.Delete);
						}
						break;
				}
				// Show takes coordinates relative to the form, hence the conversion from tree view
				// coordinates by way of the screen.
				contextMenu1.Show(this, formPoint);			
			}
		}
		private void OnNewLevelClick(object sender, System.EventArgs e)
		{
			// Create a new level
			Level level = new Level();
			// Add it to the mission pak
			missionPak.Levels.Add(level);
			// Add a node to the tree
			AddLevelNode(level, treeView1.Nodes[0]);
		}
		/// <summary>
		/// This is reached from the Blocks folder's menu, so SelectedNode is that folder and its
		/// Parent is the level node.
		/// </summary>
		private void OnNewBlockClick(object sender, System.EventArgs e)
		{
			// Get the level node
			Level level = (Level)treeView1.SelectedNode.Parent.Tag;
			// Create a new block
			Block block = new Block();
			// Add it to the mission pak
			level.Blocks.Add(block);
			// Add a node to the tree
			AddBlockNode(block, treeView1.SelectedNode);
		}
		/// <summary>
		/// This is reached from the Timed Events folder's menu, so SelectedNode is that folder and
		/// its Parent is the level node.
		/// </summary>
		private void OnNewTimedEventClick(object sender, System.EventArgs e)
		{
			// Get the level node
			Level level = (Level)treeView1.SelectedNode.Parent.Tag;
			// Create a new timed event
			TimedEvent timedEvent = new TimedEvent();
			// Add it to the mission pak
			level.TimedEvents.Add(timedEvent);
			// Add a node to the tree
			AddTimedEventNode(timedEvent, treeView1.SelectedNode);
		}
		/// <summary>
		/// SelectedNode is the timed event node itself, whose Tag is the TimedEvent.
		/// </summary>
		private void OnNewEntityClick(object sender, System.EventArgs e)
		{
			// Get the timed event node
			TimedEvent timedEvent = (TimedEvent)treeView1.SelectedNode.Tag;
			// Create a new entity
			Entity entity = new Entity();
			// Add it to the mission pak
			timedEvent.Entities.Add(entity);
			// Add a node to the tree
			AddEntityNode(entity, treeView1.SelectedNode);
		}
		private void OnMoveUpLevelClick(object sender, System.EventArgs e)
		{
			// Get the tree node
			TreeNode node = treeView1.SelectedNode;
			// The level and its predecessor are both removed, then reinserted swapped. A level at
			// index 2 goes to 1, and its predecessor goes to 2. The same swap is applied to
			// missionPak.Levels, which keeps tree order and list order equal; publishing numbers
			// levels by list order. Node texts keep their ids, so "Level 3" can end up above
			// "Level 2".
			TreeNode nodeToMove = treeView1.SelectedNode.PrevNode;
			TreeNode parentNode = node.Parent;
			int nodeIndex = node.Index;
			
			// Rearrange the level nodes
			parentNode.Nodes.Remove(node);
			parentNode.Nodes.Remove(nodeToMove);

			parentNode.Nodes.Insert(nodeIndex - 1, node);
			parentNode.Nodes.Insert(nodeIndex, nodeToMove);

			// Reselect the level node
			treeView1.SelectedNode = node;

			// Get the level tag values
			Level level = (Level)node.Tag;
			Level levelToMove = (Level)nodeToMove.Tag;

			// Get the level index
			int levelIndex = missionPak.Levels.IndexOf(level);
			// Remove both levels
			missionPak.Levels.Remove(level);
			missionPak.Levels.Remove(levelToMove);
			// Insert them in the new order
			missionPak.Levels.Insert(levelIndex - 1, level);
			missionPak.Levels.Insert(levelIndex, levelToMove);
		}

		private void OnMoveDownLevelClick(object sender, System.EventArgs e)
		{
			// Get the tree node
			TreeNode node = treeView1.SelectedNode;
			// This mirrors move up. A level at index 1 and its successor at 2 come back as
			// successor at 1 and level at 2, in both the tree and missionPak.Levels.
			TreeNode nodeToMove = treeView1.SelectedNode.NextNode;
			TreeNode parentNode = node.Parent;
			int nodeIndex = node.Index;
			
			// Rearrange the level nodes
			treeView1.BeginUpdate();

			parentNode.Nodes.Remove(node);
			parentNode.Nodes.Remove(nodeToMove);

			parentNode.Nodes.Insert(nodeIndex  , nodeToMove);
			parentNode.Nodes.Insert(nodeIndex+1, node);

			// Reselect the level node
			treeView1.SelectedNode = node;

			treeView1.EndUpdate();

			// Get the level tag values
			Level level = (Level)node.Tag;
			Level levelToMove = (Level)nodeToMove.Tag;

			// Get the level index
			int levelIndex = missionPak.Levels.IndexOf(level);
			// Remove both levels
			missionPak.Levels.Remove(level);
			missionPak.Levels.Remove(levelToMove);
			// Insert them in the new order
			missionPak.Levels.Insert(levelIndex, levelToMove);
			missionPak.Levels.Insert(levelIndex + 1, level);
		}

		/// <summary>
		/// The remaining levels keep their ids. The next new level takes the last node's id plus
		/// one.
		/// </summary>
		private void OnDeleteLevelClick(object sender, System.EventArgs e)
		{
			// Get the tree node
			TreeNode node = treeView1.SelectedNode;
			// Get the level tag
			Level level = (Level)node.Tag;
			// Delete the level
			missionPak.Levels.Remove(level);
			// Remove the node
			node.Remove();
		}

		private void OnDeleteTimedEventClick(object sender, System.EventArgs e)
		{
			// Get the tree node and its parent level
			TreeNode node = treeView1.SelectedNode;
			TimedEvent timedEvent = (TimedEvent)node.Tag;
			// node.Parent is the Timed Events folder, which has no Tag, so the level is two steps
			// up.
			Level level = (Level)node.Parent.Parent.Tag;
			// Delete the timed event
			level.TimedEvents.Remove(timedEvent);
			// Remove the node
			node.Remove();
		}

		private void OnDeleteEntityClick(object sender, System.EventArgs e)
		{
			// Get the tree node and its parent timed event
			TreeNode node = treeView1.SelectedNode;
			Entity entity = (Entity)node.Tag;
			// Entities hang directly under their timed event node, so the owner is one step up.
			TimedEvent timedEvent = (TimedEvent)node.Parent.Tag;
			// Delete the entity
			timedEvent.Entities.Remove(entity);
			// Remove the node
			node.Remove();
		}

		private void OnDeleteBlockClick(object sender, System.EventArgs e)
		{
			// Get the tree node and its parent level
			TreeNode node = treeView1.SelectedNode;
			Block block = (Block)node.Tag;
			// node.Parent is the Blocks folder, which has no Tag, so the level is two steps up.
			Level level = (Level)node.Parent.Parent.Tag;
			// Delete the block
			level.Blocks.Remove(block);
			// Remove the node
			node.Remove();
		}

		/// <summary>
		/// Rebuilds the tree view to show the mission pak object tree
		/// </summary>
		private void BuildTreeView()
		{
			// Define nodes for displaying the future node hierarchy
			TreeNode missionPakNode;
			TreeNode levelNode;
			TreeNode timedEventNode;

			treeView1.BeginUpdate();

			// Create a mission pak node
			missionPakNode = new TreeNode("MissionPak");
			missionPakNode.ImageIndex = (int)SmallImages.MissionPak;
			missionPakNode.SelectedImageIndex = (int)SmallImages.MissionPak;
			missionPakNode.Tag = missionPak;

			// Add the mission pak node to the tree
			treeView1.Nodes.Clear();
			// Clearing first leaves the mission pak node as Nodes[0], which NewMissionPak,
			// OpenSelectedMissionPak and OnNewLevelClick read.
			treeView1.Nodes.Add(missionPakNode);
		
			// Add a node for each level
			foreach(Level level in missionPak.Levels)
			{
				// Add the level node
				levelNode = AddLevelNode(level, missionPakNode);

				// Add a node for each timed event
				foreach(TimedEvent timedEvent in level.TimedEvents)
				{
					// Ids are regenerated here from empty parents, so after a rebuild each list is
					// numbered 1 to n again, whatever gaps it had before.
					timedEventNode = AddTimedEventNode(timedEvent, levelNode.Nodes[0]);

					// Add a node for each entity
					foreach (Entity entity in timedEvent.Entities)
					{
						AddEntityNode(entity, timedEventNode);
					}
				}
				// Add a node for each block
				foreach(Block block in level.Blocks)
				{
					AddBlockNode(block, levelNode.Nodes[1]);
				}
			}

			treeView1.EndUpdate();

			// The old nodes are gone, so the grid is pointed at the mission pak itself.
			propertyGrid1.SelectedObject = missionPak;
		}
		#endregion

		#region TreeView node Add methods
		/// <summary>
		/// Adds a level node to the list of levels for the mission pak
		/// </summary>
		/// <param name="level">Level object</param>
		/// <param name="parentNode">TreeNode parent node</param>
		/// <returns>The created node</returns>
		private TreeNode AddLevelNode(Level level, TreeNode parentNode)
		{
			TreeNode levelNode;
			levelNode = new TreeNode();
			levelNode.Text = "Level " + getNewId(parentNode);
			levelNode.Tag = level;
			levelNode.ImageIndex = (int)SmallImages.Level;
			levelNode.SelectedImageIndex = levelNode.ImageIndex;

			TreeNode blocksNode = new TreeNode();
			blocksNode.Text = "Blocks";
			blocksNode.Tag = null;
			blocksNode.ImageIndex = (int)SmallImages.Folder;
			blocksNode.SelectedImageIndex = blocksNode.ImageIndex;

			TreeNode timedEventsNode = new TreeNode();
			timedEventsNode.Text = "Timed Events";
			timedEventsNode.Tag = null;
			timedEventsNode.ImageIndex = (int)SmallImages.Folder;
			timedEventsNode.SelectedImageIndex = timedEventsNode.ImageIndex;

			// Timed Events is added first and Blocks second. BuildTreeView reaches them as
			// Nodes[0] and Nodes[1], so swapping these two lines would file children under the
			// wrong folder.
			levelNode.Nodes.Add(timedEventsNode);
			levelNode.Nodes.Add(blocksNode);

			// Add the level node to the mission pak
			parentNode.Nodes.Add(levelNode);

			return levelNode;
		}

		/// <summary>
		/// Adds a block node to the list of blocks for the level of a mission pak
		/// </summary>
		/// <param name="block">Block object</param>
		/// <param name="parentNode">TreeNode parent node</param>
		/// <returns>The created node</returns>
		private TreeNode AddBlockNode(Block block, TreeNode parentNode)
		{
			TreeNode blockNode;
			blockNode = new TreeNode();
			blockNode.Text = "Block " + getNewId(parentNode);
			blockNode.Tag = block;
			blockNode.ImageIndex = (int)SmallImages.Block;
			blockNode.SelectedImageIndex = blockNode.ImageIndex;

			// Add the block node to the level
			parentNode.Nodes.Add(blockNode);

			return blockNode;
		}

		/// <summary>
		/// Adds a timed event node to the list of timed events for the level of a mission pak
		/// </summary>
		/// <param name="timedEvent">Timed event object</param>
		/// <param name="parentNode">TreeNode parent node</param>
		/// <returns>The created node</returns>
		private TreeNode AddTimedEventNode(TimedEvent timedEvent, TreeNode parentNode)
		{
			TreeNode timedEventNode;
			timedEventNode = new TreeNode();
			timedEventNode.Text = "Timed Event " + getNewId(parentNode);
			timedEventNode.Tag = timedEvent;
			timedEventNode.ImageIndex = (int)SmallImages.TimedEvent;
			timedEventNode.SelectedImageIndex = timedEventNode.ImageIndex;

			// Add the timed event node to the level
			parentNode.Nodes.Add(timedEventNode);

			return timedEventNode;
		}

		/// <summary>
		/// Adds a entity node to the list of entites for the timed event of a mission pak
		/// </summary>
		/// <param name="entity">Entity object</param>
		/// <param name="parentNode">TreeNode parent node</param>
		/// <returns>The created node</returns>
		private TreeNode AddEntityNode(Entity entity, TreeNode parentNode)
		{
			TreeNode entityNode;
			entityNode = new TreeNode();
			entityNode.Text = "Entity " + getNewId(parentNode);
			entityNode.Tag = entity;
			entityNode.ImageIndex = (int)SmallImages.Entity;
			entityNode.SelectedImageIndex = entityNode.ImageIndex;

			// Add the entity node to the timed event
			parentNode.Nodes.Add(entityNode);

			return entityNode;
		}
		/// <summary>
		/// Gets an id for a new node by examining the highest existing nodes
		/// </summary>
		/// <param name="parentNode">TreeNode parent node</param>
		/// <returns>The id to use</returns>
		private string getNewId(TreeNode parentNode)
		{
			// The id is the number after the last space in the last child's text, plus one. Ids
			// therefore only grow, and gaps left by deletions are never reused. With children
			// "Block 1" and "Block 4" the next is "5", and with no children it is "1". Every child
			// of the parent must end in a number, or Convert.ToInt32 throws.
			int idNumber = 1;
			if (parentNode.Nodes.Count > 0)
			{
				string id = parentNode.Nodes[parentNode.Nodes.Count - 1].Text;
				string idNumberString = id.Substring(id.LastIndexOf(" ") + 1);
				idNumber = Convert.ToInt32(idNumberString) + 1;
			}
			return idNumber.ToString();
		}
		#endregion
		
		#region NodeSelected event handler
		/// <summary>
		/// Method called when a treenode is selected
		/// </summary>
		/// <param name="node">TreeNode that was selected</param>
		private void NodeSelected(TreeNode node)
		{
			// Set the property grid to show the object represented by this node
			propertyGrid1.SelectedObject = node.Tag;

			// Show the node path on the panel label
			selectedNodeLabel.Text = node.FullPath;
		}
		#endregion

		#region User Actions

		#region New/open/save

		/// <summary>
		/// Create a new mission pak
		/// </summary>
		private void NewMissionPak()
		{
			// Remove the mission pak filename
			missionPakFilename = null;

			// Create a new mission pak
			missionPak = new MissionPak();

			// Rebuild the tree view from this new mission pak
			BuildTreeView();

			// Enable saving now that the form has something to save
			EnableSaving(true);

			// Enable publishing now that the form has something to save
			EnablePublishing(true);

			// Update the window caption
			SetWindowCaption("New Mission Pak");

			// Select the mission pak node
			NodeSelected(treeView1.Nodes[0]);
		}

		/// <summary>
		/// Open an existing mission pak
		/// </summary>
		private void OpenMissionPak()
		{
			// Get what the user wants to open
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Store the mission pak filename
				missionPakFilename = openFileDialog1.FileName;

				// Open the selected mission pak file
				OpenSelectedMissionPak();
			}
		}
		/// <summary>
		/// Opens the mission pak specified by the filename variable.
		/// </summary>
		private void OpenSelectedMissionPak()
		{
			try
			{
				// Load the mission pak
				LoadMissionPak();
			}
			catch (Exception exception)
			{
				// Keep the current mission pak, and forget the file name so that saving cannot write over that file
				missionPakFilename = null;
				MessageBox.Show("The mission pak could not be opened:\n" + exception.Message, windowCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Rebuild the tree view from this new mission pak
			BuildTreeView();

			// Enable saving now that the form has something to save
			EnableSaving(true);

			// Enable publishing now that the form has something to save
			EnablePublishing(true);

			// Update the window caption
			SetWindowCaption(missionPakFilename);

			// Select the mission pak node
			NodeSelected(treeView1.Nodes[0]);
		}

		/// <summary>
		/// Loads the xml document from the missionPakFilename file
		/// </summary>
		private void LoadMissionPak()
		{
			// Open the file
			Stream mpFile = File.Open(missionPakFilename, FileMode.Open);

			// Instantiate a new SOAP formatter that reads only the mission pak's own types
			SoapFormatter soapFormatter = new SoapFormatter();
			soapFormatter.SurrogateSelector = new MissionPakSurrogateSelector();

			try
			{
				// missionPak is assigned only after Deserialize returns. A failed read therefore
				// leaves the previous mission pak in place, which OpenSelectedMissionPak relies on
				// when it keeps the current pak.
				missionPak = (MissionPak) soapFormatter.Deserialize(mpFile);
			}
			finally
			{
				// Close the filestream
				mpFile.Close();
			}
		}

		/// <summary>
		/// Handles the issues about saving the xml document
		/// </summary>
		private void HandleSaveMissionPak()
		{
			// Check the current mission pak
			if (missionPakFilename == null) 
			{
				// There is no current mission pak filename
				// Prompt for one
				SaveMissionPakAs();
			}
			else
			{
				// Save the mission pak file
				SaveMissionPak();
			}

			// Update the window title
			SetWindowCaption(missionPakFilename);
		}

		/// <summary>
		/// Shows and processes the Save Mission Pak as Dialog
		/// </summary>
		private void SaveMissionPakAs()
		{
			// Cancelling leaves missionPakFilename as it was. When it is null,
			// HandleSaveMissionPak then shows the plain window caption.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Update the current mission pak filename
				missionPakFilename = saveFileDialog1.FileName;

				// Save the mission pak file
				SaveMissionPak();
			}
		}

		/// <summary>
		/// Save the mission pak file using the filename in the missionPakFilename variable
		/// </summary>
		private void SaveMissionPak()
		{
			// Write to memory first, so that a failure leaves the file as it was
			MemoryStream mpStream = new MemoryStream();

			// Instantiate a new SOAP formatter
			SoapFormatter soapFormatter = new SoapFormatter();

			// Write the mission pak to the stream
			soapFormatter.Serialize(mpStream, missionPak);
			
			// Then write the file
			File.WriteAllBytes(missionPakFilename, mpStream.ToArray());
		}
		#endregion

		#region Publish
		/// <summary>
		/// Publishes the mission pak
		/// </summary>
		/// <param name="release">True to publish for release, false to publish for testing</param>
		private void HandlePublishMissionPak(bool release)
		{
			// Determine if the mission pak can be published
			// Can it be verified?
			string missionPakFolder = settings.PublishFolder + missionPak.Name;
			// PublishFolder and the name are joined without a separator, so PublishFolder must end
			// in one. For example, "C:\Pub\" + "Pak1" gives "C:\Pub\Pak1". A null name leaves just
			// PublishFolder, but verification rejects that before anything is created.
			if (VerifyMissionPak(missionPakFolder))
			{
				// Publish
				PublishMissionPak(missionPakFolder, release);
			}
		}

		/// <summary>
		/// Verifies the current mission pak prior to publishing
		/// </summary>
		/// <returns>True if valid, false otherwise</returns>
		private bool VerifyMissionPak(string missionPakFolder)
		{
			// assume true
			bool valid = true;

			// validation message
			string validationMessage = null;
			
			// Check the name is set
			if (missionPak.Name == null)
			{
				// validationMessage starts null, and C# concatenation treats null as empty. The
				// result is one line per failed check, each starting with a newline.
				validationMessage += "\nMission Pak name is missing.";
				valid = false;
			}

			// Check at least one level has been set
			if (missionPak.Levels.Count == 0)
			{
				validationMessage += "\nNo levels created.";
				valid = false;
			}

			// Check the validation result
			if (!valid)
			{
				// Tell the user
				validationMessage = "The mission pak was not published:\n" + validationMessage;
				MessageBox.Show(validationMessage, windowCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				// Return false from the validation
				return false;
			}

			// Check the mission pak folder name doesnt exist
			if (Directory.Exists(missionPakFolder))
			{
				// Path exists - prompt for overwrite
				string message = "A mission pak called {0} already exists.  Do you want to overwrite it?";
				// Answering No cancels publishing. Yes writes into the existing folder, replacing
				// files of the same name.
				if (MessageBox.Show(string.Format(message, missionPak.Name), windowCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					valid = false;
				}
			}


			// Valid unless the user declined to overwrite
			return valid;
		}

		/// <summary>
		/// Publish the mission pak to the specified folder
		/// </summary>
		/// <param name="missionPakFolder">Target folder for saving</param>
		/// <param name="release">True to publish for release, false to publish for testing</param>
		private void PublishMissionPak(string missionPakFolder, bool release)
		{
			// Create the pak folder
			Directory.CreateDirectory(missionPakFolder);

			// Create a subfolder for each level
			int levelNumber = 0;
			string levelFolder;
			foreach (Level level in missionPak.Levels)
			{
				levelNumber++;
				// Level folders are numbered 1, 2, … in missionPak.Levels order, not by the ids
				// shown in the tree. Windows accepts both / and \, so the mixed separators here
				// and in the script paths name the same folders.
				levelFolder = missionPakFolder + @"/Level" + levelNumber;
				
				Directory.CreateDirectory(levelFolder);

				// Create the level script
				CreateLevelScript(levelFolder, level, levelNumber);

				// Create the colours script
				CreateColoursScript(levelFolder, level, levelNumber);

				// Create the blocks script
				CreateBlocksScript(levelFolder, level, levelNumber);
			}

			// Create the lock file
			if (levelNumber > 0)
				CreateMissionPakLockFile(missionPakFolder);

			// Create the practice lock file
			if (levelNumber > 0)
				CreatePracticeLockFile(missionPakFolder, levelNumber, release);
		}

		/// <summary>
		/// Create the level script for the level
		/// </summary>
		/// <param name="path">Full path for creating the script</param>
		/// <param name="level">Level object to publish</param>
		/// <param name="levelNumber">Number of the level being published</param>
		private void CreateLevelScript(string path, Level level, int levelNumber)
		{
			// Create the path for the level script
			string levelScriptPath = path + @"\level" + levelNumber + @".lua";

			// Create a file for the level script
			FileStream fileStream = new FileStream(levelScriptPath, FileMode.Create, FileAccess.ReadWrite);
			StreamWriter streamWriter = new StreamWriter(fileStream);
			// The script runs once per tick with g_ticker counting from 1. The first tick sets the
			// level size and background, then loads the colours and blocks scripts.
			streamWriter.WriteLine("g_ticker = g_ticker + 1;");
			streamWriter.WriteLine("");
			streamWriter.WriteLine("if g_ticker == 1 then");
			streamWriter.WriteLine("    c_setLevelSize({0}, {1});", level.Width, level.Height);
			streamWriter.WriteLine("    c_setBackgroundLayerTexture(\"{0}\");", level.Background.ToString() + ".bmp");
			// This relative path must match the folder and file names created by
			// PublishMissionPak, CreateColoursScript and CreateBlocksScript. For a pak named Pak1
			// and level 2 it gives ./Scripts/Levels/Pak1/Level2/level2_colors.lua.
			streamWriter.WriteLine("    dofile(\"./Scripts/Levels/{0}\");", missionPak.Name + @"/Level" + levelNumber + @"/level" + levelNumber + "_colors.lua");
			streamWriter.WriteLine("    dofile(\"./Scripts/Levels/{0}\");", missionPak.Name + @"/Level" + levelNumber + @"/level" + levelNumber + "_blocks.lua");
			streamWriter.WriteLine("end");

			// Create an add event for each entity; the ticker starts at 1, so no event is set earlier
			int ticker = 1;
			foreach (TimedEvent timedEvent in level.TimedEvents)
			{
				// The ticker is Time × 60, truncated, and never below 1. For example, Time 2.5
				// gives 150, while Time 0 or 0.01 gives 1. Events are written in list order, not
				// sorted by time.
				ticker = Math.Max(1, (int)(timedEvent.Time * 60));
				streamWriter.WriteLine("");
				streamWriter.WriteLine("if g_ticker == {0} then", ticker);
				foreach (Entity entity in timedEvent.Entities)
				{
					streamWriter.WriteLine("    c_addActorToScene(g_ActorClassEnum.{0}, {1});", entity.Type.ToString(), entity.Position.ToString());
				}
				streamWriter.WriteLine("end");
			}

			// Finally after the last timed event, write the set no more aliens event
			streamWriter.WriteLine("");
			// ticker still holds the value of the last event in list order, so the no-more-aliens
			// call fires on that tick. With no timed events it stays 1 and fires on the first
			// tick.
			streamWriter.WriteLine("if g_ticker == {0} then", ticker);
			streamWriter.WriteLine("    c_setNoMoreAliens();");
			streamWriter.WriteLine("end");

			streamWriter.Close();
			fileStream.Close();
		}

		/// <summary>
		/// Create the colours script for the level
		/// </summary>
		/// <param name="path">Full path for creating the script</param>
		/// <param name="level">Level object to publish</param>
		/// <param name="levelNumber">Number of the level being published</param>
		private void CreateColoursScript(string path, Level level, int levelNumber)
		{
			// Create the path for the colours script
			string colourScriptPath = path + "/level" + levelNumber + "_colors.lua";

			// Create a file for the colours script
			FileStream fileStream = new FileStream(colourScriptPath, FileMode.Create, FileAccess.ReadWrite);
			StreamWriter streamWriter = new StreamWriter(fileStream);
			// Background layers are numbered 0 to 2 for Layer1 to Layer3, and barrier 0 is the
			// inner one. Each colour's ToString text goes into the Lua call as written.
			streamWriter.WriteLine("c_setBackgroundLayerColour(0, " + level.BackgroundLayer1Colour.ToString() + ");");
			streamWriter.WriteLine("c_setBackgroundLayerColour(1, " + level.BackgroundLayer2Colour.ToString() + ");");
			streamWriter.WriteLine("c_setBackgroundLayerColour(2, " + level.BackgroundLayer3Colour.ToString() + ");");
			streamWriter.WriteLine("c_setLightningBarrierColour(0, " + level.InnerLightningBarrierColour.ToString() + ");");
			streamWriter.WriteLine("c_setLightningBarrierColour(1, " + level.OuterLightningBarrierColour.ToString() + ");");
			streamWriter.WriteLine("c_setMenuHeaderTopColour(" + level.MenuHeaderTopColour.ToString() + ");");
			streamWriter.WriteLine("c_setMenuHeaderBottomColour(" + level.MenuHeaderBottomColour.ToString() + ");");
			streamWriter.WriteLine("c_setMenuHeaderFooterColour(" + level.MenuHeaderFooterColour.ToString() + ");");
			streamWriter.WriteLine("c_setMenuHeaderFooterBorderColour(" + level.MenuHeaderFooterBorderColour.ToString() + ");");
			streamWriter.Close();
			fileStream.Close();
		}

		/// <summary>
		/// Create the blocks script for the level
		/// </summary>
		/// <param name="path">Full path for creating the script</param>
		/// <param name="level">Level object to publish</param>
		/// <param name="levelNumber">Number of the level being published</param>
		private void CreateBlocksScript(string path, Level level, int levelNumber)
		{
			// Create the path for the blocks script
			string blockScriptPath = path + @"\level" + levelNumber + @"_blocks.lua";

			// Create a file for the block script
			FileStream fileStream = new FileStream(blockScriptPath, FileMode.Create, FileAccess.ReadWrite);
			StreamWriter streamWriter = new StreamWriter(fileStream);
			foreach (Block block in level.Blocks)
			{
				// Blocks are written one line each, in list order. Model names a .ms3d file under
				// ./models, and the Type, Position and Colour text goes in as written.
				streamWriter.WriteLine("c_add_block_to_scene(g_BlockClassEnum.{0}, {1}, \"./models/{2}.ms3d\", {3});", block.Type.ToString(), block.Position.ToString(), block.Model, block.Colour.ToString());
			}
			streamWriter.Close();
			fileStream.Close();
		}

		/// <summary>
		/// Create the lock file.  This is a dll file with a leading byte set to 1, followed by
		/// 25 random bytes
		/// </summary>
		/// <param name="missionPakFolder">Full path to the mission pak folder</param>
		private void CreateMissionPakLockFile(string missionPakFolder)
		{
			// Create the path for the lock file
			string lockFilePath = missionPakFolder + "/" + missionPak.Name + ".dll";

			// Create the lock file
			FileStream fileStream = File.Create(lockFilePath);
			// The file is 26 bytes long: a single 1, then 25 random bytes.
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);

			// Write the single 1 byte
			binaryWriter.Write((byte)1);

			// Write the random stuff
			byte[] bytes = new byte[25];
			Random random = new Random();
			random.NextBytes(bytes);
			
			for (int i = 0; i < bytes.Length; i++)
			{
				binaryWriter.Write(bytes[i]);
			}

			// Close
			binaryWriter.Close();
			fileStream.Close();
		}

		/// <summary>
		/// Create the pratice lock file.  This is a file with a leading byte set to 0 for release
		/// or to the number of levels for testing, followed by 25 random bytes
		/// </summary>
		/// <param name="missionPakFolder">Full path to the mission pak folder</param>
		/// <param name="levelCount">Number of levels in the mission pak</param>
		/// <param name="release">True to publish for release, false to publish for testing</param>
		private void CreatePracticeLockFile(string missionPakFolder, int levelCount, bool release)
		{
			// Create the path for the lock file
			string lockFilePath = missionPakFolder + "/practice.dat";

			// Create the lock file
			FileStream fileStream = File.Create(lockFilePath);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);

			// Write the level count byte
			if (release) 
			{
				binaryWriter.Write((byte)0);
			}
			else
			{
				// The cast keeps only the low eight bits, so a count of 300 is written as 44. A
				// release publish always writes 0 instead.
				binaryWriter.Write((byte)levelCount);
			}

			// Write the random stuff
			byte[] bytes = new byte[25];
			Random random = new Random();
			random.NextBytes(bytes);
			
			for (int i = 0; i < bytes.Length; i++)
			{
				binaryWriter.Write(bytes[i]);
			}

			// Close
			binaryWriter.Close();
			fileStream.Close();
		}
		#endregion
		#endregion

		#region Menu and toolbar update methods
		/// <summary>
		/// Enable/disable save button/menu
		/// </summary>
		/// <param name="enabled">True to enable</param>
		private void EnableSaving(bool enabled)
		{
			menuFileSave.Enabled = enabled;
			menuFileSaveAs.Enabled = enabled;
			toolBar1.Buttons[(int)MainToolbarButtons.SaveMissionPak].Enabled = enabled;
		}

		/// <summary>
		/// Enable/disable publish button/menu
		/// </summary>
		/// <param name="enabled">True to enable</param>
		private void EnablePublishing(bool enabled)
		{
			menuToolsPublishMissionPak.Enabled = enabled;
			toolBar1.Buttons[(int)MainToolbarButtons.PublishMissionPakTest].Enabled = enabled;
			toolBar1.Buttons[(int)MainToolbarButtons.PublishMissionPakRelease].Enabled = enabled;
		}
		#endregion

		#region Miscellaneous Functions
		/// <summary>
		/// Show the settings dialog for editing
		/// </summary>
		private void ShowSettingsForm()
		{
			SettingsForm settingsForm = new SettingsForm(settings);
			// LoadSettings afterwards replaces the in-memory settings with whatever is in
			// ApplicationSettings.FilePath. Without that file, the object passed to the dialog is
			// kept.
			settingsForm.ShowDialog(this);

			// Reload the settings when this form closes
			LoadSettings();
		}

		/// <summary>
		/// Loads the application settings
		/// </summary>
		private void LoadSettings()
		{
			// Without a settings file the defaults stay
			if (!File.Exists(ApplicationSettings.FilePath))
				return;

			// Read the settings file
			Stream settingsFile = File.Open(ApplicationSettings.FilePath, FileMode.Open);

			// Instantiate a new SOAP formatter
			SoapFormatter soapFormatter = new SoapFormatter();

			// A file that fails to deserialize throws out of here, and at startup out of the
			// constructor.
			settings = (ApplicationSettings)soapFormatter.Deserialize(settingsFile);

			// Close the settings file
			settingsFile.Close();
		}
		#endregion

	}
}
