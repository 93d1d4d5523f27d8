/*
 * Edits a font attribute stored as the text "name,size,weight,italic,underline,". m_font holds the
 * working Font. ParseFont converts between it and m_value, and UpdateControls copies it into the
 * widgets. Every widget handler builds a new Font and calls UpdateData(true), which serializes the
 * font, refreshes the preview and writes the attribute. m_bInternalUpdate is raised while controls
 * are filled from code, so their change events do not write back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Summary description for acPropValueFont.
	/// </summary>
	public class acPropValueFont : acPropValue
	{
		private Label labelFontName;
		private ComboBox comboBoxFonts;
		private Label labelFontSize;
		private NumericUpDown numericUpDownSize;
		private CheckBox checkBoxBold;
		private CheckBox checkBoxItalic;
		private CheckBox checkBoxUnderline;
		private TextBox textBoxPreview;
		private Button buttonChooseFont;
		/// <summary>
		/// Stays null until a value is parsed; all change handlers ignore input while it is null.
		/// </summary>
		private Font m_font;

	
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private FontDialog fontDialog;
	    private System.ComponentModel.Container components = null ;


		public acPropValueFont()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			m_font = null;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		  
			if( disposing && components != null )
				components.Dispose();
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
			this.comboBoxFonts.SelectedValueChanged += new System.EventHandler(this.comboBoxFonts_SelectedValueChanged);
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
			this.numericUpDownSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numericUpDownSize.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericUpDownSize.Name = "numericUpDownSize";
			this.numericUpDownSize.Size = new System.Drawing.Size(68, 20);
			this.numericUpDownSize.TabIndex = 4;
			this.numericUpDownSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericUpDownSize.ValueChanged += new System.EventHandler(this.numericUpDownSize_ValueChanged);
			// 
			// checkBoxBold
			// 
			this.checkBoxBold.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxBold.Location = new System.Drawing.Point(2, 59);
			this.checkBoxBold.Name = "checkBoxBold";
			this.checkBoxBold.Size = new System.Drawing.Size(88, 13);
			this.checkBoxBold.TabIndex = 5;
			this.checkBoxBold.Text = "Bold:";
			this.checkBoxBold.CheckedChanged += new System.EventHandler(this.checkBoxBold_CheckedChanged);
			// 
			// checkBoxItalic
			// 
			this.checkBoxItalic.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxItalic.Location = new System.Drawing.Point(2, 84);
			this.checkBoxItalic.Name = "checkBoxItalic";
			this.checkBoxItalic.Size = new System.Drawing.Size(88, 13);
			this.checkBoxItalic.TabIndex = 6;
			this.checkBoxItalic.Text = "Italic:";
			this.checkBoxItalic.CheckedChanged += new System.EventHandler(this.checkBoxItalic_CheckedChanged);
			// 
			// checkBoxUnderline
			// 
			this.checkBoxUnderline.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxUnderline.Location = new System.Drawing.Point(2, 109);
			this.checkBoxUnderline.Name = "checkBoxUnderline";
			this.checkBoxUnderline.Size = new System.Drawing.Size(88, 13);
			this.checkBoxUnderline.TabIndex = 7;
			this.checkBoxUnderline.Text = "Underline:";
			this.checkBoxUnderline.CheckedChanged += new System.EventHandler(this.checkBoxUnderline_CheckedChanged);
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
			this.buttonChooseFont.Click += new System.EventHandler(this.buttonChooseFont_Click);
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

		/// <summary>
		/// True writes the current font into the attribute; false reads the attribute and refreshes
		/// the controls. Any failed step returns false at once.
		/// </summary>
		public override bool UpdateData(bool bFromControlToData)
		{
			if(bFromControlToData)
			{
				m_bDirty = true;
				if(!ParseFont(true))
					return false;
				UpdatePreviewBox();
				if(!SetAttribValue(false))
					return false;
				UpdateControls();
				m_bDirty = false;
			}
			else
			{
				if(!GetAttribValue())
					return false;
				m_bInternalUpdate = true;
				if(!ParseFont(false))
					return false;
				UpdateControls();
				UpdatePreviewBox();
				m_bInternalUpdate = false;
			}
			return true;
		}



		private void acPropValueFont_Load(object sender, System.EventArgs e)
		{
			FillFontsCombo();
			DisableControlsIfReadOnlyAttribute();
			// An empty attribute falls back to the document's "DefaultFont" attribute, so the
			// editor starts with a usable font.
			if(m_value==null || Convert.ToString(m_value).Length==0)
			{
				if(m_document!=null)
				{
					//attribute value is empty
					IacAttribute attrib = ((IacObject)m_document).Attribute("DefaultFont");
					if(attrib!=null)
						m_value = attrib.Value ;
				}
			}

			ParseFont(false);
		}

		private void FillFontsCombo()
		{
			comboBoxFonts.Items.Clear();
			foreach(FontFamily ff in FontFamily.Families)
				comboBoxFonts.Items.Add(ff.Name);
		
		}

		private bool ParseFont(bool bFromStructToData)
		{
			string strTemp = "";
			if(bFromStructToData)
			{
				//parse data from structure to m_value
				if(m_font == null)
					return false;
				// Example: Arial 10.5 bold, not italic, underlined becomes "Arial,10.5,700,0,1,".
				// The invariant culture keeps the decimal point as "." so a comma in the size
				// never adds a split field.
				string strFont = m_font.Name + ",";
				strFont = strFont + Convert.ToString( m_font.Size, System.Globalization.CultureInfo.InvariantCulture) + ",";

				strTemp = m_font.Bold?"700":"400";
				strFont = strFont + strTemp + ",";

				strTemp = m_font.Italic?"1":"0";
				strFont = strFont + strTemp + ",";

				strTemp = m_font.Underline?"1":"0";
				strFont = strFont + strTemp + ",";

				m_value = strFont;
				

			}
			else
			{
				string strValue = Convert.ToString(m_value);
				if(strValue.Length == 0)
					return true; //keep previous font

				// Field 0 is the name, 1 the invariant-culture size, 2 the weight (700 or more
				// means bold), and 3 and 4 are italic and underline flags equal to 1. Example:
				// "Arial,12,400,1,0" gives Arial 12 Italic.
				string[] strSplit = strValue.Split(",".ToCharArray());
				string strFontName = strSplit[0];
				try
				{
					// If the document knows a font by this name with a non-empty BaseName, that
					// base name is used as the family; lookup errors leave the stored name.
					IacObject objFont = m_document.GetFontByName(strFontName);
					if(objFont != null)
					{
						//found font
						string strBaseName = (string)objFont.Attribute("BaseName").Value;
						if(strBaseName.Length > 0)
							strFontName = strBaseName;
					}
				}
				catch
				{
				}

				float fltSize = Convert.ToSingle(strSplit[1], System.Globalization.CultureInfo.InvariantCulture);
				bool bBold= false, bItalic= false, bUnderline= false;
				if(Convert.ToInt32(strSplit[2]) >= 700)
					bBold = true;
				if(Convert.ToInt32(strSplit[3]) == 1)
					bItalic = true;
				if(Convert.ToInt32(strSplit[4]) == 1)
					bUnderline = true;
				
				FontStyle fs = FontStyle.Regular;
				if(bBold)
					fs |= FontStyle.Bold;
				if(bItalic)
					fs |= FontStyle.Italic;
				if(bUnderline)
					fs |= FontStyle.Underline;

				m_font = new Font(strFontName, fltSize, fs);


			}
			return true;
		}

		private void UpdateControls()
		{
			if(m_font == null)
				return;
			m_bInternalUpdate = true;
			if(comboBoxFonts.Items.Contains(m_font.Name))
				comboBoxFonts.SelectedItem = m_font.Name;
			else
				comboBoxFonts.SelectedItem = "";

			// The spinner shows the size within its 5 to 1000 range; assigning a Value outside it
			// would throw.
			numericUpDownSize.Value = Math.Min(Math.Max(Convert.ToDecimal(m_font.Size), numericUpDownSize.Minimum), numericUpDownSize.Maximum);
			checkBoxBold.Checked = m_font.Bold;
			checkBoxItalic.Checked = m_font.Italic;
			checkBoxUnderline.Checked = m_font.Underline;
			m_bInternalUpdate = false;
		}

		/// <summary>
		/// The dialog opens on the current font, and only OK commits the choice through
		/// UpdateData(true).
		/// </summary>
		private void buttonChooseFont_Click(object sender, System.EventArgs e)
		{
			fontDialog.Font = m_font;
			if(fontDialog.ShowDialog() == DialogResult.OK)
			{
				m_font = fontDialog.Font;
				UpdateData(true);
			}

		}

		private void UpdatePreviewBox()
		{
			if(m_font == null)
				return;
			textBoxPreview.Font = m_font;
			string strPreview = "This is a font preview:\r\n";
			strPreview += m_font.Name;
			textBoxPreview.Text = strPreview;
		}


		private void comboBoxFonts_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(m_bInternalUpdate || m_font == null)
				return;
			try
			{
				// Keeps the current size and style and changes only the family. If the Font cannot
				// be built, the selection goes back to the current name and the unchanged font is
				// still written.
				m_font = new Font(comboBoxFonts.SelectedItem.ToString(), m_font.Size, m_font.Style);
			}
			catch(Exception)
			{
				//probably typed invalid font name, reset it
				m_bInternalUpdate = true;
				comboBoxFonts.SelectedItem = m_font.Name;
				m_bInternalUpdate = false;
			}
			UpdateData(true);
		}

		private void numericUpDownSize_ValueChanged(object sender, System.EventArgs e)
		{
			if(m_bInternalUpdate || m_font == null)
				return;
			// The spinner limits the size to 5–1000, while the name and style are kept.
			m_font = new Font(m_font.Name, Convert.ToSingle(numericUpDownSize.Value), m_font.Style);
			UpdateData(true);
		}

		private void checkBoxBold_CheckedChanged(object sender, System.EventArgs e)
		{
			if(m_bInternalUpdate || m_font == null)
				return;
			// Only the bold bit is switched; italic and underline bits already in the style are
			// preserved.
			FontStyle fs = m_font.Style;
			if(checkBoxBold.Checked)
				fs |= FontStyle.Bold;
			else
                fs &= ~FontStyle.Bold;
            m_font = new Font(m_font.Name, m_font.Size, fs);
			UpdateData(true);
		}

		private void checkBoxItalic_CheckedChanged(object sender, System.EventArgs e)
		{
			if(m_bInternalUpdate || m_font == null)
				return;
			// Same bit toggle as bold, for italic.
			FontStyle fs = m_font.Style;
			if(checkBoxItalic.Checked)
				fs |= FontStyle.Italic;
            else
                fs &= ~FontStyle.Italic;
			m_font = new Font(m_font.Name, m_font.Size, fs);
			UpdateData(true);
		}

		private void checkBoxUnderline_CheckedChanged(object sender, System.EventArgs e)
		{
			if(m_bInternalUpdate || m_font == null)
				return;
			// Same bit toggle as bold, for underline.
			FontStyle fs = m_font.Style;
			if(checkBoxUnderline.Checked)
				fs |= FontStyle.Underline;
            else
                fs &= ~FontStyle.Underline;
			m_font = new Font(m_font.Name, m_font.Size, fs);
			UpdateData(true);
		}

	
	}
}
