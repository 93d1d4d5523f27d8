using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Define a grid control
	/// </summary>
	/// <remarks>
	/// It is used to dispay the GridStepX and GridStepY of a grid.
	/// 
	/// 
	/// </remarks>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(acGridCtrl))]
	public class acGridCtrl : IacGridCtrl
	{

		#region Control Definition

		private System.Windows.Forms.Label		labelIncrement;
		private System.Windows.Forms.Label		labelUnit;

		private System.Windows.Forms.NumericUpDown	numericUpDownIncrement;
		private System.Windows.Forms.ComboBox	comboBoxUnit;

		#endregion



		#region Private data
		private uint			m_gridSteps				= 0;	// In twips
		private bool			m_alreadyInitialized	= false;

		#endregion
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public acGridCtrl()
		{
			// set up this control's display
			InitializeComponent();
		}
		#endregion



		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			labelIncrement = new Label();
			numericUpDownIncrement = new System.Windows.Forms.NumericUpDown();
			labelUnit = new Label();
			comboBoxUnit = new ComboBox();
			((System.ComponentModel.ISupportInitialize)( numericUpDownIncrement )).BeginInit();
			SuspendLayout();
			// 
			// labelIncrement
			// 
			labelIncrement.Location = new System.Drawing.Point(9, 14);
			labelIncrement.Name = "labelIncrement";
			labelIncrement.Size = new System.Drawing.Size(65, 20);
			labelIncrement.TabIndex = 0;
			labelIncrement.Text = "Increment";
			// 
			// numericUpDownIncrement
			// 
			numericUpDownIncrement.Location = new System.Drawing.Point(9, 38);
			numericUpDownIncrement.Name = "numericUpDownIncrement";
			numericUpDownIncrement.Size = new System.Drawing.Size(91, 20);
			numericUpDownIncrement.TabIndex = 1;
			// 
			// labelUnit
			// 
			labelUnit.Location = new System.Drawing.Point(127, 14);
			labelUnit.Name = "labelUnit";
			labelUnit.Size = new System.Drawing.Size(65, 20);
			labelUnit.TabIndex = 2;
			labelUnit.Text = "Unit";
			// 
			// comboBoxUnit
			// 
			comboBoxUnit.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxUnit.Location = new System.Drawing.Point(127, 38);
			comboBoxUnit.Name = "comboBoxUnit";
			comboBoxUnit.Size = new System.Drawing.Size(114, 21);
			comboBoxUnit.TabIndex = 3;
			// 
			// this
			// 
			Controls.Add(comboBoxUnit);
			Controls.Add(labelUnit);
			Controls.Add(numericUpDownIncrement);
			Controls.Add(labelIncrement);
			Name = "acGridCtrl";
			Size = new System.Drawing.Size(250, 64);
			Load += new System.EventHandler(this.acGridCtrl_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownIncrement)).EndInit();
			ResumeLayout(false);
		}
		#endregion
		#region Public Methods


		/// <summary>
		/// Gets the number of twips if grid setps.
		/// </summary>
		public override uint GridSteps
		{
			get 
			{ 
				uint		retVal = 0;

				m_gridSteps = Convert.ToUInt32(numericUpDownIncrement.Value);

				int	index = comboBoxUnit.SelectedIndex;
				// No selection is treated as twips, the default unit.
				if (index == -1)
					index = 2;

				switch ( index ) 
				{
					case 2:
						retVal = m_gridSteps;		// Twips value
						break;
					case 0:		// Millimeters
						// 1 inch = 1440 twips = 25.4 mm, so twips = mm * 14400 / 254, truncated:
						// 10 mm gives 144000 / 254 = 566. The product fits in a uint only up to
						// 298261 mm.
						retVal = (m_gridSteps * 14400) / 254;
						break;
					case 1:
						retVal = m_gridSteps * 1440;
						break;
				}

				return retVal;
			}
		}



		/// <summary>
		/// Show this control as a modal dialog box.
		/// </summary>
		/// <param name="parent">Parent window that will be disabled.</param>
		/// <remarks>Enables a Modal box with the return value being either Ok or Cancel</remarks>
		public override bool DoModal(Control parent)
		{
			// Shows the hosting form, not this control; returns false when the direct parent is
			// not a Form or the result is not OK.
			Control	parentControl = this.Parent;
			if (parentControl != null)
			{
				if (parentControl is Form)
				{
					Form	theParent = parentControl as Form;
					if (theParent.ShowDialog(parent) == DialogResult.OK)
						return true;
				}
			}
			return false;
		}
		#endregion

		#region Events
		private void acGridCtrl_Load(object sender, System.EventArgs e) 
		{
			// On the first Load m_gridSteps is 0, inside the default range, so setting Value
			// before the range is widened below cannot throw.
			numericUpDownIncrement.Value = m_gridSteps;

			if ( !m_alreadyInitialized ) 
			{
				// First time only
				numericUpDownIncrement.Minimum  = 0;
				numericUpDownIncrement.Maximum = uint.MaxValue;

				// Item order fixes the indices GridSteps switches on: 0 millimeters, 1 inches, 2
				// twips.
				comboBoxUnit.Items.Add("Millimeters");
				comboBoxUnit.Items.Add("Inches");
				comboBoxUnit.Items.Add("Twips");
				comboBoxUnit.SelectedIndex = 2;					// Twips by default

				m_alreadyInitialized = true;
			}
		}
		#endregion

	}
}
