using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Base of the controls that select the 'GridSteps' of a printer.
	/// </summary>
	public abstract class IacGridCtrl : UserControl
	{
		/// <summary>
		/// Distance between two ticks, in twips.
		/// </summary>
		public abstract uint GridSteps { get; }

		/// <summary>
		/// Shows the form that holds the control as a modal dialog; true when the user pressed OK.
		/// </summary>
		public abstract bool DoModal(Control parent);
	}
}
