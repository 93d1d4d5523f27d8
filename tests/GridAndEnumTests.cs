/*
 * Checks how "/value text" lists parse into linked nodes, how GridSteps converts the chosen amount
 * and unit to twips, and what DoModal returns for each form result.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Cyritra.PDFCreator.Tests
{
	public class GridAndEnumTests
	{
		[Fact]
		public void EnumTextParsesIntoLinkedList()
		{
			StringsLinkedList list = StringsLinkedList.ParseEnumsStringIntoStringsLinkedList("/1 Low/2.5 High");
			Assert.Equal("Low", list.theString);
			Assert.Equal(1m, list.theEnumVal);
			Assert.Equal("High", list.next.theString);
			Assert.Equal(2.5m, list.next.theEnumVal);
			// A final node with no string ends the list.
			Assert.Null(list.next.next.theString);
			Assert.Null(list.next.next.next);
			Assert.Null(StringsLinkedList.ParseEnumsStringIntoStringsLinkedList(""));
			// A missing number throws FormatException. A trailing number alone gives a node with
			// no text.
			Assert.Throws<FormatException>(() => StringsLinkedList.ParseEnumsStringIntoStringsLinkedList("/Low/2 High"));
			Assert.Equal(2m, StringsLinkedList.ParseEnumsStringIntoStringsLinkedList("/1 Low/2").next.theEnumVal);
			Assert.Null(StringsLinkedList.ParseEnumsStringIntoStringsLinkedList("Low").theString);
			// Decimals parse the same under a comma-decimal culture.
			Ui.WithCommaDecimals(() => Assert.Equal(2.5m, StringsLinkedList.ParseEnumsStringIntoStringsLinkedList("/1 Low/2.5 High").next.theEnumVal));
		}

		[Fact]
		public void GridStepsConvertsUnitsAndDoModalShowsItsForm()
		{
			using (Form form = new Form())
			{
				acGridCtrl grid = new acGridCtrl();
				form.Controls.Add(grid);
				form.Show();
				NumericUpDown increment = (NumericUpDown)grid.Controls["numericUpDownIncrement"];
				ComboBox unit = (ComboBox)grid.Controls["comboBoxUnit"];
				increment.Value = 10;
				unit.SelectedIndex = 0;
				Assert.Equal(566u, grid.GridSteps);
				increment.Value = 2;
				unit.SelectedIndex = 1;
				// Unit index 1 gives 1440 per step, so 2 gives 2880. Unit 2 passes the value
				// through as twips.
				Assert.Equal(2880u, grid.GridSteps);
				unit.SelectedIndex = 2;
				Assert.Equal(2u, grid.GridSteps);
				// The form is hidden because DoModal shows it modally, which fails on a form that
				// is already visible.
				form.Hide();

				Assert.True(Ui.WhileModal(() => form.DialogResult = DialogResult.OK, () => grid.DoModal(null)));
				Assert.False(Ui.WhileModal(() => form.DialogResult = DialogResult.Cancel, () => grid.DoModal(null)));
				// A grid with no form around it returns false.
				Assert.False(new acGridCtrl().DoModal(null));
			}
		}
	}
}
