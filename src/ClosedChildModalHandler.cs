using System;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
    /// <summary>
    /// Event handler
    /// </summary>
    /// <remarks>Occurs after the user closes a child modal dialog.</remarks>
    public delegate void ClosedChildModalHandler(object sender, EventArgs e);
}
