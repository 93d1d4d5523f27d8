/*
 * Checks that the colour button paints its swatch and arrow, and that the palette sets the colour
 * and closes. It also checks how the colour editor round-trips colours and transparency through
 * the attribute, and that its properties control stays visible while the "More colours..." dialog
 * is open.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Cyritra.PDFCreator.Tests
{
	public class ColorTests
	{
		static ColorPaletteDialog OpenPalette()
		{
			// Null when no palette is open. SingleOrDefault throws if two are open.
			return Application.OpenForms.OfType<ColorPaletteDialog>().SingleOrDefault();
		}

		static Button Swatch(Control palette, Color color)
		{
			// Finds the palette button by its BackColor, which is the swatch colour.
			return palette.Controls.OfType<Button>().First(b => b.BackColor == color);
		}

		static ColorButton ShowRedButton(Form form, ColorButton button)
		{
			button.Bounds = new Rectangle(10, 10, 75, 23);
			button.SelectedColor = Color.Red;
			form.Controls.Add(button);
			form.Show();
			return button;
		}

		static int Pixel(Control control, int x, int y)
		{
			using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
				// Renders the control offscreen and reads one ARGB pixel.
				return bitmap.GetPixel(x, y).ToArgb();
			}
		}

		[Fact]
		public void ColorButtonPaintsSwatchAndPicksFromItsPalette()
		{
			using (Form form = new Form())
			{
				ColorButton button = ShowRedButton(form, new ColorButton(true));
				Assert.Equal(Color.Red.ToArgb(), Pixel(button, 10, 10));
				// Point (68, 11) lies near the button's right edge, where a palette button draws a
				// black arrow.
				Assert.Equal(Color.Black.ToArgb(), Pixel(button, 75 - 7, 23 / 2));

				button.PerformClick();
				ColorPaletteDialog palette = OpenPalette();
				// The pop-up opens at the button's bottom-left corner, (10, 10+23), in screen
				// coordinates.
				Assert.Equal(form.PointToScreen(new Point(10, 33)), palette.Location);
				Swatch(palette, Color.Blue).PerformClick();
				Assert.Equal(Color.Blue, button.SelectedColor);
				Assert.Null(OpenPalette());
			}
		}

		[Fact]
		public void ColorButtonWithoutPaletteHasNoArrowAndOpensNothing()
		{
			using (Form form = new Form())
			{
				ColorButton button = ShowRedButton(form, new ColorButton());
				// With no palette, the pixel where the arrow would be shows the red swatch.
				Assert.Equal(Color.Red.ToArgb(), Pixel(button, 75 - 7, 23 / 2));
				button.PerformClick();
				Assert.Null(OpenPalette());
			}
		}

		[Fact]
		public void ColorEditorWritesPickAsHexThatLoadsAgain()
		{
			using (Host host = new Host("FillColor", 0x0000FF))
			{
				acPropValueColor editor = host.Show(new acPropValueColor());
				Assert.Equal("0000FF", Host.Find(editor, "textBoxNumericColor").Text);
				Assert.Equal(Color.Red.ToArgb(), ((ColorButton)Host.Find(editor, "colorButton")).SelectedColor.ToArgb());

				Swatch(Host.Find(editor, "colorPanel"), Color.Blue).PerformClick();
				// The low byte is red, so Blue is written as 0xFF0000, both to this object and to
				// the other selected one.
				Assert.Equal(0xFF0000, host.Value);
				Assert.Equal(0xFF0000, host.OtherValue);
				// The embedded panel stays open after a pick.
				Assert.True(Host.Find(editor, "colorPanel").Visible);

				acPropValueColor fresh = host.Show(new acPropValueColor());
				Assert.Equal("FF0000", Host.Find(fresh, "textBoxNumericColor").Text);
				Assert.Equal(Color.Blue.ToArgb(), ((ColorButton)Host.Find(fresh, "colorButton")).SelectedColor.ToArgb());
			}
		}

		[Fact]
		public void ColorEditorTransparentShowsAndWritesMinusOne()
		{
			using (Host host = new Host("FillColor", -1))
			{
				acPropValueColor editor = host.Show(new acPropValueColor());
				CheckBox transparent = (CheckBox)Host.Find(editor, "checkBoxTransparent");
				Assert.True(transparent.Checked);
				Assert.False(Host.Find(editor, "colorButton").Visible);
				Assert.Equal(-1, host.Value);

				transparent.Checked = false;
				// Unchecking Transparent writes 0 and shows the swatches again.
				Assert.Equal(0, host.Value);
				Assert.True(Host.Find(editor, "colorPanel").Visible);
				transparent.Checked = true;
				Assert.Equal(-1, host.Value);
				Assert.Equal(-1, host.OtherValue);

				host.Object.Attribute("FillColor").Value = 0x0000FF;
				// UpdateData(false) reloads the controls from the changed attribute.
				editor.UpdateData(false);
				Assert.Equal(0x0000FF, host.Value);
				Assert.Equal("0000FF", Host.Find(editor, "textBoxNumericColor").Text);
			}
		}

		[Fact]
		public void MoreColoursKeepsPropertiesVisibleWhileOpen()
		{
			using (Host host = new Host("FillColor", 0))
			{
				acPropValueColor editor = host.Show(new acPropValueColor());
				host.Properties.AlwaysVisible = false;
				bool visibleWhileOpen = false;
				Button more = Host.Find(editor, "colorPanel").Controls.OfType<Button>().Single(b => b.Text == "More colours...");
				// The check and the Close run as the action while the colour dialog is open.
				Ui.WhileModal(() =>
				{
					visibleWhileOpen = host.Properties.AlwaysVisible;
					Form dialog = Application.OpenForms.Cast<Form>().Last();
					dialog.Close();
				}, () => { more.PerformClick(); return 0; });
				Assert.True(visibleWhileOpen);
				Assert.False(host.Properties.AlwaysVisible);
			}
		}
	}
}
