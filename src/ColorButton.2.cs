using System;
using System.Windows.Forms;
using System.Drawing;

namespace Cyritra.PDFCreator
{
	public class ColorButton : Button
	{
		Color selectedColor;

		private void InternalInit()
		{
			this.Paint += new PaintEventHandler(ButtonPaint);
			this.Text = "";
		}

		private bool withColorPaletteDlg = false;

		public ColorButton()
		{
			InternalInit();
		}

		/// <summary>
		/// Only this constructor hooks Click to open the palette. The parameterless one draws the
		/// swatch alone.
		/// </summary>
		public ColorButton(bool withColorPaletteDlg)
		{
			InternalInit();
			this.withColorPaletteDlg = withColorPaletteDlg;

			// Add a handler
			this.Click += new EventHandler(ColorButton_Click);
		}

		public Color SelectedColor
		{
			get { return selectedColor; }
			// Invalidate repaints the swatch with the new color.
			set { selectedColor = value; this.Invalidate(); }
		}

		private void ButtonPaint(object sender, PaintEventArgs e)
		{
			// Repaint the color button
			Graphics graph = e.Graphics;
			Rectangle buttonRect = ClientRectangle;

			byte bMargin = 2;
			// The right margin leaves room for the divider and arrow. For a 40x20 button the
			// swatch is 22x15 at (2,2), and without the palette it is 35x15.
			byte bRightMargin = 15;

			if(!withColorPaletteDlg)
				bRightMargin = 2;

			// Draw the interior color
			Rectangle colorRect = new Rectangle(buttonRect.Left + bMargin, buttonRect.Top + bMargin,
										  buttonRect.Width - bMargin - bRightMargin - 1, buttonRect.Height - bMargin * 2 - 1);
			SolidBrush brush = new SolidBrush(selectedColor);
			graph.FillRectangle(brush, colorRect);

			// Draw a black border
			Pen pen = new Pen(Color.Black);
			graph.DrawRectangle(pen, colorRect);

			if(withColorPaletteDlg)
			{
				// Draw the arrow down with black pen
				Point pt1 = new Point(buttonRect.Width - 9, buttonRect.Height / 2 - 1);
				Point pt2 = new Point(buttonRect.Width - 5, buttonRect.Height / 2 - 1);
				graph.DrawLine(pen, pt1, pt2);
				pt1 = new Point(buttonRect.Width - 8, buttonRect.Height / 2);
				pt2 = new Point(buttonRect.Width - 6, buttonRect.Height / 2);
				graph.DrawLine(pen, pt1, pt2);
				pt1 = new Point(buttonRect.Width - 7, buttonRect.Height / 2);
				pt2 = new Point(buttonRect.Width - 7, buttonRect.Height / 2 + 1);
				graph.DrawLine(pen, pt1, pt2);
	
				// Draw a dark line at the left (divising between color smart label and dropdown)
				pen = new Pen(SystemColors.ControlDark);
				// The divider at Width-12 and the highlight at Width-11 sit between the swatch
				// edge at Width-16 and the arrow.
				pt1 = new Point(buttonRect.Width - 12, 4);
				pt2 = new Point(buttonRect.Width - 12, buttonRect.Height - 5);
				graph.DrawLine(pen, pt1, pt2);

				// Draw a highlight line at the right
				pen = new Pen(SystemColors.ControlLightLight);
				pt1 = new Point(buttonRect.Width - 11, 4);
				pt2 = new Point(buttonRect.Width - 11, buttonRect.Height - 5);
				graph.DrawLine(pen, pt1, pt2);
			}
		}

		private void ColorButton_Click(object sender, EventArgs e)
		{
			// Left and Top are in parent coordinates, so the parent converts them. The palette
			// opens below the button's lower-left corner.
			Point pt = new Point(this.Left, this.Top + this.Height);
			pt = this.Parent.PointToScreen(pt);

			ColorPaletteDialog dlg = new ColorPaletteDialog(pt.X, pt.Y, this);
			// The palette is shown modeless and given this button.
			dlg.Show();
		}
	}
}
