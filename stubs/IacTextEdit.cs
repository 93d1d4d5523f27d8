// Stand-in for the PDF engine's formatted-text editor window (see README.md): a multi-line
// text box over an object's Text attribute. Like the engine's window it tells its parent
// through WM_COMMAND: high word 0x0300 on each change, 0x0200 when it loses focus.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	public class IacTextEdit
	{
		private const int WM_COMMAND = 0x111;
		private TextBox m_textBox;
		private IacObject m_object;

		public void Create(Control parent, Rectangle rect)
		{
			m_textBox = new TextBox();
			m_textBox.Multiline = true;
			m_textBox.Bounds = rect;
			m_textBox.TextChanged += delegate { Notify(0x0300); };
			m_textBox.LostFocus += delegate { Notify(0x0200); };
			parent.Controls.Add(m_textBox);
		}

		public void SetObject(IacDocument document, IacObject obj)
		{
			m_object = obj;
			m_textBox.Text = Convert.ToString(obj.Attribute("Text").Value);
		}

		public void UpdateObjectText()
		{
			m_object.Attribute("Text").Value = m_textBox.Text;
		}

		public void MoveWindow(int x, int y, int width, int height)
		{
			m_textBox.Bounds = new Rectangle(x, y, width, height);
		}

		private void Notify(int code)
		{
			Control parent = m_textBox.Parent;
			Message msg = Message.Create(parent.Handle, WM_COMMAND, new IntPtr(code << 16), IntPtr.Zero);
			parent.WindowTarget.OnMessage(ref msg);
		}
	}
}
