namespace Cyritra.PDFCreator
{
	/// <summary>
	/// IacUnitOfMeasure
	/// Values used to define the unit of measure for various
	/// PDFCreator properties and methods.
	/// </summary>
	public enum IacUnitOfMeasure
	{
		/// <summary>
		/// Explicit values fix the integers callers pass; renumbering changes their meaning.
		/// </summary>
		Millimeters = 0,
		Inches = 1,
		Twips = 2,
	}
}
