using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// The settings dialog: edits a copy of the application settings and writes it to
	/// settings.xml beside the program on OK.
	/// </summary>
	public class SettingsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The copy of the settings being edited.
		/// </summary>
		private ApplicationSettings settings;

		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Create a new settings form editing a copy of the given settings.
		/// </summary>
		/// <param name="applicationSettings">The settings to edit.</param>
		public SettingsForm(ApplicationSettings applicationSettings)
		{
			InitializeComponent();

			settings = (ApplicationSettings)applicationSettings.Clone();
			propertyGrid1.SelectedObject = settings;
		}

		/// <summary>
		/// Creates and lays out the controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.propertyGrid1.Location = new System.Drawing.Point(8, 8);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(376, 220);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(228, 236);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(309, 236);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			// 
			// SettingsForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(392, 268);
			this.Controls.Add(this.propertyGrid1);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Settings";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Writes the edited settings to settings.xml.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Write the settings file
			Stream settingsFile = File.Open(ApplicationSettings.FilePath, FileMode.Create);

			// Instantiate a new SOAP formatter
			SoapFormatter soapFormatter = new SoapFormatter();

			soapFormatter.Serialize(settingsFile, settings);

			// Close the settings file
			settingsFile.Close();
		}
	}
}
