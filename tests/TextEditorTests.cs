/*
 * Tests the font and formatted-text editors through Host, which binds each editor to one attribute
 * shared by two selected objects, so every write is checked on both. The font value is
 * comma-separated text: family, size, weight, italic flag, underline flag and a trailing empty
 * field. Font edits are written to the text as each control changes. Formatted text is stored at
 * once, but it marks the object modified only after a pause or when focus leaves.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Cyritra.PDFCreator.Tests
{
	public class TextEditorTests
	{
		/// <summary>
		/// Taking the family name from the system keeps the tests off any fixed font name.
		/// </summary>
		static readonly string Family = FontFamily.GenericSansSerif.Name;

		[Fact]
		public void FontEditorLoadsAndWritesFontText()
		{
			using (Host host = new Host("Font", Family + ",12,700,0,1,"))
			{
				acPropValueFont editor = host.Show(new acPropValueFont());
				Assert.Equal(Family, ((ComboBox)Host.Find(editor, "comboBoxFonts")).SelectedItem);
				Assert.Equal(12m, ((NumericUpDown)Host.Find(editor, "numericUpDownSize")).Value);
				Assert.True(((CheckBox)Host.Find(editor, "checkBoxBold")).Checked);
				Assert.False(((CheckBox)Host.Find(editor, "checkBoxItalic")).Checked);
				Assert.True(((CheckBox)Host.Find(editor, "checkBoxUnderline")).Checked);
				TextBox preview = (TextBox)Host.Find(editor, "textBoxPreview");
				Assert.Contains(Family, preview.Text);
				Assert.True(preview.Font.Bold);

				((CheckBox)Host.Find(editor, "checkBoxItalic")).Checked = true;
				// Each checkbox change rewrites the whole text, and here only the italic field
				// moves from 0 to 1.
				Assert.Equal(Family + ",12,700,1,1,", host.Value);
				((NumericUpDown)Host.Find(editor, "numericUpDownSize")).Value = 20;
				((CheckBox)Host.Find(editor, "checkBoxBold")).Checked = false;
				// Clearing bold writes weight 400, and size 20 is written as given.
				Assert.Equal(Family + ",20,400,1,1,", host.Value);
				Assert.Equal(Family + ",20,400,1,1,", host.OtherValue);

				// Under a comma-decimal culture the size must still be written as 10.5 with a
				// point and read back as 10.5, so the text does not depend on the thread culture.
				Ui.WithCommaDecimals(() =>
				{
					((NumericUpDown)Host.Find(editor, "numericUpDownSize")).Value = 10.5m;
					Assert.Equal(Family + ",10.5,400,1,1,", host.Value);
					editor.UpdateData(false);
					Assert.Equal(10.5m, ((NumericUpDown)Host.Find(editor, "numericUpDownSize")).Value);
					Assert.True(((CheckBox)Host.Find(editor, "checkBoxItalic")).Checked);
				});
			}
			using (Host host = new Host("Font", Family + ",4,400,0,0,"))
			{
				acPropValueFont editor = host.Show(new acPropValueFont());
				// A stored size of 4 shows as 5 in the size box, yet setting bold still writes 4,
				// so the shown size is written back only when it is changed.
				Assert.Equal(5m, ((NumericUpDown)Host.Find(editor, "numericUpDownSize")).Value);
				((CheckBox)Host.Find(editor, "checkBoxBold")).Checked = true;
				Assert.Equal(Family + ",4,700,0,0,", host.Value);
			}
		}

		[Fact]
		public void EmptyFontFallsBackToDocumentDefault()
		{
			// An empty value shows the document's DefaultFont while the attribute stays empty.
			using (Host host = new Host("Font", ""))
			{
				host.Document.Attribute("DefaultFont").Value = Family + ",10,400,1,0,";
				acPropValueFont editor = host.Show(new acPropValueFont());
				Assert.Equal(10m, ((NumericUpDown)Host.Find(editor, "numericUpDownSize")).Value);
				Assert.True(((CheckBox)Host.Find(editor, "checkBoxItalic")).Checked);
				Assert.Equal("", host.Value);
			}
			using (Host host = new Host("Font", ""))
			{
				acPropValueFont editor = host.Show(new acPropValueFont());
				ComboBox fonts = (ComboBox)Host.Find(editor, "comboBoxFonts");
				// Picking a family while the value is empty must still write nothing.
				fonts.SelectedItem = Family;
				Assert.Equal("", host.Value);
			}
		}

		[Fact]
		public void EncodedFontNameShowsAsBaseName()
		{
			using (Host host = new Host("Font", "ABCDEF+F1,12,400,0,0,"))
			{
				// With ABCDEF+F1 added under the base name Family, the combo box is expected to
				// select Family rather than the encoded name.
				host.Document.AddFont("ABCDEF+F1", "TrueType", 1, Family);
				acPropValueFont editor = host.Show(new acPropValueFont());
				Assert.Equal(Family, ((ComboBox)Host.Find(editor, "comboBoxFonts")).SelectedItem);
			}
		}

		[Fact]
		public void FormattedTextIsWrittenAndRefreshedAfterAPause()
		{
			using (Host host = new Host("Text", "hello"))
			{
				acPropValueFString editor = host.Show(new acPropValueFString());
				// The text box is reached as the editor's last child control rather than by name.
				TextBox box = (TextBox)editor.Controls[editor.Controls.Count - 1];
				Assert.Equal("hello", box.Text);
				Assert.False(host.Object.Modified);
				box.Text = "changed";
				Assert.Equal("changed", host.Value);
				// The value changes as soon as the text does, but Modified turns true only after a
				// delay, which Wait allows for up to five seconds.
				Assert.False(host.Object.Modified);
				Assert.True(Host.Wait(() => host.Object.Modified, 5));
			}
		}

		[Fact]
		public void FormattedTextIsRefreshedAtOnceWhenFocusLeaves()
		{
			using (Host host = new Host("Text", "hello"))
			{
				acPropValueFString editor = host.Show(new acPropValueFString());
				TextBox box = (TextBox)editor.Controls[editor.Controls.Count - 1];
				// The box must hold focus first so that moving focus to Elsewhere makes it leave;
				// DoEvents runs the focus messages.
				box.Focus();
				box.Text = "changed";
				host.Elsewhere.Focus();
				Application.DoEvents();
				Assert.True(host.Object.Modified);
				Assert.Equal("changed", host.Value);
			}
		}
	}
}
