using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// The thumbnail of one page of IacThumbnailView. The engine renders no page here, so the
	/// thumbnail is a blank white page with its one-based number; its frame shows its state.
	/// </summary>
	public class acPageThumb : Control, IComparable
	{
		[Flags]
		public enum acPageThumbStates { None = 0, Selected = 1, Activated = 2, Highlighted = 4 }

		private acPageThumbStates m_state = acPageThumbStates.None;

		/// <param name="pageNumber">Zero-based page number.</param>
		public acPageThumb(int pageNumber)
		{
			PageNumber = pageNumber;
			// The view moves pages by dropping them onto a thumb.
			AllowDrop = true;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public int PageNumber { get; private set; }

		/// <summary>
		/// The drawn page; null makes the next paint draw it again.
		/// </summary>
		public Bitmap ThumbBitmap { get; set; }

		public acPageThumbStates State
		{
			get { return m_state; }
			set
			{
				m_state = value;
				Invalidate();
			}
		}

		public int CompareTo(object obj)
		{
			return PageNumber.CompareTo(((acPageThumb)obj).PageNumber);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// The view handles every key of its thumbs, the arrows and Return included.
			return true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (ThumbBitmap == null)
			{
				ThumbBitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1));
				using (Graphics g = Graphics.FromImage(ThumbBitmap))
				{
					g.Clear(Color.White);
					TextRenderer.DrawText(g, (PageNumber + 1).ToString(), Font, ClientRectangle, Color.Gray,
						TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				}
			}
			e.Graphics.DrawImage(ThumbBitmap, 0, 0);
			Color frame = (m_state & acPageThumbStates.Highlighted) != 0 ? Color.Orange
				: (m_state & acPageThumbStates.Selected) != 0 ? SystemColors.Highlight : Color.Gray;
			int width = (m_state & acPageThumbStates.Activated) != 0 ? 3 : 1;
			using (Pen pen = new Pen(frame, width))
				e.Graphics.DrawRectangle(pen, width / 2, width / 2, Width - width, Height - width);
		}
	}
}
