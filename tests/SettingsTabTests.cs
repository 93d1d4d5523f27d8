/*
 * Tests the page setup and fonts tabs of the document settings by building a three-page A4
 * document, putting a tab on a shown form and driving its controls directly. UpdateData moves data
 * in both directions: false loads the controls from the document, and true stores them and reports
 * success. Message boxes and the embedding dialog are answered through Ui.WhileModal, whose timer
 * acts on the dialog once its modal loop is running.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Cyritra.PDFCreator.Tests
{
	using Cyritra.PDFCreatorAx;

	public class SettingsTabTests
	{
		/// <summary>
		/// Sizes are in twips: 11906 x 16838 is 210 x 297 mm at 1440 twips per inch, and A4 is the
		/// paper code passed to AddPage and expected back in PaperSize.
		/// </summary>
		const int A4 = 8, A4Width = 11906, A4Length = 16838;

		/// <summary>
		/// Makes the second of three pages current, so the tab shows page 2, and "starting this
		/// page" covers pages 2 and 3.
		/// </summary>
		static PDFCreator ThreePageDocument(int unit)
		{
			PDFCreator pdf = new PDFCreator();
			pdf.Document = new IacDocument();
			pdf.Document.Attribute("MeasurementUnit").Value = unit;
			for (int i = 0; i < 3; i++)
				pdf.Document.AddPage(A4, A4Width, A4Length);
			pdf.Document.CurrentPage = pdf.Document.GetPage(2);
			return pdf;
		}

		/// <summary>
		/// The tests read the fields right after this returns, so the tab must fill itself once it
		/// has PDF and is shown.
		/// </summary>
		static T ShowTab<T>(Form form, PDFCreator pdf) where T : acDocSettingsTab, new()
		{
			T tab = new T();
			tab.PDF = pdf;
			form.Controls.Add(tab);
			form.Show();
			return tab;
		}

		/// <summary>
		/// The default top margin of 1440 twips shows as 254 in unit 0, 1 in unit 1 and 1440 in
		/// unit 2, so unit 0 reads as tenths of a millimetre (one inch is 25.4 mm) and unit 1 as
		/// inches.
		/// </summary>
		[Theory]
		[InlineData(0, "254")]
		[InlineData(1, "1")]
		[InlineData(2, "1440")]
		public void PageSetupShowsCurrentPageInDocumentUnit(int unit, string margin)
		{
			using (Form form = new Form())
			{
				acDocSettingsTab3PageSetup tab = ShowTab<acDocSettingsTab3PageSetup>(form, ThreePageDocument(unit));
				Assert.Equal("A4 210 x 297 mm", Host.Find(tab, "comboBoxPaperSize").Text);
				Assert.True(((RadioButton)Host.Find(tab, "radioButtonPortrait")).Checked);
				Assert.Equal("Printer Default", Host.Find(tab, "comboBoxPaperTray").Text);
				Assert.Equal(margin, Host.Find(tab, "textBoxTop").Text);
				Assert.NotNull(((PictureBox)Host.Find(tab, "pictureBoxLandscape")).Image);
				Assert.NotNull(((PictureBox)Host.Find(tab, "pictureBoxPortrait")).Image);
			}
		}

		/// <summary>
		/// Only the chosen pages may change; page 2 is current, so "this page only" touches page 2
		/// alone.
		/// </summary>
		[Theory]
		[InlineData("radioButtonWholeDocument", new[] { true, true, true })]
		[InlineData("radioButtonStartingThisPage", new[] { false, true, true })]
		[InlineData("radioButtonThisPageOnly", new[] { false, true, false })]
		public void PageSetupAppliesLandscapePaperToChosenPages(string applyTo, bool[] changed)
		{
			using (Form form = new Form())
			{
				PDFCreator pdf = ThreePageDocument(0);
				int refreshes = 0;
				// Counting FireRefresh checks that one store raises a single refresh, however many
				// pages it changes.
				pdf.FireRefresh += delegate { refreshes++; };
				acDocSettingsTab3PageSetup tab = ShowTab<acDocSettingsTab3PageSetup>(form, pdf);
				((ComboBox)Host.Find(tab, "comboBoxPaperSize")).SelectedIndex = 6;  // A3 297 x 420 mm
				((RadioButton)Host.Find(tab, "radioButtonLandscape")).Checked = true;
				((ComboBox)Host.Find(tab, "comboBoxPaperTray")).SelectedIndex = 5;
				// In unit 0 this is 100 tenths of a millimetre, or 10 mm, which is 566.9 twips and
				// is expected stored as 567.
				Host.Find(tab, "textBoxTop").Text = "100";
				((RadioButton)Host.Find(tab, applyTo)).Checked = true;
				Assert.True(tab.UpdateData(true));
				Assert.Equal(1, refreshes);
				for (int i = 0; i < 3; i++)
				{
					IacPage page = pdf.Document.GetPage(i + 1);
					// Landscape A3 is stored with the long side as Width: 420 mm is 23811 twips.
					// The short side, 297 mm, equals the A4 length, so Length stays the same on
					// every page.
					Assert.Equal(changed[i] ? 23811 : A4Width, page.Attribute("Width").Value);
					Assert.Equal(A4Length, page.Attribute("Length").Value);
					Assert.Equal(changed[i], page.Attribute("Landscape").Value);
					Assert.Equal(changed[i] ? 7 : A4, page.Attribute("PaperSize").Value);
					// Tray index 5 is expected back as PaperBin 6, and untouched pages keep bin 1.
					Assert.Equal(changed[i] ? 6 : 1, page.Attribute("PaperBin").Value);
					Assert.Equal(changed[i] ? 567 : 1440, page.Attribute("TopMargin").Value);
				}
				// Reloading checks that the stored paper code and orientation map back to the same
				// list entry and radio button.
				tab.UpdateData(false);
				Assert.Equal("A3 297 x 420 mm", Host.Find(tab, "comboBoxPaperSize").Text);
				Assert.True(((RadioButton)Host.Find(tab, "radioButtonLandscape")).Checked);
			}
		}

		[Fact]
		public void PageSetupRefusesNonNumericMarginAndUnknownPaper()
		{
			using (Form form = new Form())
			{
				PDFCreator pdf = ThreePageDocument(0);
				acDocSettingsTab3PageSetup tab = ShowTab<acDocSettingsTab3PageSetup>(form, pdf);
				// "1,5" is not accepted as a margin, so UpdateData(true) must show a message and
				// return false.
				Host.Find(tab, "textBoxLeft").Text = "1,5";
				bool messageShown = false;
				// The timer action takes the last open form; if that is not the test form, a
				// message opened during the store, and closing it lets UpdateData return.
				Assert.False(Ui.WhileModal(() =>
				{
					Form box = Application.OpenForms.Cast<Form>().Last();
					messageShown = box != form;
					box.Close();
				}, () => tab.UpdateData(true)));
				Assert.True(messageShown);
				// The failed store must still leave AutoRefresh on.
				Assert.True(pdf.Document.AutoRefresh);

				// A paper code with no list entry makes loading throw.
				pdf.Document.CurrentPage.Attribute("PaperSize").Value = 99;
				Assert.Throws<IacException>(() => tab.UpdateData(false));
			}
		}

		[Fact]
		public void PageSetupWritesEnvelopeB4AndShowsUnknownTrayAsDefault()
		{
			using (Form form = new Form())
			{
				PDFCreator pdf = ThreePageDocument(0);
				acDocSettingsTab3PageSetup tab = ShowTab<acDocSettingsTab3PageSetup>(form, pdf);
				((ComboBox)Host.Find(tab, "comboBoxPaperSize")).SelectedIndex = 32;  // Envelope B4  250 x 353 mm
				Assert.True(tab.UpdateData(true));
				// The expected length is Mm102Twip(3530), 353 mm given in tenths, matching the 353
				// side of the chosen envelope.
				Assert.Equal(IacObject.Mm102Twip(3530), pdf.Document.CurrentPage.Attribute("Length").Value);

				// An unknown bin, unlike an unknown paper code, loads without error and shows as
				// Printer Default.
				pdf.Document.CurrentPage.Attribute("PaperBin").Value = 99;
				tab.UpdateData(false);
				Assert.Equal("Envelope B4  250 x 353 mm", Host.Find(tab, "comboBoxPaperSize").Text);
				Assert.Equal("Printer Default", Host.Find(tab, "comboBoxPaperTray").Text);
			}
		}

		/// <summary>
		/// The tab itself is reached later through the list's Parent.
		/// </summary>
		static ListView ShowFonts(Form form, PDFCreator pdf)
		{
			return (ListView)Host.Find(ShowTab<acDocSettingsTab4Fonts>(form, pdf), "listViewFonts");
		}

		/// <summary>
		/// Flattens an item to its column texts: name, type and embedding.
		/// </summary>
		static string[] Row(ListViewItem item)
		{
			return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
		}

		[Fact]
		public void FontsTabListsFontsWithSubsetNamesCut()
		{
			using (Form form = new Form())
			{
				PDFCreator pdf = ThreePageDocument(0);
				// The prefix and plus sign are expected cut from the name, which shows as Arial;
				// the unnamed font, added second, is expected first in the list as "(no name)".
				pdf.Document.AddFont("ABCDEF+Arial", "TrueType", 0, "Arial");
				pdf.Document.AddFont("", "Type1", 2, "");
				ListView list = ShowFonts(form, pdf);
				Assert.Equal(new[] { "(no name)", "Type1", "Full Embedding" }, Row(list.Items[0]));
				Assert.Equal(new[] { "Arial", "TrueType", "Partial Embedding" }, Row(list.Items[1]));

				// A null Fonts attribute makes reloading throw IacException.
				pdf.Document.Attribute("Fonts").Value = null;
				Assert.Throws<IacException>(() => ((acDocSettingsTab)list.Parent).UpdateData(false));
			}
		}

		/// <summary>
		/// With Cancel the font keeps embedding 1, shown as partial, even though the dialog was set
		/// to full.
		/// </summary>
		[Theory]
		[InlineData(acDocSettingsFontEmbeddingDlg.Embeddings.NoEmbedding, DialogResult.OK, 0, "No Embedding")]
		[InlineData(acDocSettingsFontEmbeddingDlg.Embeddings.FullEmbedding, DialogResult.OK, 2, "Full Embedding")]
		[InlineData(acDocSettingsFontEmbeddingDlg.Embeddings.FullEmbedding, DialogResult.Cancel, 1, "Partial Embedding")]
		public void DoubleClickedFontGetsTheChosenEmbedding(acDocSettingsFontEmbeddingDlg.Embeddings choice, DialogResult result, int embedding, string shown)
		{
			using (Form form = new Form())
			{
				PDFCreator pdf = ThreePageDocument(0);
				IacObject font = pdf.Document.AddFont("Courier", "Type1", 1, "Courier");
				ListView list = ShowFonts(form, pdf);
				System.Drawing.Rectangle bounds = list.Items[0].Bounds;
				// The cursor is moved onto the first row before the double-click is raised, so the
				// row under it is the Courier font.
				Cursor.Position = list.PointToScreen(new System.Drawing.Point(bounds.X + 5, bounds.Y + bounds.Height / 2));
				Assert.Equal(result, Ui.WhileModal(() =>
				{
					acDocSettingsFontEmbeddingDlg dialog = Application.OpenForms.OfType<acDocSettingsFontEmbeddingDlg>().Single();
					// The dialog opens on the font's current embedding, 1, shown as partial.
					Assert.Equal(acDocSettingsFontEmbeddingDlg.Embeddings.PartialEmbedding, dialog.Embedding);
					dialog.Embedding = choice;
					dialog.DialogResult = result;
				}, () =>
				{
					// OnDoubleClick is protected, so it is raised through reflection; the dialog
					// it opens stays modal until the timer action sets DialogResult.
					typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
					return result;
				}));
				Assert.Equal(embedding, font.Attribute("Embedding").Value);
				// The third column is updated without the tab being reloaded.
				Assert.Equal(shown, list.Items[0].SubItems[2].Text);
			}
		}
	}
}
