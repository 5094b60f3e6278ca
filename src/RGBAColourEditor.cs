using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Edits an <tt>RGBAColour</tt> in the property grid with the colour dialog.
	/// </summary>
	public class RGBAColourEditor : UITypeEditor
	{
		/// <summary>
		/// Construct and initialise a new instance of <tt>RGBAColourEditor</tt>.
		/// </summary>
		public RGBAColourEditor()
		{
		}

		/// <summary>
		/// Gets the editing style: a modal dialog.
		/// </summary>
		/// <param name="context">The context of the property.</param>
		/// <returns>UITypeEditorEditStyle.Modal.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Shows the colour dialog on the current colour and returns the picked colour, keeping
		/// the alpha.
		/// </summary>
		/// <param name="context">The context of the property.</param>
		/// <param name="provider">The service provider.</param>
		/// <param name="value">The current <tt>RGBAColour</tt>.</param>
		/// <returns>A new <tt>RGBAColour</tt> if a colour was picked, else the value unchanged.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			RGBAColour colour = (RGBAColour)value;
			ColorDialog colorDialog = new ColorDialog();
			colorDialog.Color = Color.FromArgb(colour.R, colour.G, colour.B);
			if (colorDialog.ShowDialog() != DialogResult.OK)
			{
				return value;
			}
			RGBAColour picked = new RGBAColour();
			picked.R = colorDialog.Color.R;
			picked.G = colorDialog.Color.G;
			picked.B = colorDialog.Color.B;
			picked.A = colour.A;
			return picked;
		}
	}
}
