namespace Cyritra.PDFCreator
{
    /// <summary>
    /// Represents the method that will handle a color change event.
    /// </summary>
    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);
}
