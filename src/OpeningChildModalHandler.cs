using System;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// OpeningChildModalHandler
	/// </summary>
	public delegate void OpeningChildModalHandler(object sender, System.EventArgs e);
}
