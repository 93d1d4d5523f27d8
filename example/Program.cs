/*
 * Builds an in-memory document with five pages, three fonts and one selected rectangle object that
 * carries one attribute for each kind of editor, then shows a window with one tab per control.
 * Every tab is wired to the same viewer, document and object, so a value written in one tab is
 * read by the others through the shared document. The viewer is bound to the document first so
 * that document changes can reach it. The page setup tab redraws the thumbnails after it applies.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator.Example
{
	using Cyritra.PDFCreatorAx;

	/// <summary>
	/// A host for every control of the library: it builds a small document with the engine
	/// stand-in and shows one tab for each part.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			PDFCreator pdf = new PDFCreator();
			IacDocument doc = new IacDocument();
			// Setting Document also sets the document's Viewer, so document calls such as
			// DeletePage and IacObject.Refresh reach this viewer's FireRefresh.
			pdf.Document = doc;
			// Sizes are in twips. IacPage sets Landscape from width > length, so the four pages
			// added here are portrait and the fifth, with the sizes swapped, is landscape.
			for (int i = 0; i < 4; i++)
				doc.AddPage(8, 11906, 16838);
			doc.AddPage(8, 16838, 11906);
			// Each call appends a font record to the document's Fonts attribute list, where
			// GetFontByName finds it by its first argument.
			doc.AddFont("ABCDEF+Arial", "TrueType", 1, "Arial");
			doc.AddFont("Courier", "Type1", 0, "Courier");
			doc.AddFont("Times-Roman", "Type1", 2, "Times-Roman");
			doc.Attribute("DefaultFont").Value = FontFamily.GenericSerif.Name + ",14,400,1,0,";
			doc.Attribute("DataSource").Value = "orders.db";
			doc.Attribute("DataTableOrView").Value = "Orders";

			// AddObject only links the object to the document. Select puts it in the selection
			// that SetAttributeForMultipleSelection walks.
			IacObject obj = doc.AddObject("Rectangle");
			doc.Select(obj);
			// The first value fixes each attribute's type: IacAttribute converts later writes to
			// that type, so Count stays an int and Scale stays a double.
			obj.AddAttribute("Visible", true);
			// The colour editor reads the low byte as red, so this value loads as red; ColorTests
			// checks this.
			obj.AddAttribute("FillColor", 0x0000FF);
			// Options 0, plus a values list in the "/number text" form that
			// StringsLinkedList.ParseEnumsStringIntoStringsLinkedList reads.
			obj.AddAttribute("Quality", 2, 0, "/1 Low/2 Medium/3 High");
			obj.AddAttribute("Count", 5);
			obj.AddAttribute("Scale", 1.5);
			obj.AddAttribute("Title", "Quarterly report");
			obj.AddAttribute("ImageFile", "logo.png");
			obj.AddAttribute("Field", "CustomerName");
			obj.AddAttribute("Lines", new[] { "first line", "second line" });
			obj.AddAttribute("Font", FontFamily.GenericSansSerif.Name + ",12,700,0,0,");
			obj.AddAttribute("Text", "Formatted text");

			Form form = new Form();
			form.Text = "Cyritra.PDFCreator controls";
			form.ClientSize = new Size(640, 560);
			TabControl tabs = new TabControl();
			tabs.Dock = DockStyle.Fill;
			form.Controls.Add(tabs);

			IacThumbnailView thumbs = new IacThumbnailView();
			thumbs.Dock = DockStyle.Fill;
			// GetPage is one-based and indexes the page list directly, so a number outside
			// 1..PageCount throws.
			thumbs.PageActivated += (s, e) => doc.CurrentPage = doc.GetPage(e.Page);
			AddTab(tabs, "Thumbnails", thumbs);
			thumbs.Initialize(pdf);

			// The editors sit in a scrolling flow panel inside the properties control, and each
			// editor gets that control through PropertiesCtrl.
			acPropertiesCtrl properties = new acPropertiesCtrl();
			properties.Dock = DockStyle.Fill;
			FlowLayoutPanel editors = new FlowLayoutPanel();
			editors.Dock = DockStyle.Fill;
			editors.AutoScroll = true;
			properties.Controls.Add(editors);
			AddTab(tabs, "Properties", properties);
			AddEditor(editors, properties, doc, obj, "Visible", new acPropValueBool());
			AddEditor(editors, properties, doc, obj, "FillColor", new acPropValueColor());
			AddEditor(editors, properties, doc, obj, "Quality", new acPropValueEnum());
			AddEditor(editors, properties, doc, obj, "Count", Edit(acPropValueEdit.EditTypeEnum.EditTypeInteger));
			AddEditor(editors, properties, doc, obj, "Scale", Edit(acPropValueEdit.EditTypeEnum.EditTypeReal));
			AddEditor(editors, properties, doc, obj, "Title", Edit(acPropValueEdit.EditTypeEnum.EditTypeText));
			AddEditor(editors, properties, doc, obj, "ImageFile", Edit(acPropValueEdit.EditTypeEnum.EditTypeFile));
			AddEditor(editors, properties, doc, obj, "Field", Edit(acPropValueEdit.EditTypeEnum.EditTypeDatabaseField));
			AddEditor(editors, properties, doc, obj, "Lines", Edit(acPropValueEdit.EditTypeEnum.EditTypeStringArray));
			AddEditor(editors, properties, doc, obj, "Font", new acPropValueFont());
			AddEditor(editors, properties, doc, obj, "Text", new acPropValueFString());

			ColorButton colorButton = new ColorButton(true);
			colorButton.Bounds = new Rectangle(20, 20, 75, 23);
			colorButton.SelectedColor = Color.SteelBlue;
			AddTab(tabs, "Colour button", colorButton);

			acDocSettingsTab3PageSetup pageSetup = new acDocSettingsTab3PageSetup();
			pageSetup.PDF = pdf;
			Button apply = new Button();
			apply.Text = "Apply";
			apply.Location = new Point(10, 290);
			// UpdateData(true) copies the tab's controls into the document. The thumbnails are
			// redrawn only when it returns true.
			apply.Click += (s, e) => { if (pageSetup.UpdateData(true)) thumbs.RedrawAllThumbs(); };
			AddTab(tabs, "Page setup", pageSetup).Controls.Add(apply);

			acDocSettingsTab4Fonts fonts = new acDocSettingsTab4Fonts();
			fonts.PDF = pdf;
			fonts.Dock = DockStyle.Fill;
			AddTab(tabs, "Fonts", fonts);

			Label gridSteps = new Label();
			gridSteps.Bounds = new Rectangle(120, 24, 300, 20);
			Button gridButton = new Button();
			gridButton.Text = "Grid...";
			gridButton.Location = new Point(20, 20);
			// The label shows the chosen grid steps, or "Cancelled", once the modal dialog has
			// closed.
			gridButton.Click += (s, e) => gridSteps.Text = ShowGrid(form);
			AddTab(tabs, "Grid", gridButton).Controls.Add(gridSteps);

			Application.Run(form);
		}

		/// <summary>
		/// Returns the new TabPage rather than the control, so callers can add further controls
		/// beside it, as the Apply button and the grid label do.
		/// </summary>
		static Control AddTab(TabControl tabs, string title, Control control)
		{
			TabPage page = new TabPage(title);
			page.Controls.Add(control);
			tabs.TabPages.Add(page);
			return page;
		}

		/// <summary>
		/// One acPropValueEdit class serves the integer, real, text, file, field and string-array
		/// attributes. Only EditType differs.
		/// </summary>
		static acPropValueEdit Edit(acPropValueEdit.EditTypeEnum type)
		{
			acPropValueEdit editor = new acPropValueEdit();
			editor.EditType = type;
			return editor;
		}

		/// <summary>
		/// The box leaves 6 px on each side and 20 px above for its caption. For example, a 100×30
		/// editor gives a 112×56 box. Document, Object, Attribute and PropertiesCtrl are set before
		/// Load, and Load then runs UpdateData(false) to fill the controls from the attribute. If
		/// the attribute name is unknown, Attribute returns null.
		/// </summary>
		static void AddEditor(Control editors, acPropertiesCtrl properties, IacDocument doc, IacObject obj, string attribute, acPropValue editor)
		{
			GroupBox box = new GroupBox();
			box.Text = attribute;
			box.Size = new Size(editor.Width + 12, editor.Height + 26);
			editor.Location = new Point(6, 20);
			editor.Document = doc;
			editor.Object = obj;
			editor.Attribute = obj.Attribute(attribute);
			editor.PropertiesCtrl = properties;
			editor.Load += (s, e) => editor.UpdateData(false);
			box.Controls.Add(editor);
			editors.Controls.Add(box);
		}

		static string ShowGrid(Form owner)
		{
			Form dialog = new Form();
			dialog.Text = "Grid steps";
			acGridCtrl grid = new acGridCtrl();
			dialog.Controls.Add(grid);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(166, 72);
			dialog.Controls.Add(ok);
			dialog.AcceptButton = ok;
			dialog.ClientSize = new Size(250, 104);
			// DoModal shows this dialog, which holds the grid. The OK button's DialogResult closes
			// it and makes DoModal true. Closing the dialog any other way reports "Cancelled".
			return grid.DoModal(owner) ? "GridSteps: " + grid.GridSteps + " twips" : "Cancelled";
		}
	}
}
