using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	using PDFCreator = Cyritra.PDFCreatorAx.PDFCreator;

	/// <summary>
	/// Base of the document settings tabs: the host hands it the viewer through PDF.
	/// </summary>
	public class acDocSettingsTab : UserControl
	{
		protected PDFCreator m_pdf;

		public PDFCreator PDF
		{
			get { return m_pdf; }
			set { m_pdf = value; }
		}

		/// <summary>
		/// true copies the controls to the document, false loads the controls from it.
		/// </summary>
		public virtual bool UpdateData(bool bFromControlToData)
		{
			return true;
		}
	}
}
