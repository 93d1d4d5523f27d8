/*
 * Tests the enum and general value editors through Host, which binds each editor to one attribute
 * shared by two selected objects, so writes are checked on both. The enum editor builds one radio
 * per entry of the attribute's value list and keeps a number box in step with the radios. The edit
 * control uses an EditType set before Show to choose number, text or browse controls. Number edits
 * are expected to write at once, and text edits only after a timer or when focus leaves.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Cyritra.PDFCreator.Tests
{
	public class ValueEditorTests
	{
		static RadioButton[] Radios(Control editor)
		{
			// Only direct children are returned, in control order.
			return editor.Controls.OfType<RadioButton>().ToArray();
		}

		[Fact]
		public void EnumEditorBuildsRadiosThatWriteTheirValue()
		{
			// The value list gives a value and a label after each slash, and value 1 checks the
			// first radio.
			using (Host host = new Host("Quality", 1, 0, "/1 Low/2 Medium/3 High"))
			{
				acPropValueEnum editor = host.Show(new acPropValueEnum());
				RadioButton[] radios = Radios(editor);
				Assert.Equal(new[] { "Low", "Medium", "High" }, radios.Select(r => r.Text));
				Assert.True(radios[0].Checked);

				// A radio click writes its value to both objects and moves the number box to
				// match.
				radios[2].PerformClick();
				Assert.Equal(3, host.Value);
				Assert.Equal(3, host.OtherValue);

				NumericUpDown number = (NumericUpDown)Host.Find(editor, "numericUpDownEnumValue");
				Assert.Equal(3m, number.Value);
				// Setting the number checks the matching radio.
				number.Value = 2;
				Assert.True(radios[1].Checked);
				Assert.Equal(2, host.Value);
			}
		}

		[Fact]
		public void EnumValueWithNoRadioShowsZeroUnlessEnumR4()
		{
			using (Host host = new Host("Quality", 1.5, 0, "/1 Low/2 High"))
			{
				acPropValueEnum editor = host.Show(new acPropValueEnum());
				// 1.5 matches no entry, so without EnumR4 the number box shows 0 and no radio is
				// checked.
				Assert.Equal(0m, ((NumericUpDown)Host.Find(editor, "numericUpDownEnumValue")).Value);
				Assert.DoesNotContain(Radios(editor), r => r.Checked);
			}
			using (Host host = new Host("Quality", 1.5, 0, "/1 Low/2 High"))
			{
				acPropValueEnum editor = new acPropValueEnum();
				// EnumR4 must be set before Show, because Show loads the editor; with it set, 1.5
				// shows as is and 1.25 is stored.
				editor.EnumR4 = true;
				host.Show(editor);
				NumericUpDown number = (NumericUpDown)Host.Find(editor, "numericUpDownEnumValue");
				Assert.Equal(1.5m, number.Value);
				number.Value = 1.25m;
				Assert.Equal(1.25, host.Value);
				Assert.DoesNotContain(Radios(editor), r => r.Checked);
			}
		}

		static acPropValueEdit ShowEdit(Host host, acPropValueEdit.EditTypeEnum type)
		{
			acPropValueEdit editor = new acPropValueEdit();
			// The type is set before Show so the editor loads with the controls for that type.
			editor.EditType = type;
			return host.Show(editor);
		}

		[Fact]
		public void NumberEditsWriteAtOnce()
		{
			using (Host host = new Host("Count", 3))
			{
				acPropValueEdit editor = ShowEdit(host, acPropValueEdit.EditTypeEnum.EditTypeInteger);
				NumericUpDown number = (NumericUpDown)Host.Find(editor, "numericUpDownEdit");
				Assert.Equal(3m, number.Value);
				number.Value = 7;
				Assert.Equal(7, host.Value);
				Assert.Equal(7, host.OtherValue);
			}
			using (Host host = new Host("Scale", 1.5))
			{
				acPropValueEdit editor = ShowEdit(host, acPropValueEdit.EditTypeEnum.EditTypeReal);
				NumericUpDown number = (NumericUpDown)Host.Find(editor, "numericUpDownEdit");
				// The real editor shows two decimal places, and 2.25 is stored as written.
				Assert.Equal(2, number.DecimalPlaces);
				number.Value = 2.25m;
				Assert.Equal(2.25, host.Value);
			}
			using (Host host = new Host("Count", 40000))
			{
				acPropValueEdit editor = ShowEdit(host, acPropValueEdit.EditTypeEnum.EditTypeInteger);
				// 40000 loads as 40000, inside the box's range.
				Assert.Equal(40000m, ((NumericUpDown)Host.Find(editor, "numericUpDownEdit")).Value);
			}
		}

		[Fact]
		public void TextEditWritesAfterTheTimer()
		{
			using (Host host = new Host("Lines", new[] { "a", "b" }))
			{
				acPropValueEdit editor = ShowEdit(host, acPropValueEdit.EditTypeEnum.EditTypeStringArray);
				TextBox text = (TextBox)Host.Find(editor, "textBoxEdit");
				// The string array shows one item per line.
				Assert.Equal("a\nb".Replace("\n", System.Environment.NewLine), text.Text);
				text.Text = "x" + System.Environment.NewLine + "y";
				// Right after typing, the old array is still stored; Wait then lets the timer
				// write the new lines to both objects.
				Assert.Equal(new[] { "a", "b" }, host.Value);
				Assert.True(Host.Wait(() => ((string[])host.Value)[0] == "x", 5));
				Assert.Equal(new[] { "x", "y" }, host.OtherValue);
			}
		}

		[Fact]
		public void LeavingTheEditorWritesAPendingEdit()
		{
			using (Host host = new Host("Title", "old"))
			{
				acPropValueEdit editor = ShowEdit(host, acPropValueEdit.EditTypeEnum.EditTypeText);
				TextBox text = (TextBox)Host.Find(editor, "textBoxEdit");
				// Focus moves into the box and then to Elsewhere, and DoEvents runs the focus
				// messages, so the pending text is written without waiting for the timer.
				text.Focus();
				text.Text = "new";
				Assert.Equal("old", host.Value);
				host.Elsewhere.Focus();
				Application.DoEvents();
				Assert.Equal("new", host.Value);
				Assert.Equal("new", host.OtherValue);
			}
		}

		[Fact]
		public void DatabaseFieldBrowseNeedsSourceAndTable()
		{
			using (Host host = new Host("Field", "Name"))
			{
				acPropValueEdit editor = ShowEdit(host, acPropValueEdit.EditTypeEnum.EditTypeDatabaseField);
				// Browse stays disabled while the document has no DataSource and DataTableOrView.
				Assert.False(Host.Find(editor, "buttonBrowse").Enabled);
			}
			using (Host host = new Host("Field", "Name"))
			{
				host.Document.Attribute("DataSource").Value = "orders.db";
				host.Document.Attribute("DataTableOrView").Value = "Orders";
				acPropValueEdit editor = ShowEdit(host, acPropValueEdit.EditTypeEnum.EditTypeDatabaseField);
				Button browse = (Button)Host.Find(editor, "buttonBrowse");
				Assert.True(browse.Enabled);
				string shown = null;
				Ui.WhileModal(() =>
				{
					Form box = Application.OpenForms.Cast<Form>().Last();
					shown = box.Text;
					box.Close();
				}, () => { browse.PerformClick(); return 0; });
				Assert.NotNull(shown);
			}
		}

		[Fact]
		public void ReadOnlyTextStaysReadable()
		{
			// A read-only attribute leaves the text box enabled but read-only, so the text can
			// still be selected and read, while Browse is disabled.
			using (Host host = new Host("Title", "fixed", (uint)AcAttribOptions.acAttribReadOnly))
			{
				acPropValueEdit editor = ShowEdit(host, acPropValueEdit.EditTypeEnum.EditTypeFile);
				TextBox text = (TextBox)Host.Find(editor, "textBoxEdit");
				Assert.True(text.Enabled);
				Assert.True(text.ReadOnly);
				Assert.Equal("fixed", text.Text);
				Assert.False(Host.Find(editor, "buttonBrowse").Enabled);
			}
		}
	}
}
