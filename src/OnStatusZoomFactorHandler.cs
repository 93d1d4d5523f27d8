namespace Cyritra.PDFCreator
{
	/// <summary>
	/// OnStatusZoomFactorHandler
	/// </summary>
	public delegate void OnStatusZoomFactorHandler(object sender, IacEventArgs e);
}
