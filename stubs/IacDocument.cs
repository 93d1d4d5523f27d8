// Stand-in for the PDF engine (see README.md): a document held in memory, with its pages,
// fonts, selection and current page.
using System.Collections;

namespace Cyritra.PDFCreator
{
	public class IacDocument : IacObject
	{
		internal readonly ArrayList Pages = new ArrayList();
		private readonly ArrayList m_selection = new ArrayList();
		private IacPage m_currentPage;

		public IacDocument() : base("Document")
		{
			AutoRefresh = true;
			AddAttribute("MeasurementUnit", 0);
			AddAttribute("Pages", Pages);
			AddAttribute("Fonts", new ArrayList());
			AddAttribute("DefaultFont", "");
			AddAttribute("DataSource", "");
			AddAttribute("DataTableOrView", "");
			AddAttribute("GetPagePtrNoReadContents", false);
		}

		internal Cyritra.PDFCreatorAx.PDFCreator Viewer { get; set; }
		public bool AutoRefresh { get; set; }
		public acRefreshEventReasons RefreshEventReason { get; set; }

		public int PageCount
		{
			get { return Pages.Count; }
		}

		/// <summary>Appends a page of the given paper (one-based index) and size in twips.</summary>
		public IacPage AddPage(int paperSize, int width, int length)
		{
			IacPage page = new IacPage(paperSize, width, length);
			page.m_document = this;
			Pages.Add(page);
			if (m_currentPage == null)
				m_currentPage = page;
			return page;
		}

		/// <summary>One-based.</summary>
		public IacPage GetPage(int pageNumber)
		{
			return (IacPage)Pages[pageNumber - 1];
		}

		public IacPage CurrentPage
		{
			get { return m_currentPage; }
			set
			{
				m_currentPage = value;
				RefreshEventReason = acRefreshEventReasons.acRefreshLocation;
			}
		}

		public void DeletePage(int pageNumber, bool refresh)
		{
			IacPage page = GetPage(pageNumber);
			Pages.Remove(page);
			if (page == m_currentPage)
				m_currentPage = GetPage(System.Math.Min(pageNumber, PageCount));
			Modified = true;
			RefreshEventReason = acRefreshEventReasons.acRefreshPageCount;
			if (refresh && AutoRefresh && Viewer != null)
				Viewer.Refresh();
		}

		/// <summary>Moves count pages from first to just before the page numbered before.</summary>
		public void MovePages(int first, int count, int before)
		{
			IacPage beforePage = before <= PageCount ? GetPage(before) : null;
			ArrayList moved = new ArrayList(Pages.GetRange(first - 1, count));
			Pages.RemoveRange(first - 1, count);
			Pages.InsertRange(beforePage == null ? Pages.Count : Pages.IndexOf(beforePage), moved);
			Modified = true;
			RefreshEventReason = acRefreshEventReasons.acRefreshPageOrder;
		}

		/// <summary>Adds a font record to the Fonts attribute.</summary>
		public IacObject AddFont(string fontName, string fontType, int embedding, string baseName)
		{
			IacObject font = new IacObject("Font");
			font.AddAttribute("FontName", fontName);
			font.AddAttribute("OriginalName", baseName);
			font.AddAttribute("FontType", fontType);
			font.AddAttribute("Embedding", embedding);
			font.AddAttribute("BaseName", baseName);
			((ArrayList)Attribute("Fonts").Value).Add(font);
			return font;
		}

		public IacObject GetFontByName(string name)
		{
			foreach (IacObject font in (ArrayList)Attribute("Fonts").Value)
				if ((string)font.Attribute("FontName").Value == name)
					return font;
			return null;
		}

		/// <summary>Makes an object of this document; Select adds it to the selection.</summary>
		public IacObject AddObject(string name)
		{
			IacObject obj = new IacObject(name);
			obj.m_document = this;
			return obj;
		}

		public void Select(IacObject obj)
		{
			m_selection.Add(obj);
		}

		/// <summary>Sets the attribute on every selected object that has it.</summary>
		public void SetAttributeForMultipleSelection(string name, object value, bool modify)
		{
			foreach (IacObject obj in m_selection)
			{
				IacAttribute attribute = obj.AttributeByName(name);
				if (attribute != null)
				{
					attribute.Value = value;
					obj.Modified |= modify;
				}
			}
		}
	}
}
