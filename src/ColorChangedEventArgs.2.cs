using System;
using System.Drawing;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// The color is fixed at construction and is read-only afterwards.
	/// </summary>
	public class ColorChangedEventArgs : System.EventArgs
	{
		private Color color;

		public ColorChangedEventArgs(Color color)
		{
			this.color = color;
		}

		public Color Color
		{
			get { return color; }
		}
	}
}
