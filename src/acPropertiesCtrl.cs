using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// The properties control that hosts an attribute editor.
	/// </summary>
	public class acPropertiesCtrl : UserControl
	{
		/// <summary>
		/// Keeps the properties shown while an editor's child dialog is open.
		/// </summary>
		public bool AlwaysVisible { get; set; }
	}
}
