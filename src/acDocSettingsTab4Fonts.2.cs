using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Document Settings tab used to display and modify the fonts of the current document
	/// </summary>
	/// <remarks>
	/// This control contains a list view which lists all the embedded fonts of the current document. 
	/// The user can switch the embedding type of any font by double clicking the font and using the dialog box that will come up.
	/// </remarks>
	public class acDocSettingsTab4Fonts : acDocSettingsTab
	{
		#region Control Definition

		private System.Windows.Forms.ListView listViewFonts;
		private Label labelDoubleClick;

		private System.ComponentModel.Container components = null;
		#endregion



		#region Constructor
		
		/// <summary>
		/// Document Settings Tab Fonts constructor.
		/// </summary>
		public acDocSettingsTab4Fonts()
		{

			InitializeComponent();

		}
		#endregion

		#region Destructor

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
				
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Public Methods


		/// <summary>
		/// Update the control from the IacDocument bject
		/// </summary>
		/// <remarks>
		/// When the control is in a dialog box or other container, the values are not displayed 
		/// until this routine is invoked.
		/// </remarks>
		/// <returns> True if the update was successful</returns>
		public override bool UpdateData(bool bFromControlToData)
		{
			IacObject		oFont;
			IacDocument		Document;
			IacAttribute	Attribute;

			// PDF Document defined ?
			if (m_pdf == null)
				return true;

			// Nothing is written back here: the double-click handler stores embedding changes in
			// the font attribute directly.
			if (bFromControlToData)			// Document <-- Control
				;
			else							// Control <-- Document
			{
				// Get Printer Document
				Document = m_pdf.Document;

				// Get the FontsUsedCollection attribute
				Attribute = Document.AttributeByName("Fonts");
				if (Attribute == null)
					throw new IacException("Attribute 'Fonts' not found");

				// The value is an ArrayList
				ArrayList fonts = (ArrayList)Attribute.Value;
				if (fonts == null)
					throw new IacException("The value of the 'Fonts' is invalid");

				// Get each font info
				foreach (object obj in fonts)
				{
					// Every entry must be an IacObject; any other type throws
					// InvalidCastException.
					oFont = (IacObject)obj;

					UpdateFontInListView(oFont);
				}
			}
			return true;
		}

		/// <summary>
		/// Look for a font in the list view and update its info (or creates a new one if no font found).
		/// </summary>
		/// <param name="font">The font to search</param>
		private void UpdateFontInListView(IacObject font) 
		{
			ListViewItem	item = null;
			IacAttribute	attrib;
			bool			AlreadyEmbedded;
			
			// Look for the font in the view

			// Have to look for each item as we cannot assume that the FontIndex is iqual to the order of the list view. 
			// At this time, fonts are simply always added to the collection, even if they are the exact same font.
			// Since TT installed fonts cannot be grouped (we don't have a way to know if they have been modified), we cannot simply do a find.
			foreach (ListViewItem item2 in listViewFonts.Items) 
			{
				// Match by object identity: the list is sorted by name, so item order does not
				// follow the collection, and duplicate fonts still get separate rows.
				if (item2.Tag == font) 
				{
					item = item2;
					break;
				}
			}	

			AlreadyEmbedded = false;
			// Not found, so we need to create a new entry
			if (item == null) 
			{
				// Get the font name from the FontInfo object
				attrib = font.Attribute("FontName");
				string			strFontName = Convert.ToString(attrib.Value);
				int				idxPlus, lenName;

				// A subset name carries a tag before the first "+", e.g. "ABCDEF+Arial": the
				// substring keeps the "+", giving "+Arial", and Substring(1) then yields "Arial".
				idxPlus = strFontName.IndexOf("+");
				if (idxPlus != -1)		// this is a subset of a TrueType font
				{
					// Cut the subset part of the name
					string	strOnlyFontName = strFontName.Substring(idxPlus);
					lenName = strOnlyFontName.Length;

					// Nothing follows the "+", so the OriginalName attribute is shown instead.
					if (lenName <= 1)		// It means the CutName is just a "+"
					{
						// We have to take the complete name that was cutted
						attrib = font.Attribute("OriginalName");
						strFontName = Convert.ToString(attrib.Value);
					}
					else					// Take just the font name without subset part
					{
						strFontName = strOnlyFontName.Substring(1);
						// A subset name means partial embedding; this flag overrides the stored
						// Embedding value below.
						AlreadyEmbedded = true;
					}
				}

				if (strFontName.Length > 0)
					item = listViewFonts.Items.Add(strFontName);
				else							// all stream fonts (which are not TT) have a name of ""
					item = listViewFonts.Items.Add("(no name)");
				// Store a pointer to the FontInfo object so we can retrieve it if the item is selected
				item.Tag = font;
			
				// Reserve space for the subitems
				item.SubItems.Add("");
				// Two placeholders so SubItems[1] (type) and SubItems[2] (embedding) can be
				// indexed below.
				item.SubItems.Add("");
			}
			// Found or newly created

			// Update the info in the item
			if (item != null) 
			{
				attrib = font.Attribute("FontType");
				string	strFontType = Convert.ToString(attrib.Value);
				attrib = font.Attribute("Embedding");
				int		nEmbedding = Convert.ToInt32(attrib.Value);
				// Affects the display only, the attribute is not changed. The flag is set only
				// when the row is created, so later refreshes show the stored value.
				if (AlreadyEmbedded && (nEmbedding != 1))
					nEmbedding = 1;
				

				string	strEmb;
				switch (nEmbedding)
				{
					case 0:
						strEmb = "No Embedding";
						break;
					case 1:
						strEmb = "Partial Embedding";
						break;
					case 2:
						strEmb = "Full Embedding";
						break;
					// Values other than 0, 1 and 2 are shown as No Embedding.
					default:
						strEmb = "No Embedding";
						break;
				}
				item.SubItems[1].Text = strFontType;
				item.SubItems[2].Text = strEmb;
			}
		}


		#endregion


		#region Private Event Handling Methods
		
		/// <summary>
		/// User has double clicked on a font: launch the font embedding dialog box
		/// </summary>
		private void listViewFonts_DoubleClick(object sender, System.EventArgs e) 
		{
			// Get the item that was double clicked
			Point	pt = listViewFonts.PointToClient(Control.MousePosition);
			// Hit-test at the cursor rather than using the selection; null when the double click
			// falls outside any row.
			ListViewItem	item = listViewFonts.GetItemAt(pt.X, pt.Y);
			if (item == null) return;
			// Get the font info from tag
			IacObject		fontInfo = (IacObject)item.Tag;

			// Set up the document settings font embedding dialog box
			acDocSettingsFontEmbeddingDlg	dlg = new acDocSettingsFontEmbeddingDlg();
			IacAttribute					attrib = fontInfo.Attribute("Embedding");
			int								nEmbedding = Convert.ToInt32(attrib.Value);

			// Assign the radio button corresponding to the current state
			switch (nEmbedding) 
			{
				case 0:
					dlg.Embedding = acDocSettingsFontEmbeddingDlg.Embeddings.NoEmbedding;
					break;
				case 1:
					dlg.Embedding = acDocSettingsFontEmbeddingDlg.Embeddings.PartialEmbedding;
					break;
				case 2:
					dlg.Embedding = acDocSettingsFontEmbeddingDlg.Embeddings.FullEmbedding;
					break;
				// An unknown stored value preselects No Embedding, so confirming the dialog writes
				// 0.
				default:
					dlg.Embedding = acDocSettingsFontEmbeddingDlg.Embeddings.NoEmbedding;
					break;
			}

			// On OK the value goes into the same attribute read above and the row is refreshed;
			// Cancel leaves both unchanged.
			if (dlg.ShowDialog() == DialogResult.OK) 
			{
				// Convert back from the radio button to the embedding value
				switch (dlg.Embedding) 
				{
					case acDocSettingsFontEmbeddingDlg.Embeddings.NoEmbedding:
						nEmbedding = 0;
						break;
					case acDocSettingsFontEmbeddingDlg.Embeddings.PartialEmbedding:
						nEmbedding = 1;
						break;
					case acDocSettingsFontEmbeddingDlg.Embeddings.FullEmbedding:
						nEmbedding = 2;
						break;
				
				}

				// Write back the new value to the font object
				attrib.Value = nEmbedding;

				// Update the item to reflect the new state of the font
				UpdateFontInListView(fontInfo);
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Loads the list view initial setup.
		/// </summary>
		private void acDocSettingsTab4Fonts_Load(object sender, System.EventArgs e) 
		{
			// Init the list view the first time
			if (!( ( listViewFonts.Columns.Count == 3 ) ) ) 
			{
				// Columns are added only while the count is not 3, so repeated loads do not
				// duplicate them.
				listViewFonts.Columns.Add("Font Name", 180, HorizontalAlignment.Left);
				listViewFonts.Columns.Add("Type", 70, HorizontalAlignment.Left);
				listViewFonts.Columns.Add("Embedding", 100, HorizontalAlignment.Left);
			} 
			// Init the control with the list of fonts
			listViewFonts.Items.Clear();
			// The list was just cleared, so rows for fonts no longer in the document do not
			// remain; every font is added afresh.
			UpdateData(false);
		}
		#endregion


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			listViewFonts = new ListView();
			labelDoubleClick = new Label();
			SuspendLayout();
			// 
			// listViewFonts
			// 
			listViewFonts.Anchor = ( (AnchorStyles)( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
				| AnchorStyles.Left ) 
				| AnchorStyles.Right ) ) );
			listViewFonts.Location = new System.Drawing.Point(4, 4);
			listViewFonts.Name = "listViewFonts";
			listViewFonts.Size = new System.Drawing.Size(325, 191);
			listViewFonts.Sorting = SortOrder.Ascending;
			listViewFonts.TabIndex = 0;
			listViewFonts.View = View.Details;
			listViewFonts.DoubleClick += new EventHandler(listViewFonts_DoubleClick);
			// 
			// labelDoubleClick
			// 
			labelDoubleClick.Anchor = ( ( AnchorStyles.Bottom | AnchorStyles.Left ) );
			labelDoubleClick.Location = new System.Drawing.Point(4, 203);
			labelDoubleClick.Name = "labelDoubleClick";
			labelDoubleClick.Size = new System.Drawing.Size(253, 14);
			labelDoubleClick.TabIndex = 1;
			labelDoubleClick.Text = "Double click to change a font's embedding type";
			// 
			// acDocSettingsTab4Fonts
			// 
			Controls.Add(labelDoubleClick);
			Controls.Add(listViewFonts);
			Name = "acDocSettingsTab4Fonts";
			Size = new System.Drawing.Size(333, 233);
			Load += new EventHandler(acDocSettingsTab4Fonts_Load);
			ResumeLayout(false);
		}
		#endregion
	}
}
