/*
 * Tests the thumbnail view over a five-page A4 document on a 300 x 500 form, and xUnit builds a
 * fresh form, document and view for each test. PageActivated and PageSelected are logged in order
 * as text with the page number, so a test can check which events fired and in what sequence. Key
 * and drag events are raised on thumbs through reflection on Control's protected On methods. Page
 * numbers in events and SelectedPages count from 1, while thumbs are indexed from 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Cyritra.PDFCreator.Tests
{
	using Cyritra.PDFCreatorAx;

	public class ThumbnailViewTests : IDisposable
	{
		readonly Form form = new Form();
		readonly PDFCreator pdf = new PDFCreator();
		readonly IacThumbnailView view = new IacThumbnailView();
		/// <summary>
		/// Kept so later tests can check page order and identity after deletes and moves.
		/// </summary>
		readonly IacPage[] pages = new IacPage[5];
		readonly List<string> events = new List<string>();

		public ThumbnailViewTests()
		{
			pdf.Document = new IacDocument();
			for (int i = 0; i < pages.Length; i++)
				pages[i] = pdf.Document.AddPage(8, 11906, 16838);
			form.ClientSize = new System.Drawing.Size(300, 500);
			form.Controls.Add(view);
			form.Show();
			view.Initialize(pdf);
			// The handlers are added after Initialize, so no events from setup are logged.
			view.PageActivated += (s, e) => events.Add("activated " + e.Page);
			view.PageSelected += (s, e) => events.Add("selected " + e.Page);
		}

		public void Dispose()
		{
			form.Dispose();
		}

		acPageThumb Thumb(int zeroBased)
		{
			// Thumb order in Controls follows page order, with index 0 for page 1.
			return (acPageThumb)view.Controls[zeroBased];
		}

		static void Raise(Control control, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		void Press(Keys key)
		{
			// Every key goes to the first thumb; the tests expect its effect to follow the view's
			// selection, not the thumb that got the key.
			Raise(Thumb(0), "OnKeyDown", new KeyEventArgs(key));
		}

		[Fact]
		public void ViewBuildsOneThumbPerPageInWrappedRows()
		{
			Assert.Equal(5, view.Controls.Count);
			// The thumbs are 83 x 117. With a 6-pixel margin and a column step of 93, two fit in a
			// row, so the third thumb starts a second row at y 133, 127 below the first.
			Assert.All(view.Controls.Cast<acPageThumb>(), t => Assert.Equal(new System.Drawing.Size(83, 117), t.Size));
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, view.Controls.Cast<acPageThumb>().Select(t => t.PageNumber));
			Assert.Equal(new System.Drawing.Point(6, 6), Thumb(0).Location);
			Assert.Equal(new System.Drawing.Point(99, 6), Thumb(1).Location);
			Assert.Equal(new System.Drawing.Point(6, 133), Thumb(2).Location);
			// Building thumbnails must leave GetPagePtrNoReadContents false.
			Assert.Equal(false, pdf.Document.Attribute("GetPagePtrNoReadContents").Value);
		}

		[Fact]
		public void ClickActivatesAndSelectsUnlessHostCancels()
		{
			// A click fires activation before selection, and the thumb ends both Selected and
			// Activated.
			view.thumb_Click(Thumb(2), EventArgs.Empty);
			Assert.Equal(new[] { "activated 3", "selected 3" }, events);
			Assert.Equal(acPageThumb.acPageThumbStates.Selected | acPageThumb.acPageThumbStates.Activated, Thumb(2).State);

			// Cancelling activation also stops the selection: thumb 4 stays None, thumb 2 keeps
			// Activated but loses Selected, and nothing is left selected.
			view.PageActivated += (s, e) => e.Cancel = true;
			view.thumb_Click(Thumb(4), EventArgs.Empty);
			Assert.Equal(acPageThumb.acPageThumbStates.None, Thumb(4).State);
			Assert.Equal(acPageThumb.acPageThumbStates.Activated, Thumb(2).State);
			Assert.Empty(view.SelectedPages);
		}

		[Fact]
		public void KeysMoveSelectAllAndActivate()
		{
			view.SelectedPages = new[] { 2 };
			Press(Keys.Right);
			Assert.Equal(new[] { 3 }, view.SelectedPages);
			Press(Keys.End);
			Assert.Equal(new[] { 5 }, view.SelectedPages);
			Press(Keys.Home);
			Assert.Equal(new[] { 1 }, view.SelectedPages);
			// Left on the first page stays at page 1 instead of wrapping.
			Press(Keys.Left);
			Assert.Equal(new[] { 1 }, view.SelectedPages);
			Press(Keys.Return);
			Assert.Equal("activated 1", events.Last());
			Assert.Equal(acPageThumb.acPageThumbStates.Selected | acPageThumb.acPageThumbStates.Activated, Thumb(0).State);
			// Pressing A with no modifier selects every page.
			Press(Keys.A);
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, view.SelectedPages);
		}

		[Fact]
		public void DeleteRemovesSelectedPagesButNeverAll()
		{
			view.SelectedPages = new[] { 2, 4 };
			Press(Keys.Delete);
			// Deleting pages 2 and 4 leaves pages 1, 3 and 5 in order, with three thumbs.
			Assert.Equal(new[] { pages[0], pages[2], pages[4] }, Enumerable.Range(1, 3).Select(n => pdf.Document.GetPage(n)));
			Assert.Equal(3, view.Controls.Count);
			// A second Delete straight after removes nothing.
			Press(Keys.Delete);
			Assert.Equal(3, pdf.Document.PageCount);

			IacThumbnailView.acThumbnailViewShowMsgConsts message = 0;
			// The handler records the message ID and clears ShowDefaultMessage; deleting all three
			// pages is refused with DelAllForbidden.
			view.ShowMessage += (s, e) => { message = e.MessageID; e.ShowDefaultMessage = false; };
			view.SelectedPages = new[] { 1, 2, 3 };
			Press(Keys.Delete);
			Assert.Equal(IacThumbnailView.acThumbnailViewShowMsgConsts.acThumbnailViewShowMsgConsts_DelAllForbidden, message);
			Assert.Equal(3, pdf.Document.PageCount);
		}

		[Fact]
		public void DropMovesTheSelectedRunBeforeTheTarget()
		{
			view.SelectedPages = new[] { 1, 2 };
			Assert.True(Thumb(4).AllowDrop);
			// Dropping the selected pages 1 and 2 on thumb 5 puts them before page 5, giving the
			// order 3, 4, 1, 2, 5, so the old page 1 becomes number 3.
			Raise(Thumb(4), "OnDragDrop", new DragEventArgs(new DataObject(Thumb(0)), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
			Assert.Equal(new[] { pages[2], pages[3], pages[0], pages[1], pages[4] }, Enumerable.Range(1, 5).Select(n => pdf.Document.GetPage(n)));
			Assert.Equal(3, pages[0].PageNumber);
		}

		[Fact]
		public void RefreshSelectsCurrentPageAndRebuildsOnCountChange()
		{
			pdf.Document.CurrentPage = pages[3];
			// Refresh selects the current page, the fourth, and raises PageSelected.
			pdf.Refresh();
			Assert.Equal(new[] { 4 }, view.SelectedPages);
			Assert.Equal("selected 4", events.Last());

			// The page count changes, so the view rebuilds to four thumbs, and the selection
			// follows the old page 4, now page 3.
			pdf.Document.DeletePage(1, true);
			Assert.Equal(4, view.Controls.Count);
			Assert.Equal(new[] { 3 }, view.SelectedPages);
		}

		[Fact]
		public void ThumbSizeFactorBelowFourIsIgnored()
		{
			// A factor of 3 is ignored and 14 stays. A factor of 28 gives thumbs 166 wide, twice
			// the 83 seen at 14.
			view.ThumbSizeFactor = 3;
			Assert.Equal(14, view.ThumbSizeFactor);
			view.ThumbSizeFactor = 28;
			view.RedrawAllThumbs();
			Assert.Equal(166, Thumb(0).Width);
		}
	}
}
