// Stand-in for the PDF engine's viewer control (see README.md): it shows one document and
// raises FireRefresh when it is redrawn. It renders nothing.
using System;
using Cyritra.PDFCreator;

namespace Cyritra.PDFCreatorAx
{
	public delegate void OnFireRefreshDelegate(object sender, EventArgs e);

	public class PDFCreator
	{
		private IacDocument m_document;

		public event OnFireRefreshDelegate FireRefresh;

		public IacDocument Document
		{
			get { return m_document; }
			set
			{
				m_document = value;
				m_document.Viewer = this;
			}
		}

		/// <summary>Raises FireRefresh; handlers read the reason from the document.</summary>
		public void Refresh()
		{
			if (FireRefresh != null)
				FireRefresh(this, EventArgs.Empty);
		}
	}
}
