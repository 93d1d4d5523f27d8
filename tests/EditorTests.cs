/*
 * Checks the base editor and the Boolean editor: what they show, their writes to the object and
 * the other selected object, the Modified flag, and read-only handling.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Cyritra.PDFCreator.Tests
{
	public class EditorTests
	{
		[Fact]
		public void BaseEditorShowsWritesRefreshesAndCopiesToSelection()
		{
			using (Host host = new Host("Width", 10))
			{
				acPropValue editor = host.Show(new acPropValue());
				Assert.Equal("object name = Rect\n\nWidth = 10", Host.Find(editor, "labelContents").Text);
				editor.Value = 25;
				// An editor with no document or attribute returns false.
				Assert.True(editor.SetAttribValue(false));
				Assert.Equal(25, host.Value);
				Assert.Equal(25, host.OtherValue);
				Assert.True(host.Object.Modified);
				Assert.False(new acPropValue().SetAttribValue(false));
			}
			// Disposing the editor must leave a stream value open.
			using (Host host = new Host("Data", new System.IO.MemoryStream()))
			{
				host.Show(new acPropValue()).Dispose();
				Assert.True(((System.IO.Stream)host.Value).CanRead);
			}
		}

		[Fact]
		public void BoolEditorShowsAndWritesCheckBox()
		{
			using (Host host = new Host("Visible", true))
			{
				acPropValueBool editor = host.Show(new acPropValueBool());
				CheckBox check = (CheckBox)Host.Find(editor, "checkBoxTrue");
				Assert.True(check.Checked);
				check.Checked = false;
				Assert.Equal(false, host.Value);
				Assert.Equal(false, host.OtherValue);
			}
		}

		[Fact]
		public void ReadOnlyAttributeDisablesControls()
		{
			// Bit 2 of Options disables the editor's controls.
			using (Host host = new Host("Visible", true, (uint)AcAttribOptions.acAttribReadOnly))
			{
				acPropValueBool editor = host.Show(new acPropValueBool());
				Assert.False(Host.Find(editor, "checkBoxTrue").Enabled);
			}
		}
	}
}
