using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyritra.PDFCreator;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// This class is a control designed to select the 'GridSteps' of a printer.
	/// The printer registry keyword 'GridSteps' determines the printer driver's resolution.
	/// To keep things simpler, this control allows the user to select the number of 
	/// millimeters, inches, or twips between two ticks instead.
	/// </summary>
    [ToolboxItem(true)]
    [System.Drawing.ToolboxBitmap(typeof(acGridCtrl))]
    public class acGridCtrl : Cyritra.PDFCreator.IacGridCtrl
	{
        private Label labelIncrement;
        private Label labelUnit;
        private NumericUpDown numericUpDownIncrement;
        private ComboBox comboBoxUnit;
		#region Member variables
		uint m_increment; // Last increment value entered in the control
        bool m_alreadyInitialized = false;
		#endregion

		#region Initialization and component designer code

		/// <summary>
		/// Constructor
		/// </summary>
		public acGridCtrl()
		{
			// This call is required by the Windows.Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Required method for the Designer; do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelIncrement = new System.Windows.Forms.Label();
            this.numericUpDownIncrement = new System.Windows.Forms.NumericUpDown();
            this.labelUnit = new System.Windows.Forms.Label();
            this.comboBoxUnit = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIncrement)).BeginInit();
            this.SuspendLayout();
            // 
            // labelIncrement
            // 
            this.labelIncrement.Location = new System.Drawing.Point(9, 14);
            this.labelIncrement.Name = "labelIncrement";
            this.labelIncrement.Size = new System.Drawing.Size(65, 20);
            this.labelIncrement.TabIndex = 0;
            this.labelIncrement.Text = "Increment";
            // 
            // numericUpDownIncrement
            // 
            this.numericUpDownIncrement.Location = new System.Drawing.Point(9, 38);
            this.numericUpDownIncrement.Name = "numericUpDownIncrement";
            this.numericUpDownIncrement.Size = new System.Drawing.Size(91, 20);
            this.numericUpDownIncrement.TabIndex = 1;
            // 
            // labelUnit
            // 
            this.labelUnit.Location = new System.Drawing.Point(127, 14);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Size = new System.Drawing.Size(65, 20);
            this.labelUnit.TabIndex = 2;
            this.labelUnit.Text = "Unit";
            // 
            // comboBoxUnit
            // 
            this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnit.Location = new System.Drawing.Point(127, 38);
            this.comboBoxUnit.Name = "comboBoxUnit";
            this.comboBoxUnit.Size = new System.Drawing.Size(114, 21);
            this.comboBoxUnit.TabIndex = 3;
            // 
            // acGridCtrl
            // 
            this.Controls.Add(this.comboBoxUnit);
            this.Controls.Add(this.labelUnit);
            this.Controls.Add(this.numericUpDownIncrement);
            this.Controls.Add(this.labelIncrement);
            this.Name = "acGridCtrl";
            this.Size = new System.Drawing.Size(250, 64);
            this.Load += new System.EventHandler(this.acGridCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIncrement)).EndInit();
            this.ResumeLayout(false);

        } // InitializeComponent()
		#endregion

		#region IacGridCtrl implementation

		/// <summary>
		/// Control's read-only GridSteps property
		/// </summary>
		public override uint GridSteps
		{
			// The getter also stores the raw increment in m_increment, so the next Load puts the
			// same number back in the box.
			get
			{
				// Convert the increment/unit values to twips
				uint nGridSteps = 0;
				// Gets the value of the increment
				m_increment = Convert.ToUInt32(this.numericUpDownIncrement.Value);

				// Find which unit was selected
				int nType = this.comboBoxUnit.SelectedIndex;
				// The unit indexes follow the order of the combo items added in Load: 0 = mm, 1 =
				// inches, 2 = twips.
				if (nType == -1) nType = 2; // If nothing selected then twips will be used as default
				switch (nType)
				{
					case 0:
						// There are 1440 twips per inch and 25.4 mm per inch. Multiplying first
						// keeps integer precision. For example, 10 mm gives 144000 / 254 = 566.
						nGridSteps = (m_increment * 14400 / 254);
						break;
					case 1:
						// For example, 2 inches gives 2880 twips.
						nGridSteps = m_increment * 1440;
						break;
					case 2:
						nGridSteps = m_increment;
						break;
				}
				return nGridSteps;
			}
		}

		/// <summary>
        /// This method executes the control as a modal dialog box using the specified
        /// parent window.
        /// This will only work if the this control is directly contained in a System.Windows.Forms.Form
        /// </summary>
        /// <param name="parent">Parent form</param>
        /// <returns>'True' if the user pressed Ok and the changes need to be applied</returns>
		public override bool DoModal(Control parent)
		{
			Control form = this.Parent;

            // The dialog is the Form that directly contains this control. Any other parent returns
            // false without showing anything.
            if (form != null && form is System.Windows.Forms.Form)
            {
                if ((form as System.Windows.Forms.Form).ShowDialog(parent) == DialogResult.OK)
                    return true;
            }
			return false;
		}

		# endregion

		/// <summary>
		/// This method is called when this control is loaded in a dialog box.
		/// It is used to initialize several fields based on the values of 'm_increment'.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void acGridCtrl_Load(object sender, EventArgs e)
        {
			// Update the unit and increment boxes
			this.numericUpDownIncrement.Value = this.m_increment;

			// Run this only once
			if (!m_alreadyInitialized)
			{
				// Setup the boxes
				this.numericUpDownIncrement.Minimum = 0;
				this.numericUpDownIncrement.Maximum = System.UInt32.MaxValue;
				this.comboBoxUnit.Items.Add("Millimeters");
				this.comboBoxUnit.Items.Add("Inches");
				this.comboBoxUnit.Items.Add("Twips");
				// This matches the fallback to twips in GridSteps when nothing is selected.
				this.comboBoxUnit.SelectedIndex = 2; // Select Twips by default
				m_alreadyInitialized = true;
			}
        }
	}
}
