// Stand-in for the third-party MenuExtender component, which no package registry serves: a small
// working replacement with only the members the editor calls. It owner-draws the menu items it is
// enabled on: their text and shortcut, with an image from the ImageList beside them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MenuExtender
{
	/// <summary>
	/// Draws menu items with images from an image list.
	/// </summary>
	public class MenuExtender : Component
	{
		/// <summary>
		/// The width kept for the image, and the gaps around the text.
		/// </summary>
		private const int imageWidth = 16;
		private const int gap = 4;

		/// <summary>
		/// The image index of each menu item.
		/// </summary>
		private Hashtable imageIndexes = new Hashtable();
		private ImageList imageList;
		private bool systemFont;

		/// <summary>
		/// Create a new menu extender in a container.
		/// </summary>
		/// <param name="container">The container that disposes of the extender.</param>
		public MenuExtender(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// Gets and sets the images drawn beside the menu items.
		/// </summary>
		public ImageList ImageList
		{
			get{ return imageList;}
			set{ imageList = value;}
		}

		/// <summary>
		/// Gets and sets whether the items are drawn in the system's menu font.
		/// </summary>
		public bool SystemFont
		{
			get{ return systemFont;}
			set{ systemFont = value;}
		}

		/// <summary>
		/// Makes the extender draw a menu item, or stop drawing it.
		/// </summary>
		/// <param name="item">The menu item.</param>
		/// <param name="enable">True to draw the item here.</param>
		public void SetExtEnable(MenuItem item, bool enable)
		{
			item.OwnerDraw = enable;
			if (enable)
			{
				item.MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
				item.DrawItem += new DrawItemEventHandler(OnDrawItem);
			}
		}

		/// <summary>
		/// Sets the index of the image drawn beside a menu item; -1 for none.
		/// </summary>
		/// <param name="item">The menu item.</param>
		/// <param name="index">The index in the ImageList.</param>
		public void SetImageIndex(MenuItem item, int index)
		{
			imageIndexes[item] = index;
		}

		/// <summary>
		/// Gets the font the items are drawn in.
		/// </summary>
		private Font MenuFont
		{
			get{ return systemFont ? SystemInformation.MenuFont : Control.DefaultFont;}
		}

		/// <summary>
		/// Gets the text of a menu item's shortcut, or an empty string.
		/// </summary>
		private static string ShortcutText(MenuItem item)
		{
			if (!item.ShowShortcut || item.Shortcut == Shortcut.None)
				return "";
			return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)item.Shortcut);
		}

		/// <summary>
		/// Measures a menu item: the image, the text and the shortcut side by side.
		/// </summary>
		private void OnMeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			SizeF size = e.Graphics.MeasureString(item.Text + "    " + ShortcutText(item), MenuFont);
			e.ItemWidth = imageWidth + 3 * gap + (int)Math.Ceiling(size.Width);
			e.ItemHeight = Math.Max(imageWidth, (int)Math.Ceiling(size.Height)) + gap;
		}

		/// <summary>
		/// Draws a menu item: highlighted when selected, greyed when disabled.
		/// </summary>
		private void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			bool selected = (e.State & DrawItemState.Selected) != 0 && item.Enabled;
			Rectangle bounds = e.Bounds;
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, bounds);

			object index = imageIndexes[item];
			if (imageList != null && index != null && (int)index >= 0 && (int)index < imageList.Images.Count)
			{
				Point imagePoint = new Point(bounds.Left + gap / 2, bounds.Top + (bounds.Height - imageWidth) / 2);
				if (item.Enabled)
					imageList.Draw(e.Graphics, imagePoint, (int)index);
				else
					ControlPaint.DrawImageDisabled(e.Graphics, imageList.Images[(int)index], imagePoint.X, imagePoint.Y, SystemColors.Menu);
			}

			Color textColour = !item.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText;
			Rectangle textBounds = new Rectangle(bounds.Left + imageWidth + 2 * gap, bounds.Top, bounds.Width - imageWidth - 3 * gap, bounds.Height);
			using (StringFormat format = new StringFormat())
			using (Brush brush = new SolidBrush(textColour))
			{
				format.LineAlignment = StringAlignment.Center;
				format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				e.Graphics.DrawString(item.Text, MenuFont, brush, textBounds, format);
				format.Alignment = StringAlignment.Far;
				e.Graphics.DrawString(ShortcutText(item), MenuFont, brush, textBounds, format);
			}
		}
	}
}
