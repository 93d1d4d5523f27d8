/*
 * Lays 40 swatch buttons in 8 columns on a 20 px pitch, with a "More colours..." button beneath
 * them. A swatch click, or an accepted colour dialog, goes through Pick. Pick stores the colour,
 * pushes it to the owning ColorButton if there is one, and raises ColorChanged. While the colour
 * dialog is open, OpeningChildModal and ClosedChildModal bracket it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// A grid of colour swatches with a "More colours..." button. Built with (x, y) it is
	/// embedded in its parent at x,y; built with (x, y, ColorButton) it is a borderless pop-up at
	/// screen point x,y that sets the button's SelectedColor. A pick closes it unless KeepOpen.
	/// </summary>
	public class ColorPaletteDialog : Form
	{
		private static readonly Color[] Swatches =
		{
			Color.Black, Color.Maroon, Color.Olive, Color.DarkGreen, Color.Teal, Color.Navy, Color.Indigo, Color.DimGray,
			Color.DarkRed, Color.DarkOrange, Color.OliveDrab, Color.Green, Color.DarkCyan, Color.Blue, Color.SlateBlue, Color.Gray,
			Color.Red, Color.Orange, Color.YellowGreen, Color.SeaGreen, Color.Turquoise, Color.RoyalBlue, Color.Purple, Color.DarkGray,
			Color.Magenta, Color.Gold, Color.Yellow, Color.Lime, Color.Cyan, Color.DeepSkyBlue, Color.BlueViolet, Color.Silver,
			Color.Pink, Color.Tan, Color.LightYellow, Color.PaleGreen, Color.PaleTurquoise, Color.LightSkyBlue, Color.Lavender, Color.White
		};

		/// <summary>
		/// Null for the embedded form, so Pick then only stores the colour and raises ColorChanged.
		/// </summary>
		private ColorButton m_colorButton;
		/// <summary>
		/// Black until a pick; the pop-up constructor starts it from the button's colour.
		/// </summary>
		private Color m_color = Color.Black;

		public event ColorChangedEventHandler ColorChanged;
		public event OpeningChildModalHandler OpeningChildModal;
		public event ClosedChildModalHandler ClosedChildModal;

		public ColorPaletteDialog(int x, int y)
		{
			InitializeComponent();
			// TopLevel must be false before the form can be placed inside a parent control.
			// Visible is set here because nothing calls Show on it.
			TopLevel = false;
			Location = new Point(x, y);
			Visible = true;
		}

		public ColorPaletteDialog(int x, int y, ColorButton colorButton)
		{
			InitializeComponent();
			m_colorButton = colorButton;
			m_color = colorButton.SelectedColor;
			// Manual start position makes Show honour Location instead of the default placement.
			StartPosition = FormStartPosition.Manual;
			Location = new Point(x, y);
			ShowInTaskbar = false;
			TopMost = true;
		}

		/// <summary>
		/// Swatch i is drawn at (4 + i%8*20, 4 + i/8*20). For example, Blue at index 13 lands at
		/// (104, 24). The last row ends at 84+18 = 102, just above the button at 106.
		/// </summary>
		private void InitializeComponent()
		{
			FormBorderStyle = FormBorderStyle.None;
			for (int i = 0; i < Swatches.Length; i++)
			{
				Button swatch = new Button();
				swatch.FlatStyle = FlatStyle.Flat;
				swatch.BackColor = Swatches[i];
				swatch.Bounds = new Rectangle(4 + i % 8 * 20, 4 + i / 8 * 20, 18, 18);
				swatch.Click += delegate(object sender, System.EventArgs e) { Pick(((Button)sender).BackColor); };
				Controls.Add(swatch);
			}
			Button buttonMore = new Button();
			buttonMore.Text = "More colours...";
			buttonMore.Bounds = new Rectangle(4, 106, 158, 23);
			buttonMore.Click += buttonMore_Click;
			Controls.Add(buttonMore);
			ClientSize = new Size(166, 133);
		}

		public bool KeepOpen { get; set; }

		public Color Color
		{
			get { return m_color; }
		}

		/// <summary>
		/// The brackets let a host keep its properties shown while the dialog is open. A cancelled
		/// dialog picks nothing.
		/// </summary>
		private void buttonMore_Click(object sender, System.EventArgs e)
		{
			using (ColorDialog colorDialog = new ColorDialog())
			{
				colorDialog.Color = m_color;
				if (OpeningChildModal != null)
					OpeningChildModal(this, System.EventArgs.Empty);
				DialogResult result = colorDialog.ShowDialog();
				if (ClosedChildModal != null)
					ClosedChildModal(this, System.EventArgs.Empty);
				if (result == DialogResult.OK)
					Pick(colorDialog.Color);
			}
		}

		private void Pick(Color color)
		{
			m_color = color;
			if (m_colorButton != null)
				m_colorButton.SelectedColor = color;
			if (ColorChanged != null)
				ColorChanged(this, new ColorChangedEventArgs(color));
			if (!KeepOpen)
				Close();
		}
	}
}
