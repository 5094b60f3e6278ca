/*
 * Shows a fixed dialog centred on its owner whose label names the editor and the assembly's
 * version; OK, also the Enter key's button, ends it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// The about box, naming the program and its version.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label aboutLabel;
		private System.Windows.Forms.Button okButton;

		/// <summary>
		/// Create a new about form.
		/// </summary>
		public AboutForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Creates and lays out the controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.aboutLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// aboutLabel
			// 
			this.aboutLabel.Location = new System.Drawing.Point(12, 12);
			this.aboutLabel.Name = "aboutLabel";
			this.aboutLabel.Size = new System.Drawing.Size(268, 40);
			this.aboutLabel.Text = "Alien Abduction - Mission Pak Editor\nVersion " + typeof(AboutForm).Assembly.GetName().Version;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(205, 60);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(292, 95);
			this.Controls.Add(this.aboutLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
		}
	}
}
