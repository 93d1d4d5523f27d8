using System;
using System.Windows.Forms;

namespace Cyritra.PDFCreator.Tests
{
	/// <summary>
	/// Joins an editor to a document as a host does: a document with an object and a second
	/// selected object that share an attribute, the editor shown on a form and loaded.
	/// </summary>
	class Host : IDisposable
	{
		public readonly IacDocument Document = new IacDocument();
		public readonly IacObject Object;
		public readonly IacObject Other;
		public readonly Form Form = new Form();
		public readonly TextBox Elsewhere = new TextBox();
		public readonly acPropertiesCtrl Properties = new acPropertiesCtrl();

		public Host(string attribute, object value, uint options = 0, string values = "")
		{
			Name = attribute;
			Object = Document.AddObject("Rect");
			Other = Document.AddObject("Other");
			Object.AddAttribute(attribute, value, options, values);
			Other.AddAttribute(attribute, value, options, values);
			Document.Select(Object);
			Document.Select(Other);
			Form.Controls.Add(Elsewhere);
			Elsewhere.Top = 300;
			Form.Height = 400;
		}

		public T Show<T>(T editor) where T : acPropValue
		{
			editor.Document = Document;
			editor.Object = Object;
			editor.Attribute = Object.Attribute(Name);
			editor.PropertiesCtrl = Properties;
			Form.Controls.Add(editor);
			Form.Show();
			editor.UpdateData(false);
			Application.DoEvents();
			return editor;
		}

		public readonly string Name;

		public object Value
		{
			get { return Object.Attribute(Name).Value; }
		}

		public object OtherValue
		{
			get { return Other.Attribute(Name).Value; }
		}

		public static Control Find(Control parent, string name)
		{
			return parent.Controls.Find(name, true)[0];
		}

		/// <summary>Pumps messages until the condition holds or the seconds pass.</summary>
		public static bool Wait(Func<bool> condition, double seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return condition();
		}

		public void Dispose()
		{
			Form.Dispose();
		}
	}
}
