using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Page setup dialog tab
	/// </summary>
	public class acDocSettingsTab3PageSetup : Cyritra.PDFCreator.acDocSettingsTab
	{
		#region controls
		private System.Windows.Forms.Label labelPaperSize;
		private System.Windows.Forms.ComboBox comboBoxPaperSize;
		private System.Windows.Forms.ComboBox comboBoxPaperTray;
		private System.Windows.Forms.Label labelPaperTray;
		private System.Windows.Forms.GroupBox groupBoxOrientation;
		private System.Windows.Forms.PictureBox pictureBoxPortrait;
		private System.Windows.Forms.PictureBox pictureBoxLandscape;
		private System.Windows.Forms.RadioButton radioButtonPortrait;
		private System.Windows.Forms.RadioButton radioButtonLandscape;
		private System.Windows.Forms.GroupBox groupBoxMargins;
		private System.Windows.Forms.Label labelTop;
		private System.Windows.Forms.TextBox textBoxTop;
		private System.Windows.Forms.TextBox textBoxBottom;
		private System.Windows.Forms.Label labelBottom;
		private System.Windows.Forms.TextBox textBoxRight;
		private System.Windows.Forms.Label labelRight;
		private System.Windows.Forms.TextBox textBoxLeft;
		private System.Windows.Forms.Label labelLeft;
		private System.Windows.Forms.GroupBox groupBoxApplyTo;
		private System.Windows.Forms.RadioButton radioButtonThisPageOnly;
		private System.Windows.Forms.RadioButton radioButtonWholeDocument;
		private System.Windows.Forms.RadioButton radioButtonStartingThisPage;
		#endregion

		#region parameters

		private IacPage m_pCurrentPage;
		private UInt16 m_measurementUnit;
		/// <summary>
		/// Static, so the last "apply to" choice is shared by every instance of this tab and is
		/// restored the next time the tab loads. 0 = this page only, 1 = whole document, 2 = this
		/// page and every page after it.
		/// </summary>
		static int m_applyTo = 0;

		#endregion

		#region constructor
		public acDocSettingsTab3PageSetup()
		{
			// required designer stuff
			InitializeComponent();
		}
		#endregion

		#region Papers
		/// <summary>
		/// Sizes are in tenths of a millimetre, width then height; e.g. A4 210 x 297 mm is stored
		/// as 2100 x 2970. An entry's position is its PaperSize attribute minus one, so reordering,
		/// inserting or removing entries changes which size a stored page value selects.
		/// </summary>
		Paper [] Papers = new Paper []
		{
			new Paper("Letter 8 1/2 x 11 in",							new Size(2159, 2794) ),
			new Paper("Letter Small 8 1/2 x 11 in",					new Size(2159, 2794) ),
			new Paper("Tabloid 11 x 17 in",							new Size(2794, 4318) ),
			new Paper("Ledger 17 x 11 in",								new Size(4318, 2794) ),
			new Paper("Statement 5 1/2 x 8 1/2 in",					new Size(1397, 2159) ),
			new Paper("Executive 7 1/4 x 10 1/2 in",					new Size(1905, 2667) ),
			new Paper("A3 297 x 420 mm",								new Size(2970, 4200) ),			
			new Paper("A4 210 x 297 mm",								new Size(2100, 2970) ),			
			new Paper("A4 Small 210 x 297 mm",						new Size(2100, 2970) ),			
			new Paper("A5 148 x 210 mm",								new Size(1480, 2100) ),			
			new Paper("B4 250 x 354",									new Size(2500, 3540) ),			
			new Paper("B5 182 x 257 mm",								new Size(1820, 2570) ),			
			new Paper("Folio 8 1/2 x 13 in",							new Size(2159, 3302) ),			
			new Paper("Quarto 215 x 275 mm",							new Size(2150, 2750) ),			
			new Paper("10x14 in",										new Size(2540, 3556) ),			
			new Paper("11x17 in",										new Size(2794, 4318) ),			
			new Paper("Note 8 1/2 x 11 in",							new Size(2159, 2794) ),			
			new Paper("Envelope #9 3 7/8 x 8 7/8",					new Size( 984, 2254) ),			
			new Paper("Envelope #10 4 1/8 x 9 1/2",					new Size(1047, 2413) ),			
			new Paper("Envelope #11 4 1/2 x 10 3/8",					new Size(1143, 2635) ),			
			new Paper("Envelope #12 4 \\276 x 11",						new Size(1016, 2794) ),			
			new Paper("Envelope #12 4 3/4 x 11",						new Size(1206, 2794) ),			
			new Paper("Envelope #14 5 x 11 1/2",						new Size(1270, 2921) ),			
			new Paper("C size sheet (17 x 22 in.)",					new Size(4318, 5588) ),			
			new Paper("D size sheet (22 x 34 in.)",					new Size(5588, 8636) ),			
			new Paper("E size sheet (34 x 44 in.)", 					new Size(8636,11176) ),			
			new Paper("Envelope DL 110 x 220mm",						new Size(1100, 2200) ),			
			new Paper("Envelope C5 162 x 229 mm",						new Size(1620, 2290) ),
			new Paper("Envelope C3  324 x 458 mm",					new Size(3240, 4580) ),
			new Paper("Envelope C4  229 x 324 mm",					new Size(2290, 3240) ),
			new Paper("Envelope C6  114 x 162 mm",					new Size(1140, 1620) ),
			new Paper("Envelope C65 114 x 229 mm",					new Size(1140, 2290) ),
			new Paper("Envelope B4  250 x 353 mm",					new Size(2500, 2530) ),
			new Paper("Envelope B5  176 x 250 mm",					new Size(1760, 2500) ),
			new Paper("Envelope B6  176 x 125 mm",					new Size(1760, 1250) ),
			new Paper("Envelope 110 x 230 mm",						new Size(1100, 2300) ),
			new Paper("Envelope Monarch 3.875 x 7.5 in",				new Size( 984, 1905) ),
			new Paper("6 3/4 Envelope 3 5/8 x 6 1/2 in",				new Size( 920, 1651) ),
			new Paper("US Std Fanfold 14 7/8 x 11 in",				new Size(3778, 2794) ),
			new Paper("German Std Fanfold 8 1/2 x 12 in",				new Size(2159, 3048) ),
			new Paper("German Legal Fanfold 8 1/2 x 13 in",			new Size(2159, 3302) ),
			new Paper("B4 (ISO) 250 x 353 mm",						new Size(2500, 3530) ),
			new Paper("Japanese Postcard 100 x 148 mm",				new Size(1000, 1480) ),
			new Paper("9 x 11 in",										new Size(2286, 2794) ),
			new Paper("10 x 11 in",										new Size(2540, 2794) ),
			new Paper("15 x 11 in",										new Size(3810, 2794) ),
			new Paper("Envelope Invite 220 x 220 mm",					new Size(2200, 2200) ),
			new Paper("A1 841 x 594 mm",								new Size(8410, 5940) ),
			new Paper("A0 1189 x 841 mm",								new Size(11890,8410) ),
			new Paper("Letter Extra 9 \\275 x 12 in",					new Size(2286, 3048) ),
			new Paper("Legal Extra 9 \\275 x 15 in",					new Size(2286, 3810) ),
			new Paper("Tabloid Extra 11.69 x 18 in",					new Size(2969, 4572) ),
			new Paper("A4 Extra 9.27 x 12.69 in",						new Size(2355, 3223) ),
			new Paper("Letter Transverse 8 \\275 x 11 in",				new Size(2032, 2794) ),
			new Paper("Letter Extra Transverse 9\\275 x 12 in", 		new Size(2286, 3048) ),
			new Paper("SuperA/SuperA/A4 227 x 356 mm", 				new Size(2270, 3560) ),
			new Paper("SuperB/SuperB/A3 305 x 487 mm", 				new Size(3050, 4870) ),
			new Paper("Letter Plus 8.5 x 12.69 in",					new Size(2159, 3223) ),
			new Paper("A4 Plus 210 x 330 mm",							new Size(2100, 3300) ),
			new Paper("A5 Transverse 148 x 210 mm",					new Size(1480, 2100) ),
			new Paper("B5 (JIS) Transverse 182 x 257 mm",				new Size(1820, 2570) ),
			new Paper("A3 Extra 322 x 445 mm",							new Size(3220, 4450) ),
			new Paper("A5 Extra 174 x 235 mm",							new Size(1740, 2350) ),
			new Paper("B (ISO) Extra 201 x 276 mm",					new Size(2010, 2760) ),
			new Paper("A2 420 x 594 mm",								new Size(4200, 5940) ),
			new Paper("A3 Transverse 297 x 420 mm",					new Size(2970, 4200) ),
			new Paper("A3 Extra Transverse 322 x 445 mm",				new Size(3220, 4450) )
		};
		/// <summary>
		/// Position plus one is the value written to the PaperBin attribute, so the order of these
		/// names is part of the stored data.
		/// </summary>
		string[] PaperTrays = 
			{
				"Printer Default", 
				"Upper", 
				"Only one", 
				"Lower", 
				"Middle", 
				"Manual", 
				"Envelope", 
				"Envelope Manual", 
				"Auto", 
				"Tractor", 
				"Small Format", 
				"Large Format", 
				"Large Capacity", 
				"(TRAY_12)", 
				"(TRAY_13)", 
				"Cassette", 
				"Form Source"
			};
		#endregion

		#region private parameters
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Dispose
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
		#endregion
	
		#region InitializeComponent
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(acDocSettingsTab3PageSetup));
			this.labelPaperSize = new System.Windows.Forms.Label();
			this.comboBoxPaperSize = new System.Windows.Forms.ComboBox();
			this.comboBoxPaperTray = new System.Windows.Forms.ComboBox();
			this.labelPaperTray = new System.Windows.Forms.Label();
			this.groupBoxOrientation = new System.Windows.Forms.GroupBox();
			this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
			this.radioButtonPortrait = new System.Windows.Forms.RadioButton();
			this.pictureBoxLandscape = new System.Windows.Forms.PictureBox();
			this.pictureBoxPortrait = new System.Windows.Forms.PictureBox();
			this.groupBoxMargins = new System.Windows.Forms.GroupBox();
			this.textBoxRight = new System.Windows.Forms.TextBox();
			this.labelRight = new System.Windows.Forms.Label();
			this.textBoxLeft = new System.Windows.Forms.TextBox();
			this.labelLeft = new System.Windows.Forms.Label();
			this.textBoxBottom = new System.Windows.Forms.TextBox();
			this.labelBottom = new System.Windows.Forms.Label();
			this.textBoxTop = new System.Windows.Forms.TextBox();
			this.labelTop = new System.Windows.Forms.Label();
			this.groupBoxApplyTo = new System.Windows.Forms.GroupBox();
			this.radioButtonStartingThisPage = new System.Windows.Forms.RadioButton();
			this.radioButtonWholeDocument = new System.Windows.Forms.RadioButton();
			this.radioButtonThisPageOnly = new System.Windows.Forms.RadioButton();
			this.groupBoxOrientation.SuspendLayout();
			this.groupBoxMargins.SuspendLayout();
			this.groupBoxApplyTo.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelPaperSize
			// 
			this.labelPaperSize.Location = new System.Drawing.Point(11, 8);
			this.labelPaperSize.Name = "labelPaperSize";
			this.labelPaperSize.TabIndex = 0;
			this.labelPaperSize.Text = "&Paper Size";
			// 
			// comboBoxPaperSize
			// 
			this.comboBoxPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPaperSize.Location = new System.Drawing.Point(132, 8);
			this.comboBoxPaperSize.Name = "comboBoxPaperSize";
			this.comboBoxPaperSize.Size = new System.Drawing.Size(184, 21);
			this.comboBoxPaperSize.TabIndex = 1;
			// 
			// comboBoxPaperTray
			// 
			this.comboBoxPaperTray.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPaperTray.Location = new System.Drawing.Point(132, 35);
			this.comboBoxPaperTray.Name = "comboBoxPaperTray";
			this.comboBoxPaperTray.Size = new System.Drawing.Size(184, 21);
			this.comboBoxPaperTray.TabIndex = 3;
			// 
			// labelPaperTray
			// 
			this.labelPaperTray.Location = new System.Drawing.Point(11, 35);
			this.labelPaperTray.Name = "labelPaperTray";
			this.labelPaperTray.TabIndex = 2;
			this.labelPaperTray.Text = "Paper &Tray";
			// 
			// groupBoxOrientation
			// 
			this.groupBoxOrientation.Controls.Add(this.radioButtonLandscape);
			this.groupBoxOrientation.Controls.Add(this.radioButtonPortrait);
			this.groupBoxOrientation.Controls.Add(this.pictureBoxLandscape);
			this.groupBoxOrientation.Controls.Add(this.pictureBoxPortrait);
			this.groupBoxOrientation.Location = new System.Drawing.Point(8, 64);
			this.groupBoxOrientation.Name = "groupBoxOrientation";
			this.groupBoxOrientation.Size = new System.Drawing.Size(306, 65);
			this.groupBoxOrientation.TabIndex = 4;
			this.groupBoxOrientation.TabStop = false;
			this.groupBoxOrientation.Text = "Orientation";
			// 
			// radioButtonLandscape
			// 
			this.radioButtonLandscape.Location = new System.Drawing.Point(202, 23);
			this.radioButtonLandscape.Name = "radioButtonLandscape";
			this.radioButtonLandscape.Size = new System.Drawing.Size(86, 24);
			this.radioButtonLandscape.TabIndex = 3;
			this.radioButtonLandscape.Text = "La&ndscape";
			// 
			// radioButtonPortrait
			// 
			this.radioButtonPortrait.Location = new System.Drawing.Point(62, 23);
			this.radioButtonPortrait.Name = "radioButtonPortrait";
			this.radioButtonPortrait.Size = new System.Drawing.Size(78, 24);
			this.radioButtonPortrait.TabIndex = 2;
			this.radioButtonPortrait.Text = "Po&rtrait";
			// 
			// pictureBoxLandscape
			// 
			this.pictureBoxLandscape.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLandscape.Image")));
			this.pictureBoxLandscape.Location = new System.Drawing.Point(160, 24);
			this.pictureBoxLandscape.Name = "pictureBoxLandscape";
			this.pictureBoxLandscape.Size = new System.Drawing.Size(29, 23);
			this.pictureBoxLandscape.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxLandscape.TabIndex = 1;
			this.pictureBoxLandscape.TabStop = false;
			// 
			// pictureBoxPortrait
			// 
			this.pictureBoxPortrait.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPortrait.Image")));
			this.pictureBoxPortrait.Location = new System.Drawing.Point(21, 21);
			this.pictureBoxPortrait.Name = "pictureBoxPortrait";
			this.pictureBoxPortrait.Size = new System.Drawing.Size(24, 29);
			this.pictureBoxPortrait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxPortrait.TabIndex = 0;
			this.pictureBoxPortrait.TabStop = false;
			// 
			// groupBoxMargins
			// 
			this.groupBoxMargins.Controls.Add(this.textBoxRight);
			this.groupBoxMargins.Controls.Add(this.labelRight);
			this.groupBoxMargins.Controls.Add(this.textBoxLeft);
			this.groupBoxMargins.Controls.Add(this.labelLeft);
			this.groupBoxMargins.Controls.Add(this.textBoxBottom);
			this.groupBoxMargins.Controls.Add(this.labelBottom);
			this.groupBoxMargins.Controls.Add(this.textBoxTop);
			this.groupBoxMargins.Controls.Add(this.labelTop);
			this.groupBoxMargins.Location = new System.Drawing.Point(8, 134);
			this.groupBoxMargins.Name = "groupBoxMargins";
			this.groupBoxMargins.Size = new System.Drawing.Size(306, 65);
			this.groupBoxMargins.TabIndex = 6;
			this.groupBoxMargins.TabStop = false;
			this.groupBoxMargins.Text = "Margins";
			// 
			// textBoxRight
			// 
			this.textBoxRight.Location = new System.Drawing.Point(224, 40);
			this.textBoxRight.Name = "textBoxRight";
			this.textBoxRight.Size = new System.Drawing.Size(56, 20);
			this.textBoxRight.TabIndex = 14;
			this.textBoxRight.Text = "";
			// 
			// labelRight
			// 
			this.labelRight.Location = new System.Drawing.Point(160, 40);
			this.labelRight.Name = "labelRight";
			this.labelRight.Size = new System.Drawing.Size(56, 16);
			this.labelRight.TabIndex = 13;
			this.labelRight.Text = "R&ight";
			// 
			// textBoxLeft
			// 
			this.textBoxLeft.Location = new System.Drawing.Point(72, 40);
			this.textBoxLeft.Name = "textBoxLeft";
			this.textBoxLeft.Size = new System.Drawing.Size(56, 20);
			this.textBoxLeft.TabIndex = 12;
			this.textBoxLeft.Text = "";
			// 
			// labelLeft
			// 
			this.labelLeft.Location = new System.Drawing.Point(8, 40);
			this.labelLeft.Name = "labelLeft";
			this.labelLeft.Size = new System.Drawing.Size(56, 16);
			this.labelLeft.TabIndex = 11;
			this.labelLeft.Text = "&Left";
			// 
			// textBoxBottom
			// 
			this.textBoxBottom.Location = new System.Drawing.Point(224, 14);
			this.textBoxBottom.Name = "textBoxBottom";
			this.textBoxBottom.Size = new System.Drawing.Size(56, 20);
			this.textBoxBottom.TabIndex = 10;
			this.textBoxBottom.Text = "";
			// 
			// labelBottom
			// 
			this.labelBottom.Location = new System.Drawing.Point(160, 16);
			this.labelBottom.Name = "labelBottom";
			this.labelBottom.Size = new System.Drawing.Size(56, 16);
			this.labelBottom.TabIndex = 9;
			this.labelBottom.Text = "&Bottom";
			// 
			// textBoxTop
			// 
			this.textBoxTop.Location = new System.Drawing.Point(72, 14);
			this.textBoxTop.Name = "textBoxTop";
			this.textBoxTop.Size = new System.Drawing.Size(56, 20);
			this.textBoxTop.TabIndex = 8;
			this.textBoxTop.Text = "";
			// 
			// labelTop
			// 
			this.labelTop.Location = new System.Drawing.Point(8, 16);
			this.labelTop.Name = "labelTop";
			this.labelTop.Size = new System.Drawing.Size(56, 16);
			this.labelTop.TabIndex = 7;
			this.labelTop.Text = "T&op";
			// 
			// groupBoxApplyTo
			// 
			this.groupBoxApplyTo.Controls.Add(this.radioButtonStartingThisPage);
			this.groupBoxApplyTo.Controls.Add(this.radioButtonWholeDocument);
			this.groupBoxApplyTo.Controls.Add(this.radioButtonThisPageOnly);
			this.groupBoxApplyTo.Location = new System.Drawing.Point(9, 205);
			this.groupBoxApplyTo.Name = "groupBoxApplyTo";
			this.groupBoxApplyTo.Size = new System.Drawing.Size(306, 65);
			this.groupBoxApplyTo.TabIndex = 7;
			this.groupBoxApplyTo.TabStop = false;
			this.groupBoxApplyTo.Text = "Orientation";
			// 
			// radioButtonStartingThisPage
			// 
			this.radioButtonStartingThisPage.Location = new System.Drawing.Point(173, 19);
			this.radioButtonStartingThisPage.Name = "radioButtonStartingThisPage";
			this.radioButtonStartingThisPage.Size = new System.Drawing.Size(115, 16);
			this.radioButtonStartingThisPage.TabIndex = 4;
			this.radioButtonStartingThisPage.Text = "&Starting this page";
			// 
			// radioButtonWholeDocument
			// 
			this.radioButtonWholeDocument.Location = new System.Drawing.Point(16, 40);
			this.radioButtonWholeDocument.Name = "radioButtonWholeDocument";
			this.radioButtonWholeDocument.Size = new System.Drawing.Size(115, 16);
			this.radioButtonWholeDocument.TabIndex = 3;
			this.radioButtonWholeDocument.Text = "&Whole document";
			// 
			// radioButtonThisPageOnly
			// 
			this.radioButtonThisPageOnly.Location = new System.Drawing.Point(16, 19);
			this.radioButtonThisPageOnly.Name = "radioButtonThisPageOnly";
			this.radioButtonThisPageOnly.Size = new System.Drawing.Size(104, 16);
			this.radioButtonThisPageOnly.TabIndex = 2;
			this.radioButtonThisPageOnly.Text = "T&his page only";
			// 
			// acDocSettingsTab3PageSetup
			// 
			this.Controls.Add(this.groupBoxApplyTo);
			this.Controls.Add(this.groupBoxMargins);
			this.Controls.Add(this.groupBoxOrientation);
			this.Controls.Add(this.comboBoxPaperTray);
			this.Controls.Add(this.labelPaperTray);
			this.Controls.Add(this.comboBoxPaperSize);
			this.Controls.Add(this.labelPaperSize);
			this.Name = "acDocSettingsTab3PageSetup";
			this.Size = new System.Drawing.Size(324, 278);
			this.Load += new System.EventHandler(this.acDocSettingsTab3PageSetup_Load);
			this.groupBoxOrientation.ResumeLayout(false);
			this.groupBoxMargins.ResumeLayout(false);
			this.groupBoxApplyTo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region acDocSettingsTab3PageSetup_Load
		private void acDocSettingsTab3PageSetup_Load(object sender, System.EventArgs e)
		{
			// Without an attached PDF object the controls stay empty.
			if (m_pdf == null)
				return;

			IacAttribute pAttrib = null;
			IacDocument pSuperDoc = m_pdf.Document;
			
			// get Measurement-Unit -> 0: Millimeter, 1: Inch; 2 Twip
			pAttrib = pSuperDoc.Attribute("MeasurementUnit");
			if (pAttrib == null) 
				throw new IacException("Attribute 'MeasurementUnit' not found");
			// 0 = millimetres, 1 = inches; any other value is treated as twips.
			m_measurementUnit = Convert.ToUInt16(pAttrib.Value);
			if (m_measurementUnit == 0)
				groupBoxMargins.Text = "Margins (mm)";
			else if (m_measurementUnit == 1)
				groupBoxMargins.Text = "Margins (inches)";
			else
				groupBoxMargins.Text = "Margins (twips)";

			// get current page
			m_pCurrentPage = pSuperDoc.CurrentPage;

			// get max pages
			pAttrib = pSuperDoc.Attribute("Pages");
			// Only the presence of "Pages" is checked; its value is not used here.
			if (pAttrib == null) 
				throw new IacException("Attribute 'Pages' not found");

			// Initialize paper list
			comboBoxPaperSize.Items.Clear();
			foreach (Paper item in Papers)
				comboBoxPaperSize.Items.Add(item);

			// Initialize paper tray list
			comboBoxPaperTray.Items.Clear();
			foreach (string item in PaperTrays)
				comboBoxPaperTray.Items.Add(item);

			// Initialize from page settings
			UpdateData(false);
		}
		#endregion

		#region SetAttribute
		/// <summary>
		/// Writes the attribute on the current page first, then on the other pages chosen by
		/// applyTo. Throws IacException if any page lacks the attribute, so pages already written
		/// before the failure keep the new value.
		/// </summary>
		private bool SetAttribute(int applyTo, string attribName, object attribValue)
		{
			IacAttribute pAttrib = null;
			// get attribute from original page
			pAttrib = m_pCurrentPage.Attribute(attribName);
			if (pAttrib == null) 
				throw new IacException("Attribute '" + attribName + "' not found");

			// set attribute 
			pAttrib.Value = attribValue;

			int nPageSetStart = 0;
			// For "this page only" the current page was already set above, so nothing else is
			// touched.
			if (applyTo == 0)
				return true;
			if (applyTo == 1) 
				nPageSetStart = 0;
			else if (applyTo == 2)
				nPageSetStart = m_pCurrentPage.PageNumber;

			IacDocument pSuperDoc = m_pdf.Document;
			for(; nPageSetStart < pSuperDoc.PageCount; nPageSetStart++) 
			{
				// GetPage takes a one-based page number, hence the plus one.
				IacPage pPage = pSuperDoc.GetPage(nPageSetStart + 1);
				// don't set twice for current page if set as 'apply to whole doc ...
				if(nPageSetStart == m_pCurrentPage.PageNumber - 1 )
					continue;
				pAttrib = pPage.Attribute(attribName);
				if (pAttrib == null) 
					throw new IacException("Attribute '" + attribName + "' not found");
				pAttrib.Value = attribValue;
			}
			return true;
		}
		#endregion

		#region UpdateData
		/// <summary>
		/// true copies the controls into the page attributes; false fills the controls from the
		/// current page.
		/// </summary>
		public override bool UpdateData(bool bFromControlToData)
		{
			if (bFromControlToData)			// from control to data
			{
				bool bAutoRefresh = true;

				// set new parameter
				try
				{
					// Automatic refresh is turned off while many attributes are written and
					// restored in the finally block, so the document redraws once at the end
					// instead of after every change.
					bAutoRefresh = m_pdf.Document.AutoRefresh;
					m_pdf.Document.AutoRefresh = false;
										
					// Get from which page to apply to the settings
					if (radioButtonThisPageOnly.Checked)
						m_applyTo = 0;
					else if (radioButtonWholeDocument.Checked)
						m_applyTo = 1;
					else if (radioButtonStartingThisPage.Checked)
						m_applyTo = 2;

					// paper size
					int nInt = comboBoxPaperSize.SelectedIndex + 1;
					// With nothing selected, SelectedIndex is -1, so the first entry is used
					// instead.
					if (nInt <= 0) nInt = 1;
					SetAttribute(m_applyTo, "PaperSize", nInt);

					// Orientation
					SetAttribute(m_applyTo, "Landscape", radioButtonLandscape.Checked);

					// width /length
					Paper paper;
					// nInt is one-based here, so minus one gives the list position. The width and
					// length come from the list and are written in twips, swapped when landscape
					// is chosen.
					paper = Papers[nInt - 1];
					if (radioButtonLandscape.Checked) 
					{
						SetAttribute(m_applyTo, "Width", Convert.ToInt32(IacObject.Mm102Twip(paper.PaperSize.Height)));
						SetAttribute(m_applyTo, "Length", Convert.ToInt32(IacObject.Mm102Twip(paper.PaperSize.Width)));
					}
					else 
					{
						SetAttribute(m_applyTo, "Width", Convert.ToInt32(IacObject.Mm102Twip(paper.PaperSize.Width)));
						SetAttribute(m_applyTo, "Length", Convert.ToInt32(IacObject.Mm102Twip(paper.PaperSize.Height)));
					}

					// paper tray
					nInt = comboBoxPaperTray.SelectedIndex + 1;
					if (nInt <= 0) nInt = 1;
					SetAttribute(m_applyTo, "PaperBin", nInt);

					// margins
					int nValue = int.Parse(textBoxTop.Text);
					// The value is converted to twips from the document unit: mm goes through the
					// tenth-of-mm helper, inches through the inch helper, and twips are written
					// unchanged.
					nInt = m_measurementUnit == 0 ? (int) IacObject.Mm102Twip(nValue) : m_measurementUnit == 1 ? (int) IacObject.Inch2Twip(nValue) : nValue;
					SetAttribute(m_applyTo, "TopMargin", nInt);
					nValue = int.Parse(textBoxBottom.Text);
					nInt = m_measurementUnit == 0 ? (int) IacObject.Mm102Twip(nValue) : m_measurementUnit == 1 ? (int) IacObject.Inch2Twip(nValue) : nValue;
					SetAttribute(m_applyTo, "BottomMargin", nInt);
					nValue = int.Parse(textBoxLeft.Text);
					nInt = m_measurementUnit == 0 ? (int) IacObject.Mm102Twip(nValue) : m_measurementUnit == 1 ? (int) IacObject.Inch2Twip(nValue) : nValue;
					SetAttribute(m_applyTo, "LeftMargin", nInt);
					nValue = int.Parse(textBoxRight.Text);
					nInt = m_measurementUnit == 0 ? (int) IacObject.Mm102Twip(nValue) : m_measurementUnit == 1 ? (int) IacObject.Inch2Twip(nValue) : nValue;
					SetAttribute(m_applyTo, "RightMargin", nInt);
				}
				catch(System.FormatException)
				{
					MessageBox.Show("You have entered a non numeric value in one of the margin fields");
					return false;
				}
				finally
				{
					// Runs on success and failure alike, so AutoRefresh is always returned to its
					// earlier state and the view always redraws.
					m_pdf.Document.AutoRefresh = bAutoRefresh;
					m_pdf.Refresh();
				}
			}
			else								// from data to control
			{
				IacAttribute pAttrib = null;

				pAttrib = m_pCurrentPage.Attribute("PaperSize");
				if (pAttrib == null)
					throw new IacException("Attribute 'PaperSize' not found");
				// The stored PaperSize value is one-based. A value outside the list throws instead
				// of leaving the selection unset.
				int nIdx = Convert.ToInt32(pAttrib.Value) - 1;
				if (nIdx < 0 || nIdx >= comboBoxPaperSize.Items.Count) 
					throw new IacException("The page has a paper size that cannot be shown in available list");
				comboBoxPaperSize.SelectedIndex = nIdx;

				Size paperSize = new Size(0, 0);
				Size paperSizeFlipped = new Size(0, 0);
				pAttrib = m_pCurrentPage.Attribute("Width");
				if (pAttrib == null)
					throw new IacException("Attribute 'Width' not found");
				// The page's width and length are read in twips and converted to tenths of a
				// millimetre, so they can be compared exactly with the Paper table.
				paperSize.Width = IacObject.Twip2Mm10(Convert.ToInt32(pAttrib.Value));
				pAttrib = m_pCurrentPage.Attribute("Length");
				if (pAttrib == null)
					throw new IacException("Attribute 'Length' not found");
				paperSize.Height = IacObject.Twip2Mm10(Convert.ToInt32(pAttrib.Value));
				paperSizeFlipped.Height = paperSize.Width;
				paperSizeFlipped.Width = paperSize.Height;
				int nCnt = 0;
				// The first table entry whose size matches exactly, in either direction, overrides
				// the selection made from PaperSize and sets the orientation. If nothing matches,
				// the PaperSize selection stays and neither orientation button is set here. Square
				// sizes always match as portrait.
				foreach(Paper paper in Papers) 
				{
					if (paper.PaperSize == paperSize) 
					{
						comboBoxPaperSize.SelectedIndex = nCnt;
						radioButtonPortrait.Checked = true;
						break;
					}
					else if (paper.PaperSize == paperSizeFlipped) 
					{
						comboBoxPaperSize.SelectedIndex = nCnt;
						radioButtonLandscape.Checked = true;
						break;
					}
					nCnt++;
				}
    
				// paper tray
				pAttrib = m_pCurrentPage.Attribute("PaperBin");
				if (pAttrib == null)
					throw new IacException("Attribute 'PaperBin' not found");
				// The stored PaperBin value is one-based; zero or negative values fall back to the
				// first tray.
				nCnt = Convert.ToInt32(pAttrib.Value) - 1;
				if (nCnt < 0)
					nCnt = 0;
				comboBoxPaperTray.SelectedIndex = nCnt;
       
				// margins
				pAttrib = m_pCurrentPage.Attribute("TopMargin");
				if (pAttrib == null)
					throw new IacException("Attribute 'TopMargin' not found");
				nCnt = Convert.ToInt32(pAttrib.Value);
				// Margins are stored in twips and shown in the document unit.
				textBoxTop.Text = m_measurementUnit == 0 ? IacObject.Twip2Mm10(nCnt).ToString() : m_measurementUnit == 1 ? IacObject.Twip2Inch(nCnt).ToString() : nCnt.ToString();
       
				pAttrib = m_pCurrentPage.Attribute("BottomMargin");
				if (pAttrib == null)
					throw new IacException("Attribute 'BottomMargin' not found");
				nCnt = Convert.ToInt32(pAttrib.Value);
				textBoxBottom.Text = m_measurementUnit == 0 ? IacObject.Twip2Mm10(nCnt).ToString() : m_measurementUnit == 1 ? IacObject.Twip2Inch(nCnt).ToString() : nCnt.ToString();
          
				pAttrib = m_pCurrentPage.Attribute("LeftMargin");
				if (pAttrib == null)
					throw new IacException("Attribute 'LeftMargin' not found");
				nCnt = Convert.ToInt32(pAttrib.Value);
				textBoxLeft.Text = m_measurementUnit == 0 ? IacObject.Twip2Mm10(nCnt).ToString() : m_measurementUnit == 1 ? IacObject.Twip2Inch(nCnt).ToString() : nCnt.ToString();
        
				pAttrib = m_pCurrentPage.Attribute("RightMargin");
				if (pAttrib == null)
					throw new IacException("Attribute 'RightMargin' not found");
				nCnt = Convert.ToInt32(pAttrib.Value);
				textBoxRight.Text = m_measurementUnit == 0 ? IacObject.Twip2Mm10(nCnt).ToString() : m_measurementUnit == 1 ? IacObject.Twip2Inch(nCnt).ToString() : nCnt.ToString();

				// Restores the last "apply to" choice, which is kept across loads in the static
				// field.
				if (m_applyTo == 0)
					radioButtonThisPageOnly.Checked = true;
				else if (m_applyTo == 1)
					radioButtonWholeDocument.Checked = true;
				else if (m_applyTo == 2)
					radioButtonStartingThisPage.Checked = true;
			}
			return true;
		}
		#endregion
		/// <summary>
		/// Paper class
		/// </summary>
		protected class Paper
		{
			#region public parameters
			public string PaperName;
			public Size PaperSize;
			#endregion

			#region paper constructor
			/// <summary>
			/// paperSize is in tenths of a millimetre, width by height in portrait.
			/// </summary>
			public Paper(string paperName, Size paperSize)
			{
				PaperName = paperName;
				PaperSize = paperSize;
			}
			#endregion

			#region to string
			/// <summary>
			/// The combo box shows the entry through this method.
			/// </summary>
			public override string ToString() 
			{
				return PaperName;
			}
			#endregion
		}
	}
}
