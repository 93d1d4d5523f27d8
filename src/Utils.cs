using System;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
    #region Delegates

    /// <summary>
    /// this deleagate is used to notify the Selector that a modal children dialog has closed
    /// </summary>
    public delegate void ClosedChildModalHandler(object sender, EventArgs e);

    /// <summary>
    /// Represents the method that will handle the ColorChanged event of ColorBox object.
    /// </summary>
    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);

    #endregion

}
