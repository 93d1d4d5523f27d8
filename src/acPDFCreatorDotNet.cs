using System.Windows.Forms;

using System.Drawing.Printing;
using System.ComponentModel.Design;


namespace Cyritra.PDFCreator
{
    /// <summary>
    /// Handlers receive the zoom status as IacEventArgs rather than EventArgs.
    /// </summary>
    public delegate void OnStatusZoomFactorHandler(object sender, IacEventArgs e);
    /// <summary>
    /// Unit of measure used for the Ruler and mouse coordinates.
    /// </summary>
    public enum IacUnitOfMeasure
    {
        /// <summary>
        /// Explicit values keep the numbers stable if members are reordered.
        /// </summary>
        Millimeters = 0,
        Inches = 1,
        Twips = 2
    }

}
