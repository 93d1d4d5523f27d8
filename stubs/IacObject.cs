// Stand-in for the PDF engine (see README.md): objects, their attributes and pages, kept in
// memory so that the controls of src/ can be built and run without the engine.
using System;
using System.Collections;
using System.Globalization;

namespace Cyritra.PDFCreator
{
	/// <summary>Bit 2 of IacAttribute.Options marks a read-only attribute.</summary>
	public enum AcAttribOptions { acAttribReadOnly = 2 }

	/// <summary>Why the viewer raised FireRefresh; the bits IacThumbnailView tests.</summary>
	public enum acRefreshEventReasons
	{
		acRefreshPageCount = 0,
		acRefreshContent = 0x10,
		acRefreshPageOrder = 0x80,
		acRefreshLocation = 0x1000
	}

	public class IacException : Exception
	{
		public IacException(string message) : base(message) { }
	}

	public class IacEventArgs : EventArgs { }

	/// <summary>
	/// A named value. It keeps the type of the value it was made with: a decimal or a string
	/// written to a number reads back as that number type, and a string written to an integer is
	/// read as six hex digits or "-1", the colour editor's text.
	/// </summary>
	public class IacAttribute
	{
		private object m_value;

		public IacAttribute(string name, object value, uint options, string values)
		{
			Name = name;
			m_value = value;
			Options = options;
			Values = values;
		}

		public string Name { get; private set; }
		public uint Options { get; private set; }
		public string Values { get; private set; }

		public object Value
		{
			get { return m_value; }
			set
			{
				string text = value as string;
				if (text != null && m_value is int)
					m_value = int.Parse(text, text.StartsWith("-") ? NumberStyles.Integer : NumberStyles.HexNumber);
				else if (value is IConvertible && m_value is IConvertible && !(m_value is string))
					m_value = Convert.ChangeType(value, m_value.GetType(), CultureInfo.InvariantCulture);
				else
					m_value = value;
			}
		}
	}

	public class IacObject
	{
		private readonly ArrayList m_attributes = new ArrayList();
		internal IacDocument m_document;

		public IacObject(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public bool Modified { get; set; }

		public IacAttribute AddAttribute(string name, object value, uint options = 0, string values = "")
		{
			IacAttribute attribute = new IacAttribute(name, value, options, values);
			m_attributes.Add(attribute);
			return attribute;
		}

		public IacAttribute Attribute(string name)
		{
			return AttributeByName(name);
		}

		public IacAttribute AttributeByName(string name)
		{
			foreach (IacAttribute attribute in m_attributes)
				if (attribute.Name == name)
					return attribute;
			return null;
		}

		/// <summary>Marks the object modified and has the viewer showing its document redraw.</summary>
		public void Refresh()
		{
			Modified = true;
			if (m_document != null)
			{
				m_document.RefreshEventReason = acRefreshEventReasons.acRefreshContent;
				if (m_document.AutoRefresh && m_document.Viewer != null)
					m_document.Viewer.Refresh();
			}
		}

		// 1 in = 1440 twips = 254 tenths of a millimetre, rounded to nearest.
		public static int Mm102Twip(int mm10) { return (int)Math.Round(mm10 * 1440.0 / 254); }
		public static int Inch2Twip(int inch) { return inch * 1440; }
		public static int Twip2Mm10(int twip) { return (int)Math.Round(twip * 254.0 / 1440); }
		public static int Twip2Inch(int twip) { return (int)Math.Round(twip / 1440.0); }
	}

	/// <summary>A page: its size, paper, tray and margins in twips.</summary>
	public class IacPage : IacObject
	{
		public IacPage(int paperSize, int width, int length) : base("Page")
		{
			AddAttribute("PaperSize", paperSize);
			AddAttribute("Landscape", width > length);
			AddAttribute("Width", width);
			AddAttribute("Length", length);
			AddAttribute("PaperBin", 1);
			foreach (string margin in new string[] { "TopMargin", "BottomMargin", "LeftMargin", "RightMargin" })
				AddAttribute(margin, 1440);
		}

		/// <summary>One-based; follows deletes and moves.</summary>
		public int PageNumber
		{
			get { return m_document.Pages.IndexOf(this) + 1; }
		}
	}
}
