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
	}
}
