using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Cyritra.PDFCreator;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Summary description for Property_Value_Font.
	/// </summary>
	public class acPropValueFont : acPropValue
	{
		#region Vars
		
		private System.Windows.Forms.Label labelFontName;
		private System.Windows.Forms.ComboBox comboBoxFonts;
		private System.Windows.Forms.Label labelFontSize;
		private System.Windows.Forms.NumericUpDown numericUpDownSize;
		private System.Windows.Forms.CheckBox checkBoxBold;
		private System.Windows.Forms.CheckBox checkBoxItalic;
		private System.Windows.Forms.CheckBox checkBoxUnderline;
		private System.Windows.Forms.TextBox textBoxPreview;
		private System.Windows.Forms.Button buttonChooseFont;

		/// <summary>
		/// m_font stays null until ParseFont(false) reads a non-empty value, and every handler,
		/// UpdateControls and UpdatePreviewBox return early while it is null.
		/// </summary>
		private System.Drawing.Font m_font;
		private System.Windows.Forms.FontDialog fontDialog;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Construction

		public acPropValueFont()
		{
			InitializeComponent();

			m_font = null;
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
			this.labelFontName = new System.Windows.Forms.Label();
			this.comboBoxFonts = new System.Windows.Forms.ComboBox();
			this.labelFontSize = new System.Windows.Forms.Label();
			this.numericUpDownSize = new System.Windows.Forms.NumericUpDown();
			this.checkBoxBold = new System.Windows.Forms.CheckBox();
			this.checkBoxItalic = new System.Windows.Forms.CheckBox();
			this.checkBoxUnderline = new System.Windows.Forms.CheckBox();
			this.textBoxPreview = new System.Windows.Forms.TextBox();
			this.buttonChooseFont = new System.Windows.Forms.Button();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSize)).BeginInit();
			this.SuspendLayout();
			// 
			// labelContents
			// 
			this.labelContents.Location = new System.Drawing.Point(4, 3);
			this.labelContents.Name = "labelContents";
			this.labelContents.Size = new System.Drawing.Size(266, 210);
			// 
			// labelFontName
			// 
			this.labelFontName.Location = new System.Drawing.Point(2, 1);
			this.labelFontName.Name = "labelFontName";
			this.labelFontName.Size = new System.Drawing.Size(67, 23);
			this.labelFontName.TabIndex = 1;
			this.labelFontName.Text = "Font Name:";
			// 
			// comboBoxFonts
			// 
			this.comboBoxFonts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxFonts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFonts.Location = new System.Drawing.Point(76, 1);
			this.comboBoxFonts.Name = "comboBoxFonts";
			this.comboBoxFonts.Size = new System.Drawing.Size(197, 21);
			this.comboBoxFonts.Sorted = true;
			this.comboBoxFonts.TabIndex = 2;
			this.comboBoxFonts.SelectedValueChanged += new System.EventHandler(comboBoxFonts_SelectedValueChanged);
			// 
			// labelFontSize
			// 
			this.labelFontSize.Location = new System.Drawing.Point(2, 28);
			this.labelFontSize.Name = "labelFontSize";
			this.labelFontSize.Size = new System.Drawing.Size(67, 23);
			this.labelFontSize.TabIndex = 3;
			this.labelFontSize.Text = "Font Size:";
			// 
			// numericUpDownSize
			// 
			this.numericUpDownSize.Location = new System.Drawing.Point(76, 28);
			this.numericUpDownSize.Maximum = new System.Decimal(new int[] {
																			  1000,
																			  0,
																			  0,
																			  0});
			this.numericUpDownSize.Minimum = new System.Decimal(new int[] {
																			  5,
																			  0,
																			  0,
																			  0});
			this.numericUpDownSize.Name = "numericUpDownSize";
			this.numericUpDownSize.Size = new System.Drawing.Size(68, 20);
			this.numericUpDownSize.TabIndex = 4;
			this.numericUpDownSize.Value = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			0});
			this.numericUpDownSize.ValueChanged += new System.EventHandler(numericUpDownSize_ValueChanged);
			// 
			// checkBoxBold
			// 
			this.checkBoxBold.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxBold.Location = new System.Drawing.Point(2, 59);
			this.checkBoxBold.Name = "checkBoxBold";
			this.checkBoxBold.Size = new System.Drawing.Size(88, 13);
			this.checkBoxBold.TabIndex = 5;
			this.checkBoxBold.Text = "Bold:";
			this.checkBoxBold.CheckedChanged += new System.EventHandler(checkBoxBold_CheckedChanged);
			// 
			// checkBoxItalic
			// 
			this.checkBoxItalic.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxItalic.Location = new System.Drawing.Point(2, 84);
			this.checkBoxItalic.Name = "checkBoxItalic";
			this.checkBoxItalic.Size = new System.Drawing.Size(88, 13);
			this.checkBoxItalic.TabIndex = 6;
			this.checkBoxItalic.Text = "Italic:";
			this.checkBoxItalic.CheckedChanged += new System.EventHandler(checkBoxItalic_CheckedChanged);
			// 
			// checkBoxUnderline
			// 
			this.checkBoxUnderline.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxUnderline.Location = new System.Drawing.Point(2, 109);
			this.checkBoxUnderline.Name = "checkBoxUnderline";
			this.checkBoxUnderline.Size = new System.Drawing.Size(88, 13);
			this.checkBoxUnderline.TabIndex = 7;
			this.checkBoxUnderline.Text = "Underline:";
			this.checkBoxUnderline.CheckedChanged += new System.EventHandler(checkBoxUnderline_CheckedChanged);
			// 
			// textBoxPreview
			// 
			this.textBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxPreview.Location = new System.Drawing.Point(2, 133);
			this.textBoxPreview.Multiline = true;
			this.textBoxPreview.Name = "textBoxPreview";
			this.textBoxPreview.ReadOnly = true;
			this.textBoxPreview.Size = new System.Drawing.Size(266, 50);
			this.textBoxPreview.TabIndex = 8;
			this.textBoxPreview.Text = "";
			this.textBoxPreview.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// buttonChooseFont
			// 
			this.buttonChooseFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonChooseFont.Location = new System.Drawing.Point(2, 189);
			this.buttonChooseFont.Name = "buttonChooseFont";
			this.buttonChooseFont.Size = new System.Drawing.Size(87, 24);
			this.buttonChooseFont.TabIndex = 9;
			this.buttonChooseFont.Text = "Choose Font...";
			this.buttonChooseFont.Click += new System.EventHandler(buttonChooseFont_Click);
			// 
			// acPropValueFont
			// 
			this.Controls.Add(this.buttonChooseFont);
			this.Controls.Add(this.textBoxPreview);
			this.Controls.Add(this.checkBoxUnderline);
			this.Controls.Add(this.checkBoxItalic);
			this.Controls.Add(this.checkBoxBold);
			this.Controls.Add(this.numericUpDownSize);
			this.Controls.Add(this.labelFontSize);
			this.Controls.Add(this.comboBoxFonts);
			this.Controls.Add(this.labelFontName);
			this.Name = "acPropValueFont";
			this.Size = new System.Drawing.Size(276, 215);
			this.Load += new System.EventHandler(this.acPropValueFont_Load);
			this.Controls.SetChildIndex(this.labelFontName, 0);
			this.Controls.SetChildIndex(this.comboBoxFonts, 0);
			this.Controls.SetChildIndex(this.labelContents, 0);
			this.Controls.SetChildIndex(this.labelFontSize, 0);
			this.Controls.SetChildIndex(this.numericUpDownSize, 0);
			this.Controls.SetChildIndex(this.checkBoxBold, 0);
			this.Controls.SetChildIndex(this.checkBoxItalic, 0);
			this.Controls.SetChildIndex(this.checkBoxUnderline, 0);
			this.Controls.SetChildIndex(this.textBoxPreview, 0);
			this.Controls.SetChildIndex(this.buttonChooseFont, 0);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSize)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Base Overrides

		/// <summary>
		/// Update data, from control to attribute or vice-versa
		/// </summary>
		/// <param name="bFromControlToData">If True, control to data, False, data to control</param>
		public override bool UpdateData(bool bFromControlToData)
		{
			// The font is turned into the string value first, then the preview and the attribute
			// are updated, and last the controls are refreshed from m_font. A false result from
			// parsing or from writing the attribute skips the later steps.
			if(bFromControlToData)
			{
				// From Control to Data
				m_bDirty = true;

				// Update value from font structure to data
				if( ParseFont(true) == false )
					return false;
				
				// Update preview box
                UpdatePreviewBox();

				// Update attribute data value
				if( SetAttribValue(false) == false )
					return false;

				// Update controls
				UpdateControls();
				m_bDirty = false;
			}
			else
			{
				if(GetAttribValue() == false)
					return false;

				// The control handlers ignore changes while this flag is set.
				m_bInternalUpdate = true;

				// Update value from data to control
				if( ParseFont(false) == false )
					return false;

				// Update controls
				UpdateControls();

				// Update preview box
				UpdatePreviewBox();

				m_bInternalUpdate = false;
			}

			return true;
		}
		#endregion
		
		#region Events

		private void acPropValueFont_Load(object sender, System.EventArgs e)
		{
			// Fill the combo box with the available fonts
			FillFontsCombo();

			// Disables all controls for Read-Only Attributes
			DisableControlsIfReadOnlyAttribute();

			// If this is a valid document, check the default font
			if(m_value == null || Convert.ToString(m_value).Length == 0)
			{
				// An empty value falls back to the document's DefaultFont attribute, so a new
				// attribute opens on the document font.
				if(m_document != null)
				{
					IacAttribute attDefaultFont;
					attDefaultFont = m_document.Attribute("DefaultFont");
					if(attDefaultFont != null)
					{
                        // There is no font defined. Lets get the default one.
                        m_value = attDefaultFont.Value;
					}
				}
			}

			// Initialize the font structure with the value from the attribute
			ParseFont(false);
		}
		#endregion
		
		#region Private implementation

		private void FillFontsCombo()
		{
			comboBoxFonts.Items.Clear();
			
			// The combo is Sorted, so the family order here does not matter.
			FontFamily[] families = FontFamily.Families;

			// Fill the combo with the various names
			foreach (FontFamily family in families)
				comboBoxFonts.Items.Add(family.Name);
		}

		/// <summary>
		/// Converts the m_font structure value to the string "font name,size,bold,italic,underline" and viceversa
		/// </summary>
		/// <param name="bFromStructToData">If true, then m_font is used to update the string.</param>
		/// <returns></returns>
		private bool ParseFont(bool bFromStructToData)
		{	// Access the string data in the attribute
			string sValueCopy;

			char[] delimiter = { ',' };
			// The string format is "name,size,weight,italic,underline,", for example
			// "Arial,12,700,0,1,". Split turns that into six sections, the last one empty, and
			// only the first five are read.
			if(bFromStructToData)
			{	// Reconstruct a font name,size,b,i,u string with the controls state
				if(m_font == null)
					return false;	// The font must exist for this to work

				sValueCopy = m_font.Name + ",";

				sValueCopy += Convert.ToString(m_font.Size) + ",";

				// Convert the 3 options to their string values.
				if(m_font.Bold)
					sValueCopy += "700,";
				else
					sValueCopy += "400,";

				if(m_font.Italic)
					sValueCopy += "1,";
				else
					sValueCopy += "0,";

				if(m_font.Underline)
					sValueCopy += "1,";
				else
					sValueCopy += "0,";

				// Save to the attribute object the default string
				m_value = sValueCopy;
			}
			else
			{
				// Reconstruct the font dialog structure with the right values.
				
				// Or create a new one.
				sValueCopy = Convert.ToString(m_value);

				// An empty value leaves m_font as it was, which is null on first load, and still
				// counts as success.
				if(sValueCopy.Length == 0)
				{
					return true;
				}

				string[] sections = sValueCopy.Split(delimiter);

				string sFontName = sections[0];
				
				// In the PDF Control, the TextDefaultFont property has the representation name in
				// the structure of the message.

				// We will convert the font name from EncodedName to BaseName 
				try
				{
					IacObject font;
					// The stored name may be a font's encoded name. When the document knows a font
					// by that name and its BaseName is non-empty, the base name is used instead.
					// Any exception in this lookup keeps the stored name.
					font = m_document.GetFontByName(sFontName);
					if(font != null)
					{
						string baseName;
						baseName = (string)font.Attribute("BaseName").Value;
						// Only assign the base name if it has a value
						if(baseName.Length > 0)
							sFontName = baseName;
					}
				}
				catch
				{
				}

				float fSize = Convert.ToSingle(sections[1]);

				bool bBold;
				// Weight 700 or more means bold, so 600 reads as regular. Italic and underline are
				// set only when the value is exactly 1.
				if(Convert.ToInt32(sections[2]) < 700)
					bBold = false;
				else
					bBold = true;
				bool bItalic = ((Convert.ToInt32(sections[3])==1) ? true : false);
				bool bUnderline = ((Convert.ToInt32(sections[4])==1) ? true : false);
				
				FontStyle style = FontStyle.Regular;
				if(bBold) style |= FontStyle.Bold;
				if(bItalic) style |= FontStyle.Italic;
				if(bUnderline) style |= FontStyle.Underline;

				// Missing sections or non-numeric sections throw before this point instead of
				// returning false.
				m_font = new Font(sFontName, fSize, style);
			}

			return true;
		}

		private void UpdateControls()
		{
			if(m_font == null) return;
			// This keeps the assignments below from firing handlers that would rebuild m_font and
			// call UpdateData again.
			m_bInternalUpdate = true;
				
			// Select the right font
			if(comboBoxFonts.Items.Contains(m_font.Name))
				comboBoxFonts.SelectedItem = (object)m_font.Name;
			else
				comboBoxFonts.SelectedItem = (object)("");

			// Set the size.
			numericUpDownSize.Value = Convert.ToDecimal(m_font.Size);

			// Set the attributes (bold, italic, underline);
			checkBoxBold.Checked = m_font.Bold;
			checkBoxItalic.Checked = m_font.Italic;
			checkBoxUnderline.Checked = m_font.Underline;

			m_bInternalUpdate = false;
		}

		private void buttonChooseFont_Click(object sender, System.EventArgs e)
		{
			// The dialog opens on the current font. A null value lets the dialog use its own
			// default.
			fontDialog.Font = m_font;
			// Launch the font dialog
			if(fontDialog.ShowDialog() == DialogResult.OK)
			{
				m_font = fontDialog.Font;
				
				// Update the local string copy
				UpdateData(true);
			}
		}

		private void UpdatePreviewBox()
		{
			if(m_font == null) return;

			textBoxPreview.Font = m_font;
			string s;
			s = "This is a font preview:\r\n";
			s += m_font.Name;
			textBoxPreview.Text = s;

		}

		private void comboBoxFonts_SelectedValueChanged(object sender, System.EventArgs e)
		{
            if (m_bInternalUpdate || m_font == null)
                return;

			try
			{
                // Some families cannot be created with the current style. In that case the
                // selection goes back to the old name while the flag is set, and UpdateData still
                // runs with the unchanged font.
                Font newFont = new Font(comboBoxFonts.SelectedItem.ToString(), m_font.Size, m_font.Style);
                m_font = newFont;
			}
			catch(Exception)
			{
				// Exception thrown: There are some fonts that are not allowed to create in this way.
				m_bInternalUpdate = true;
				// Undo changes.
				comboBoxFonts.SelectedItem = m_font.Name;
				m_bInternalUpdate = false;
			}

			UpdateData(true);
		}

		private void numericUpDownSize_ValueChanged(object sender, System.EventArgs e)
		{
			if(m_bInternalUpdate || m_font == null)
				return;

			// The NumericUpDown keeps the size between 5 and 1000. Name and style are kept.
			Font font = new Font(m_font.Name, Convert.ToSingle(numericUpDownSize.Value), m_font.Style);
			m_font = font;

			UpdateData(true);
		}

		private void checkBoxBold_CheckedChanged(object sender, System.EventArgs e)
		{
            if (m_bInternalUpdate || m_font == null)
                return;

			// Only the bold bit changes, so italic, underline and strikeout survive. The italic
			// and underline handlers follow the same pattern.
			FontStyle style = m_font.Style;
			if(checkBoxBold.Checked)
				style |= FontStyle.Bold;
			else
				style &= ~FontStyle.Bold;

			Font font = new Font(m_font.Name, m_font.Size, style);
			m_font = font;
			
			UpdateData(true);
		}

		private void checkBoxItalic_CheckedChanged(object sender, System.EventArgs e)
		{
            if (m_bInternalUpdate || m_font == null)
                return;

			FontStyle style = m_font.Style;
			if(checkBoxItalic.Checked)
				style |= FontStyle.Italic;
			else
				style &= ~FontStyle.Italic;

			Font font = new Font(m_font.Name, m_font.Size, style);
			m_font = font;

			UpdateData(true);
		}

		private void checkBoxUnderline_CheckedChanged(object sender, System.EventArgs e)
		{
            if (m_bInternalUpdate || m_font == null)
                return;

			FontStyle style = m_font.Style;
			if(checkBoxUnderline.Checked)
				style |= FontStyle.Underline;
			else
				style &= ~FontStyle.Underline;

			Font font = new Font(m_font.Name, m_font.Size, style);
			m_font = font;

			UpdateData(true);
		}
		#endregion
	}
}
