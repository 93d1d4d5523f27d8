/*
 * Provides the page setup tab, where the user edits paper size, paper tray, orientation, margins
 * and the page range they apply to, for the document's current page. On Load it reads the
 * document's measurement unit, fills the size and tray combo boxes from the Papers and PaperTrays
 * tables, and calls UpdateData(false) to copy the current page's attributes into the controls.
 * UpdateData(true) goes the other way: it reads the controls and writes each value through
 * SetAttribute, which sets the current page and, depending on the apply-to choice, other pages as
 * well. Paper sizes are kept in tenths of a millimetre and converted to twips for page attributes.
 * Load must have set m_pCurrentPage before either direction of UpdateData runs.
 */
namespace Cyritra.PDFCreator
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;

	/// <summary>
	/// Tab page in the document settings dialog; the dialog drives it through the UpdateData
	/// override.
	/// </summary>
	public class acDocSettingsTab3PageSetup : acDocSettingsTab
	{
		/// <summary>
		/// Pairs a display name with a size in tenths of a millimetre, width first. ToString
		/// returns the name, so the combo box shows it while the item stays a Paper.
		/// </summary>
		protected class Paper
		{
			public string PaperName;
			public Size PaperSize;
			public Paper(string paperName, Size paperSize)
			{
				PaperName = paperName;
				PaperSize = paperSize;
			}
			public override string ToString()
			{
				return PaperName;
			}
		};

		/// <summary>
		/// The position in this array is the page's PaperSize attribute minus one, in both
		/// directions, so reordering or inserting entries changes which size a stored value means.
		/// Several entries share a size (Letter, Letter Small and Note are all 2159 x 2794), and
		/// the size match in UpdateData picks the first of them.
		/// </summary>
		private Paper[] Papers = 
		{
		    // Name					Size in 1/10mm

			new Paper("Letter 8 1/2 x 11 in",new Size(2159,2794)), 
			new Paper("Letter Small 8 1/2 x 11 in",new Size(2159,2794)), 
			new Paper("Tabloid 11 x 17 in",new Size(2794,4318)), 
			new Paper("Ledger 17 x 11 in",new Size(4318,2794)), 
			new Paper("Statement 5 1/2 x 8 1/2 in",new Size(1397,2159)), 
			new Paper("Executive 7 1/4 x 10 1/2 in",new Size(1905,2667)), 
			new Paper("A3 297 x 420 mm",new Size(2970,4200)), 
			new Paper("A4 210 x 297 mm",new Size(2100,2970)), 
			new Paper("A4 Small 210 x 297 mm",new Size(2100,2970)), 
			new Paper("A5 148 x 210 mm",new Size(1480,2100)), 
			new Paper("B4 250 x 354",new Size(2500,3540)), 
			new Paper("B5 182 x 257 mm",new Size(1820,2570)), 
			new Paper("Folio 8 1/2 x 13 in",new Size(2159,3302)), 
			new Paper("Quarto 215 x 275 mm",new Size(2150,2750)), 
			new Paper("10x14 in",new Size(2540,3556)), 
			new Paper("11x17 in",new Size(2794,4318)), 
			new Paper("Note 8 1/2 x 11 in",new Size(2159,2794)), 
			new Paper("Envelope #9 3 7/8 x 8 7/8",new Size(984,2254)), 
			new Paper("Envelope #10 4 1/8 x 9 1/2",new Size(1047,2413)), 
			new Paper("Envelope #11 4 1/2 x 10 3/8",new Size(1143,2635)), 
			new Paper("Envelope #12 4 \\276 x 11",new Size(1016,2794)), 
			new Paper("Envelope #12 4 3/4 x 11",new Size(1206,2794)), 
			new Paper("Envelope #14 5 x 11 1/2",new Size(1270,2921)), 
			new Paper("C size sheet (17 x 22 in.)",new Size(4318,5588)), 
			new Paper("D size sheet (22 x 34 in.)",new Size(5588,8636)), 
			new Paper("E size sheet (34 x 44 in.)",new Size(8636,11176)), 
			new Paper("Envelope DL 110 x 220mm",new Size(1100,2200)), 
			new Paper("Envelope C5 162 x 229 mm",new Size(1620,2290)), 
			new Paper("Envelope C3  324 x 458 mm",new Size(3240,4580)), 
			new Paper("Envelope C4  229 x 324 mm",new Size(2290,3240)), 
			new Paper("Envelope C6  114 x 162 mm",new Size(1140,1620)), 
			new Paper("Envelope C65 114 x 229 mm",new Size(1140,2290)), 
			new Paper("Envelope B4  250 x 353 mm",new Size(2500,3530)), 
			new Paper("Envelope B5  176 x 250 mm",new Size(1760,2500)), 
			new Paper("Envelope B6  176 x 125 mm",new Size(1760,1250)), 
			new Paper("Envelope 110 x 230 mm",new Size(1100,2300)), 
			new Paper("Envelope Monarch 3.875 x 7.5 in",new Size(984,1905)), 
			new Paper("6 3/4 Envelope 3 5/8 x 6 1/2 in",new Size(920,1651)), 
			new Paper("US Std Fanfold 14 7/8 x 11 in",new Size(3778,2794)), 
			new Paper("German Std Fanfold 8 1/2 x 12 in",new Size(2159,3048)), 
			new Paper("German Legal Fanfold 8 1/2 x 13 in",new Size(2159,3302)), 
			new Paper("B4 (ISO) 250 x 353 mm",new Size(2500,3530)), 
			new Paper("Japanese Postcard 100 x 148 mm",new Size(1000,1480)), 
			new Paper("9 x 11 in",new Size(2286,2794)), 
			new Paper("10 x 11 in",new Size(2540,2794)), 
			new Paper("15 x 11 in",new Size(3810,2794)), 
			new Paper("Envelope Invite 220 x 220 mm",new Size(2200,2200)), 
			new Paper("A1 841 x 594 mm",new Size(8410,5940)), 
			new Paper("A0 1189 x 841 mm",new Size(11890,8410)), 
			new Paper("Letter Extra 9 \\275 x 12 in",new Size(2286,3048)), 
			new Paper("Legal Extra 9 \\275 x 15 in",new Size(2286,3810)), 
			new Paper("Tabloid Extra 11.69 x 18 in",new Size(2969,4572)), 
			new Paper("A4 Extra 9.27 x 12.69 in",new Size(2355,3223)), 
			new Paper("Letter Transverse 8 \\275 x 11 in",new Size(2032,2794)), 
			new Paper("Letter Extra Transverse 9\\275 x 12 in",new Size(2286,3048)), 
			new Paper("SuperA/SuperA/A4 227 x 356 mm",new Size(2270,3560)), 
			new Paper("SuperB/SuperB/A3 305 x 487 mm",new Size(3050,4870)), 
			new Paper("Letter Plus 8.5 x 12.69 in",new Size(2159,3223)), 
			new Paper("A4 Plus 210 x 330 mm",new Size(2100,3300)), 
			new Paper("A5 Transverse 148 x 210 mm",new Size(1480,2100)), 
			new Paper("B5 (JIS) Transverse 182 x 257 mm",new Size(1820,2570)), 
			new Paper("A3 Extra 322 x 445 mm",new Size(3220,4450)), 
			new Paper("A5 Extra 174 x 235 mm",new Size(1740,2350)), 
			new Paper("B (ISO) Extra 201 x 276 mm",new Size(2010,2760)), 
			new Paper("A2 420 x 594 mm",new Size(4200,5940)), 
			new Paper("A3 Transverse 297 x 420 mm",new Size(2970,4200)), 
			new Paper("A3 Extra Transverse 322 x 445 mm",new Size(3220,4450))
		};

		/// <summary>
		/// As with Papers, the position here plus one is the value written to and read from the
		/// PaperBin attribute.
		/// </summary>
		private string[] PaperTrays = 
		{
			"Printer Default","Upper","Only one","Lower","Middle","Manual","Envelope","Envelope Manual",
			"Auto","Tractor","Small Format","Large Format","Large Capacity",
			"(TRAY_12)","(TRAY_13)","Cassette","Form Source"
		};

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

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Page whose values are shown and edited. It is set in Load and stays null if Load
		/// returned early.
		/// </summary>
		private IacPage m_pCurrentPage = null;
		/// <summary>
		/// Chooses how margin text is converted. Load overwrites it from the document's
		/// MeasurementUnit attribute.
		/// </summary>
		private IacUnitOfMeasure m_measurementUnit = IacUnitOfMeasure.Millimeters;
		/// <summary>
		/// Static, so the apply-to choice is shared by every instance and is remembered the next
		/// time the tab is shown. 0 means this page only, 1 the whole document and 2 starting at
		/// this page.
		/// </summary>
		static private int m_applyTo = 0;

		public acDocSettingsTab3PageSetup()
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
				if(components != null)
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
			System.Resources.ResourceManager resources = new  System.Resources.ResourceManager(typeof(acDocSettingsTab3PageSetup)); 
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
			this.groupBoxApplyTo.Text = "Apply to";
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

		/// <summary>
		/// Loads the lists and the current page's values. It throws IacException if the document
		/// lacks the attributes it needs.
		/// </summary>
		private void acDocSettingsTab3PageSetup_Load(object sender, System.EventArgs e)
		{
			// Without a document, nothing is loaded and m_pCurrentPage stays null.
			if(m_pdf == null)
			{
				return;
			}
			
			IacAttribute attrib = null;
			IacDocument pDoc = m_pdf.Document;
			//
			// get the measurement unit to use for margins;  0 (default) is mm*10, 1 is inch, otherwise twips
			//
			attrib = pDoc.Attribute("MeasurementUnit");
			if(attrib == null)
			{
				throw new IacException("Attribute 'MeasurementUnit' not found");
			}
			// The attribute value goes through UInt16 before the enum cast. Any value other than
			// Millimeters or Inches falls through to the twips caption below.
			m_measurementUnit = (IacUnitOfMeasure)Convert.ToUInt16(attrib.Value);
			if(m_measurementUnit == IacUnitOfMeasure.Millimeters)
			{
				this.groupBoxMargins.Text = "Margins (mm)";
			}
			else if(m_measurementUnit == IacUnitOfMeasure.Inches)
			{
				this.groupBoxMargins.Text = "Margins (inches)";
			}
			else
			{
                this.groupBoxMargins.Text = "Margins (twips)";
			}

			
			m_pCurrentPage = pDoc.CurrentPage;
			
			// Only the presence of Pages is checked; its value is not used here.
			attrib = pDoc.Attribute("Pages");
			if(attrib == null)
			{
				throw new IacException("Attribute 'Pages' not found");
			}
						
			// 
			// load paper size combo box
			//
			this.comboBoxPaperSize.Items.Clear();
			foreach(Paper p in Papers)
			{
				this.comboBoxPaperSize.Items.Add(p);
			}

			//
			// load paper tray combo box
			//
			this.comboBoxPaperTray.Items.Clear();
			foreach(String s in PaperTrays)
			{
				this.comboBoxPaperTray.Items.Add(s);
			}

			// The lists must be filled first, because UpdateData(false) selects items by index and
			// checks indexes against Items.Count.
			UpdateData(false);
		}

		// Function to set and attribute in the current page, or for all the pages
		// (in the range of pages)
		private bool SetAttribute(int applyTo, string attribName, object attribValue)
		{
			IacAttribute attrib = m_pCurrentPage.Attribute(attribName);
			if(attrib == null)
			{
				throw new IacException("Attribute '" + attribName + "' not found");
			}

			attrib.Value = attribValue;

			int iPage = 0;
			//
			// ApplyTo page 0 - only set the first page in the page range
			//          or 1 - apply to all pages
			//          or 2 - apply to current page and following
			if(applyTo == 0)
			{
				// do not apply to other pages, so just return
				return true;
			}
			else if(applyTo == 1)
			{
				// start with the first page
				iPage = 0;
			}
			else if(applyTo == 2)
			{
				// start with the current page
				iPage = m_pCurrentPage.PageNumber;
			}

			IacDocument pDoc = m_pdf.Document;
			while(iPage < pDoc.PageCount)
			{
				IacPage pPage = pDoc.GetPage(iPage+1);
				// if the index is not the same as the first page in range, do
				if(iPage != m_pCurrentPage.PageNumber-1)
				{
					attrib = pPage.Attribute(attribName);
					if(attrib == null)
					{
						throw new IacException("Attribute '" + attribName + "' not found");
					}
					attrib.Value = attribValue;
				}
				
				iPage++;
			}
            
			// Returns true on every path that completes; a missing attribute throws instead.
			return true;
		}

		/// <summary>
		/// With true, it copies the controls into page attributes and returns false if a margin
		/// field is not an integer. With false, it copies the current page into the controls.
		/// </summary>
		public override bool UpdateData(bool bFromControlToData)
		{
			if(bFromControlToData)
			{
				// Sync Controls to data
				bool bRefresh = true;
				try
				{
					// avoid flicker, disable refresh
					bRefresh = m_pdf.Document.AutoRefresh;
					m_pdf.Document.AutoRefresh = false;

					// If no button is checked, m_applyTo keeps its previous value.
					if(radioButtonThisPageOnly.Checked)
						m_applyTo = 0;
					else if(radioButtonWholeDocument.Checked)
						m_applyTo = 1;
					else if(radioButtonStartingThisPage.Checked)
						m_applyTo = 2;

					// SelectedIndex is -1 when nothing is selected. That gives 0 here, which is
					// raised to 1, the first paper.
					int paperSize = this.comboBoxPaperSize.SelectedIndex+1;
					if(paperSize <= 0)
						paperSize = 1;

					SetAttribute(m_applyTo, "PaperSize", paperSize);

					bool isLandscape = this.radioButtonLandscape.Checked;
					SetAttribute(m_applyTo, "Landscape", isLandscape );

					Paper paper = Papers[paperSize-1];

					// Table sizes are portrait, so landscape writes them crosswise. For example A4
					// (2100 x 2970) in landscape gets Width from 2970 and Length from 2100 tenths
					// of a millimetre, each converted to twips.
					if (isLandscape)
					{
						// swap
						SetAttribute(m_applyTo, "Width", IacObject.Mm102Twip(paper.PaperSize.Height));
						SetAttribute(m_applyTo, "Length", IacObject.Mm102Twip(paper.PaperSize.Width));
					}
					else
					{
						SetAttribute(m_applyTo, "Width", IacObject.Mm102Twip(paper.PaperSize.Width));
						SetAttribute(m_applyTo, "Length", IacObject.Mm102Twip(paper.PaperSize.Height));
					}

					// Same clamp as the paper size: no selection writes bin 1.
					int paperBin = this.comboBoxPaperTray.SelectedIndex+1;
					if(paperBin <= 0)
						paperBin = 1;

					SetAttribute(m_applyTo, "PaperBin", paperBin);

					// Int32.Parse throws FormatException on empty or non-numeric text. Everything
					// written before the failing field, such as paper size, orientation, tray and
					// any earlier margins, stays set.
					int margin = Int32.Parse(this.textBoxTop.Text);
					// Millimeters is read as tenths of a millimetre and Inches as inches. Any
					// other unit is taken as twips unchanged.
					if(m_measurementUnit == IacUnitOfMeasure.Millimeters)
						margin = IacObject.Mm102Twip(margin);
					else if(m_measurementUnit == IacUnitOfMeasure.Inches)
						margin = IacObject.Inch2Twip(margin);

					SetAttribute(m_applyTo, "TopMargin", margin);

					margin = Int32.Parse(this.textBoxBottom.Text);
					if(m_measurementUnit == IacUnitOfMeasure.Millimeters)
						margin = IacObject.Mm102Twip(margin);
					else if(m_measurementUnit == IacUnitOfMeasure.Inches)
						margin = IacObject.Inch2Twip(margin);

					SetAttribute(m_applyTo, "BottomMargin", margin);

					margin = Int32.Parse(this.textBoxLeft.Text);
					if(m_measurementUnit == IacUnitOfMeasure.Millimeters)
						margin = IacObject.Mm102Twip(margin);
					else if(m_measurementUnit == IacUnitOfMeasure.Inches)
						margin = IacObject.Inch2Twip(margin);

					SetAttribute(m_applyTo, "LeftMargin", margin);

					margin = Int32.Parse(this.textBoxRight.Text);
					if(m_measurementUnit == IacUnitOfMeasure.Millimeters)
						margin = IacObject.Mm102Twip(margin);
					else if(m_measurementUnit == IacUnitOfMeasure.Inches)
						margin = IacObject.Inch2Twip(margin);
					
					SetAttribute(m_applyTo, "RightMargin", margin);
				}
				catch(FormatException)
				{
					MessageBox.Show("You have entered a non numeric value in one of the margin fields");
					return false;
				}
				finally
				{
					// Runs on success and on failure, so AutoRefresh is always restored and the
					// view is redrawn once.
					m_pdf.Document.AutoRefresh = bRefresh;
					m_pdf.Refresh();
				}
			}
			else
			{
				IacAttribute attrib = null;
				//
				// paper size
				//
				attrib = m_pCurrentPage.Attribute("PaperSize");
				if(attrib == null)
				{
					throw new IacException("Attribute 'PaperSize' not found");
				}

				// PaperSize is 1-based. A value outside the list throws rather than showing the
				// wrong paper.
				int index = Convert.ToInt32(attrib.Value) - 1;
				if(index < 0 || (index >=  this.comboBoxPaperSize.Items.Count))
				{
					throw new IacException("The page has a paper size that cannot be shown in available list");
				}

				this.comboBoxPaperSize.SelectedIndex = index;
			
				//
				// update the paper orientation
				//

				Size portraitSize = new Size(0,0);
				// Width and Length are converted from twips to tenths of a millimetre, so they can
				// be compared directly with the Paper table.
				Size landscapeSize = new Size(0,0);

				//
				// Get absolute width and height
				//
				attrib = m_pCurrentPage.Attribute("Width");
				if(attrib == null)
				{
					throw new IacException("Attribute 'Width' not found");
				}
				portraitSize.Width = IacObject.Twip2Mm10(Convert.ToInt32(attrib.Value));
			
				attrib = m_pCurrentPage.Attribute("Length");
				if(attrib == null)
				{
					throw new IacException("Attribute 'Length' not found");
				}
				portraitSize.Height = IacObject.Twip2Mm10(Convert.ToInt32(attrib.Value));
			
				//
				// calculate the landscape value by swapping the width and height
				//
				landscapeSize.Height = portraitSize.Width;
				landscapeSize.Width = portraitSize.Height;

				// note that since there might be multiple standard paper size of a given size
				// in the list (i.e. A4 landscape and A4 portrait, you could find a matching
				// size for either and not the actual paper size; so you might already be setting 
				// the right index of the
				// data (from the m_pCurrentPage["PaperSize"]
				index = 0;
				// Overrides the selection made from PaperSize with the first table entry whose
				// size matches the page in either orientation. Each entry is checked for portrait
				// before landscape. Example: a page measuring 2970 x 2100 tenths of a millimetre
				// first matches "A4 210 x 297 mm" crosswise, so A4 and Landscape are selected,
				// even if PaperSize named "A4 Small". If no entry matches, the PaperSize selection
				// stays and neither orientation button is changed.
				foreach(Paper p in Papers)
				{
					if (p.PaperSize == portraitSize)
					{
						this.comboBoxPaperSize.SelectedIndex = index;
						this.radioButtonPortrait.Checked = true;
						break;
					}
					else if (p.PaperSize == landscapeSize)
					{
						this.comboBoxPaperSize.SelectedIndex = index;
						this.radioButtonLandscape.Checked = true;
						break;
					}
					
					index++;
				}

				attrib = m_pCurrentPage.Attribute("PaperBin");
				if(attrib == null)
				{
					throw new IacException("Attribute 'PaperBin' not found");
				}

				// PaperBin is a 1-based index into PaperTrays. Values of 0 or below, or past the end
				// of the list, show the first entry.
				index = Convert.ToInt32(attrib.Value) - 1;
				if(index < 0 || index >= this.comboBoxPaperTray.Items.Count)
				{
					index = 0;
				}
				this.comboBoxPaperTray.SelectedIndex = index;

				//
				// update the margins
				//
				attrib = m_pCurrentPage.Attribute("TopMargin");
				if(attrib == null)
				{
					throw new IacException("Attribute 'TopMargin' not found");
				}
				// The margin is shown in the current unit, the reverse of the conversion used when
				// saving. Twips are shown unchanged.
				int margin = Convert.ToInt32(attrib.Value);
				this.textBoxTop.Text = 
					m_measurementUnit == IacUnitOfMeasure.Millimeters ? IacObject.Twip2Mm10(margin).ToString():
					m_measurementUnit == IacUnitOfMeasure.Inches ? IacObject.Twip2Inch(margin).ToString():
					margin.ToString();

				attrib = m_pCurrentPage.Attribute("BottomMargin");
				if(attrib == null)
				{
					throw new IacException("Attribute 'BottomMargin' not found");
				}
				margin = Convert.ToInt32(attrib.Value);
				this.textBoxBottom.Text = 
					m_measurementUnit == IacUnitOfMeasure.Millimeters ? IacObject.Twip2Mm10(margin).ToString():
					m_measurementUnit == IacUnitOfMeasure.Inches ? IacObject.Twip2Inch(margin).ToString():
					margin.ToString();

				attrib = m_pCurrentPage.Attribute("LeftMargin");
				if(attrib == null)
				{
					throw new IacException("Attribute 'LeftMargin' not found");
				}
				margin = Convert.ToInt32(attrib.Value);
				this.textBoxLeft.Text = 
					m_measurementUnit == IacUnitOfMeasure.Millimeters ? IacObject.Twip2Mm10(margin).ToString():
					m_measurementUnit == IacUnitOfMeasure.Inches ? IacObject.Twip2Inch(margin).ToString():
					margin.ToString();

				attrib = m_pCurrentPage.Attribute("RightMargin");
				if(attrib == null)
				{
					throw new IacException("Attribute 'RightMargin' not found");
				}
				margin = Convert.ToInt32(attrib.Value);
				this.textBoxRight.Text = 
					m_measurementUnit == IacUnitOfMeasure.Millimeters ? IacObject.Twip2Mm10(margin).ToString():
					m_measurementUnit == IacUnitOfMeasure.Inches ? IacObject.Twip2Inch(margin).ToString():
					margin.ToString();

				// Restores the shared apply-to choice. Values other than 0, 1 or 2 leave the
				// buttons as they are.
				if(m_applyTo == 0)
					radioButtonThisPageOnly.Checked = true;
				else if(m_applyTo == 1)
					radioButtonWholeDocument.Checked = true;
				else if(m_applyTo == 2)
					radioButtonStartingThisPage.Checked = true;
			}

			return true;
		}


	}
}
