/*
 * A Button that paints a filled swatch of SelectedColor instead of text. With the palette option
 * it also draws a small down-arrow and an etched separator at the right edge. Clicking it then
 * opens a ColorPaletteDialog just below the button. Setting SelectedColor invalidates the control,
 * so the next paint shows the new color.
 */
using System.Drawing;
using System.Windows.Forms;


namespace Cyritra.PDFCreator
{
    public class ColorButton    : Button
    {
        private Color selectedColor;
        private bool withColorPaletteDlg;

        /// <summary>
        /// Shared by both constructors: hooks the custom painter and blanks the text so only the
        /// swatch is visible.
        /// </summary>
        private void InternalInit()
        {
            Paint += ButtonPaint;
            Text = "";
        }

        public ColorButton()
        {
            InternalInit();
        }

        /// <summary>
        /// Only this constructor wires Click, so a button built with the parameterless constructor
        /// never opens the palette.
        /// </summary>
        public ColorButton(bool withColorPaletteDlg)
        {
            this.withColorPaletteDlg = withColorPaletteDlg;
            InternalInit();
            Click += ColorButton_Click;
        }

        public Color SelectedColor
        {
            get
            {
                return selectedColor;
            }
            set
            {
                selectedColor = value;
                Invalidate();
            }
        }

        private void ButtonPaint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            Rectangle rect = ClientRectangle;
            byte border = 2;
            byte rightBorder = 15;
            if (!withColorPaletteDlg)
                rightBorder = 2;
            // The swatch is inset 2 px on the left, top and bottom, and 15 px on the right when
            // the arrow area is needed. For a 75x23 client area with the palette this gives (2,2)
            // 57x18. The trailing -1 keeps the outline drawn by DrawRectangle inside the client
            // area.
            Rectangle rectangle = new Rectangle(rect.Left + border, rect.Top + border, rect.Width - border - rightBorder - 1, rect.Height - border * 2 - 1);
            SolidBrush brush = new SolidBrush(selectedColor);
            g.FillRectangle(brush, rectangle);
            brush.Dispose();
            Pen pen = Pens.Black;
            g.DrawRectangle(pen, rectangle);

            if (withColorPaletteDlg)
            {
                Point point1 = new Point(rect.Width - 9, rect.Height / 2 - 1);
                Point point2 = new Point(rect.Width - 5, rect.Height / 2 - 1);
                g.DrawLine(pen, point1, point2);
                point1 = new Point(rect.Width - 8, rect.Height / 2);
                point2 = new Point(rect.Width - 6, rect.Height / 2);
                g.DrawLine(pen, point1, point2);
                point1 = new Point(rect.Width - 7, rect.Height / 2);
                point2 = new Point(rect.Width - 7, rect.Height / 2 + 1);
                g.DrawLine(pen, point1, point2);

                //separator
                pen = SystemPens.ControlDark;
                // A dark line beside a light one gives an etched divider between the swatch and
                // the arrow, inset 4 px from the top and bottom.
                point1 = new Point(rect.Width - 12, 4);
                point2 = new Point(rect.Width - 12, rect.Height - 5);
                g.DrawLine(pen, point1, point2);
                pen = SystemPens.ControlLightLight;
                point1 = new Point(rect.Width - 11, 4);
                point2 = new Point(rect.Width - 11, rect.Height - 5);
                g.DrawLine(pen, point1, point2);
            }
        }

        void ColorButton_Click(object sender, System.EventArgs e)
        {
            
            // The button's bottom-left corner is in parent coordinates, so it is converted to
            // screen coordinates to place the dialog directly under the button.
            Point pt = new Point(Left, Top + Height);
            pt = Parent.PointToScreen(pt);
            var dialog = new ColorPaletteDialog(pt.X, pt.Y, this);
            dialog.Show();

        }
    }
}
