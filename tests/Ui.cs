using System;
using System.Windows.Forms;

namespace Cyritra.PDFCreator.Tests
{
	/// <summary>Runs an action once a modal loop has started, as a user would act in it.</summary>
	static class Ui
	{
		public static T WhileModal<T>(Action inModal, Func<T> openModal)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate { timer.Stop(); inModal(); };
			timer.Start();
			try { return openModal(); }
			finally { timer.Dispose(); }
		}

		/// <summary>Runs an action under a culture whose decimal separator is a comma.</summary>
		public static void WithCommaDecimals(Action action)
		{
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try { action(); }
			finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
		}
	}
}
