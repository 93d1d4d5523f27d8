using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyritra.PDFCreator;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Fonts tab of the PDF document settings.
	/// This tab is designed to control the embedding of the fonts in the output PDF.
	/// </summary>
	public class acDocSettingsTab4Fonts : acDocSettingsTab
	{
        private ListView listViewFonts;
        private Label labelDoubleClick;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
		public acDocSettingsTab4Fonts()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.listViewFonts = new System.Windows.Forms.ListView();
            this.labelDoubleClick = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listViewFonts
            // 
            this.listViewFonts.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.listViewFonts.Location = new System.Drawing.Point(4, 4);
            this.listViewFonts.Name = "listViewFonts";
            this.listViewFonts.Size = new System.Drawing.Size(325, 191);
            this.listViewFonts.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewFonts.TabIndex = 0;
            this.listViewFonts.View = System.Windows.Forms.View.Details;
            this.listViewFonts.DoubleClick += new System.EventHandler(this.listViewFonts_DoubleClick);
            // 
            // labelDoubleClick
            // 
            this.labelDoubleClick.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.labelDoubleClick.Location = new System.Drawing.Point(4, 203);
            this.labelDoubleClick.Name = "labelDoubleClick";
            this.labelDoubleClick.Size = new System.Drawing.Size(253, 14);
            this.labelDoubleClick.TabIndex = 1;
            this.labelDoubleClick.Text = "Double click to change a font\'s embedding type";
            // 
            // acDocSettingsTab4Fonts
            // 
            this.Controls.Add(this.labelDoubleClick);
            this.Controls.Add(this.listViewFonts);
            this.Name = "acDocSettingsTab4Fonts";
            this.Size = new System.Drawing.Size(333, 233);
            this.Load += new System.EventHandler(this.acDocSettingsTab4Fonts_Load);
            this.ResumeLayout(false);
        }
		#endregion

        #region Event handlers
        private void acDocSettingsTab4Fonts_Load(object sender, EventArgs e)
		{
            // The columns are added only when they are not already there, so loading the tab again
            // does not add a second set of columns.
            if (this.listViewFonts.Columns.Count != 3)
			{
                this.listViewFonts.Columns.Add("Font Name", 180, HorizontalAlignment.Left);
                this.listViewFonts.Columns.Add("Type", 70, HorizontalAlignment.Left);
                this.listViewFonts.Columns.Add("Embedding", 100, HorizontalAlignment.Left);
			}
            // The list is emptied before refilling, so it shows only the fonts of the current
            // document.
            listViewFonts.Items.Clear();

            this.UpdateData(false);
		}
        #endregion

        #region acDocSettingsTab implementation
        public override bool UpdateData(bool bFromControlToData)
		{
			// With no document attached there is nothing to show, and this still counts as
			// success.
			if (this.m_pdf == null) return true;
			
			// Only the document-to-list direction does any work. Embedding changes are written
			// straight to the font's attribute in the double click handler, so the reverse
			// direction has nothing to copy.
			if (bFromControlToData == false)
			{
				// Update the listView with the information of the document
				IacAttribute attr = this.m_pdf.Document.AttributeByName("Fonts");
				if (attr == null) throw new IacException("Attribute 'Fonts' not found");
				// A value that is not an ArrayList makes this cast throw. A null value gets the
				// IacException below.
				System.Collections.ArrayList arrFonts = (System.Collections.ArrayList) attr.Value;
				if (arrFonts == null) throw new IacException("The value of the 'Fonts' is invalid");
				
				foreach (object objFont in arrFonts)
				{
					IacObject font = (IacObject) objFont;
                    UpdateFontInListView(font);
				}
			}
            return true;
        }
        #endregion

        private void UpdateFontInListView(IacObject font)
        {
            ListViewItem item = null;
            // See if the font is already in the ListView
            foreach (ListViewItem existingItem in this.listViewFonts.Items)
            {
                // The Tag is compared by reference, so the same font object updates its existing
                // row instead of adding a second one.
                if (existingItem.Tag == font)
                {
                    item = existingItem;
                    break;
                }
            }

            bool bSubsetFont = false;
            if (item == null)
            {
                // If not, add it
                string fontName = Convert.ToString(font.Attribute("FontName").Value);
                // A "+" marks a subset font name. For example, "ABCDEF+Arial" becomes "+Arial" and
                // then "Arial". Substring keeps the "+", so a length of 1 means nothing follows
                // it.
                int nPos = fontName.IndexOf("+");
                if (nPos != -1)
                {
                    // Font is a subset, find the original name
                    string shortName = fontName.Substring(nPos);
                    if (shortName.Length <= 1)
                    {
                        // The name is empty: this should not happen unless the PDF is corrupt
                        fontName = Convert.ToString(font.Attribute("OriginalName").Value);
                    }
                    else
                    {
                        // Truncate the name
                        fontName = shortName.Substring(1);
                        // This flag is set only when a row is first created. When an existing row
                        // is refreshed, the stored embedding value is shown as it is.
                        bSubsetFont = true;
                    }
                }
                // The font name cannot be empty
                if (fontName.Length > 0)
                    item = this.listViewFonts.Items.Add(fontName);
                else
                    item = this.listViewFonts.Items.Add("(no name)");
                item.Tag = font;
                // These two empty subitems give the row the indexes 1 and 2 that are written
                // below.
                item.SubItems.Add("");
                item.SubItems.Add("");
            }
            if (item != null)
            {
                // Update the font's type
                string fontType = Convert.ToString(font.Attribute("FontType").Value);
                int eEmbedding = Convert.ToInt32(font.Attribute("Embedding").Value);
                // A font whose name has a subset part is shown as partially embedded
                if (bSubsetFont && eEmbedding != 1)
                    eEmbedding = 1;
                // Update the font's embedding type
                string fontEmbedding;
                // The codes are 0 = none, 1 = partial and 2 = full. Any other value is shown as No
                // Embedding.
                switch (eEmbedding)
                {
                    case 0:
                        fontEmbedding = "No Embedding";
                        break;
                    case 1:
                        fontEmbedding = "Partial Embedding";
                        break;
                    case 2:
                        fontEmbedding = "Full Embedding";
                        break;
                    default:
                        fontEmbedding = "No Embedding";
                        break;
                }
                item.SubItems[1].Text = fontType;
                item.SubItems[2].Text = fontEmbedding;
            }
        }

        private void listViewFonts_DoubleClick(object sender, EventArgs e)
        {
            // Find the ListView item that has currently the mouse over it
            Point pt = this.listViewFonts.PointToClient(Control.MousePosition);
            // The item is taken from the mouse position when the event fires, not from the current
            // selection.
            ListViewItem item = this.listViewFonts.GetItemAt(pt.X, pt.Y);

            // Return now if we double clicked on a place that doesn't have an item
            if (item == null)
                return;

            // Get the corresponding font
            IacObject font = (IacObject)item.Tag;

            // Display the dialog box
            acDocSettingsFontEmbeddingDlg dlgFont = new acDocSettingsFontEmbeddingDlg();
            IacAttribute attEmbedding = font.Attribute("Embedding");
            int eEmbedding = Convert.ToInt32(attEmbedding.Value);
            switch (eEmbedding)
            {
                case 0:
                    dlgFont.Embedding = acDocSettingsFontEmbeddingDlg.Embeddings.NoEmbedding;
                    break;
                case 1:
                    dlgFont.Embedding = acDocSettingsFontEmbeddingDlg.Embeddings.PartialEmbedding;
                    break;
                case 2:
                    dlgFont.Embedding = acDocSettingsFontEmbeddingDlg.Embeddings.FullEmbedding;
                    break;
                // An unknown code opens the dialog as NoEmbedding, so pressing OK stores 0 for it.
                default:
                    dlgFont.Embedding = acDocSettingsFontEmbeddingDlg.Embeddings.NoEmbedding;
                    break;
            }
            if (dlgFont.ShowDialog() == DialogResult.OK)
            {
                // Update the font
                switch (dlgFont.Embedding)
                {
                    case acDocSettingsFontEmbeddingDlg.Embeddings.NoEmbedding:
                        eEmbedding = 0;
                        break;
                    case acDocSettingsFontEmbeddingDlg.Embeddings.PartialEmbedding:
                        eEmbedding = 1;
                        break;
                    case acDocSettingsFontEmbeddingDlg.Embeddings.FullEmbedding:
                        eEmbedding = 2;
                        break;
                }
                // This changes the document right away, and only OK in the dialog reaches this
                // point. The row is then refreshed from the new value.
                attEmbedding.Value = eEmbedding;
                UpdateFontInListView(font);
            }
            dlgFont.Dispose();
        }
    }
}
