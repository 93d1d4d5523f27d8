namespace Cyritra.PDFCreator
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Property editor for enumerated attributes. One radio button is built per value listed in the
	/// attribute's Values string, and a numeric box shows the raw value.
	/// </summary>
	public class acPropValueEnum : acPropValue
	{
		private NumericUpDown numericUpDownEnumValue;
		private RadioButton radioButtonDummy;
		private StringsLinkedList m_strings = null;
		
		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public acPropValueEnum()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// When set, the numeric box shows four decimals and accepts values with no matching radio
		/// button.
		/// </summary>
		private bool m_bEnumR4 = false;
		public bool EnumR4{
			get{return m_bEnumR4;}
			set{m_bEnumR4=value;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		#region "InitializeComponents"
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.numericUpDownEnumValue = new System.Windows.Forms.NumericUpDown();
			this.radioButtonDummy = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEnumValue)).BeginInit();
			this.SuspendLayout();
						// 
						// labelContents
						// 
			this.labelContents.Location = new System.Drawing.Point(1, 3);
			this.labelContents.Name = "labelContents";
			this.labelContents.Size = new System.Drawing.Size(280, 234);

			// 
			// numericUpDownEnumValue
			// 
			this.numericUpDownEnumValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownEnumValue.Location = new System.Drawing.Point(7, 3);
			this.numericUpDownEnumValue.Name = "numericUpDownEnumValue";
			this.numericUpDownEnumValue.Size = new System.Drawing.Size(57, 23);
			this.numericUpDownEnumValue.TabIndex = 1;
			this.numericUpDownEnumValue.ValueChanged += new System.EventHandler(this.numericUpDownEnumValue_ValueChanged);
			// 
			// radioButtonDummy
			// 
			this.radioButtonDummy.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonDummy.Enabled = false;
			this.radioButtonDummy.Location = new System.Drawing.Point(7, 11);
			this.radioButtonDummy.Name = "radioButtonDummy";
			this.radioButtonDummy.Size = new System.Drawing.Size(259, 18);
			this.radioButtonDummy.TabIndex = 2;
			this.radioButtonDummy.Text = "radioButton1";
			this.radioButtonDummy.Visible = false;
			// 
			// acPropValueEnum
			// 
			this.Controls.Add(this.radioButtonDummy);
			this.Controls.Add(this.numericUpDownEnumValue);
			this.Name = "acPropValueEnum";
			this.Size = new System.Drawing.Size(276, 235);
			this.Load += new System.EventHandler(this.acPropValueEnum_Load);
			this.Controls.SetChildIndex(numericUpDownEnumValue, 0);
			this.Controls.SetChildIndex(radioButtonDummy, 0);
			this.Controls.SetChildIndex(labelContents, 0);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEnumValue)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		public override bool UpdateData(bool bFromControlToData)
		{
			if(bFromControlToData)
			{	// take the value from the control
				m_bDirty = true;

				object val = null;
				if(GetRadioChecked(out val))
				{
					// Nothing is written when no radio button is checked, yet the flag is still
					// cleared.
					m_value = System.Convert.ToInt32(val);

					if(!SetAttribValue(false))
						return false;
				}

				m_bDirty = false;
			}
			else
			{	// load the value into the control

				if(!GetAttribValue())
					return false;
				
				m_bInternalUpdate = true;
				if(!SetRadioChecked(m_value, false))
				{
					if(!m_bEnumR4)
					{
						// With EnumR4 off, a stored value with no matching button is shown as 0.
						numericUpDownEnumValue.Value = 0;
					}
					else
					{
						numericUpDownEnumValue.Value = System.Convert.ToDecimal(m_value);
					}
				}
				else
					numericUpDownEnumValue.Value = System.Convert.ToDecimal(m_value);
				m_bInternalUpdate = false;
			}
			
			return true;
		}

		private void acPropValueEnum_Load(object sender, System.EventArgs e)
		{
			// Parse the attribute's values to obtain the different enums and their associated meaning
			ParseEnumsIntoStringsArray();

			// Create a RadioButton for each of these enums and align them below the numericUpDown
			if(m_strings != null)
			{
				StringsLinkedList strings = m_strings;
				// The hidden placeholder gives the first button its position, size and tab index.
				RadioButton radioButton = null, radioButtonLast = radioButtonDummy;
				// Both start at 0, so the range always includes 0. Values 3..7 give a range of
				// 0..7.
				decimal minValue = 0, maxValue = 0;
				while(strings != null && strings.theString != null)
				{
					radioButton = new RadioButton();
					radioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
					radioButton.Enabled = true;
					radioButton.Visible = true;
					radioButton.Location = new System.Drawing.Point(7, radioButtonLast.Bottom + 2);
					radioButton.Size = radioButtonLast.Size;
					radioButton.TabIndex = radioButtonLast.TabIndex + 1;
					// SetRadioChecked and GetRadioChecked find buttons by the "radio" name prefix.
					radioButton.Name = "radio" + strings.theEnumVal.ToString();
					radioButton.Text = strings.theString;
					radioButton.Tag = strings.theEnumVal;
					minValue = (minValue>strings.theEnumVal)?strings.theEnumVal:minValue;
					maxValue = (maxValue<strings.theEnumVal)?strings.theEnumVal:maxValue;

					radioButton.Click += new System.EventHandler(this.radioButtonAnyRadioBtn_Click);

					this.Controls.Add(radioButton);
					strings = strings.next;
					
					radioButtonLast = radioButton;
				}
				numericUpDownEnumValue.Minimum = minValue;
				numericUpDownEnumValue.Maximum = maxValue;
				// Removed so later scans by name meet only the generated buttons.
				this.Controls.Remove(radioButtonDummy);	// No need for this one anymore
				radioButtonDummy = null;
			}

			DisableControlsIfReadOnlyAttribute();
			if(m_bEnumR4)
				numericUpDownEnumValue.DecimalPlaces = 4;
			else
				numericUpDownEnumValue.DecimalPlaces = 0;
		}

		private bool ParseEnumsIntoStringsArray()
		{
			string strEnums = m_attribute.Values;
			if(strEnums.Length == 0)
				return false;
				
			m_strings = StringsLinkedList.ParseEnumsStringIntoStringsLinkedList(strEnums);
			
			if(m_strings == null)
				return false;	// some error occurred
			return true;
		}

		private void radioButtonAnyRadioBtn_Click(object sender, System.EventArgs e)
		{
			RadioButton radioButton = (RadioButton)sender;
			//Update the numeric up down but internally (meaning that it shouldn't raise the event handler code
			m_bInternalUpdate = true;
			// Setting Value raises ValueChanged, which the guard makes return early.
			numericUpDownEnumValue.Value = System.Convert.ToDecimal(radioButton.Tag);
			m_bInternalUpdate = false;

			// Update the actual attribute to the new value (non-dirty situation)
			UpdateData(true);
		}

		private void numericUpDownEnumValue_ValueChanged(object sender, System.EventArgs e)
		{
			if(m_bInternalUpdate)
				return;
			// First pass only tests for a match, with no check state changed.
			if(!SetRadioChecked(numericUpDownEnumValue.Value, true))	// only check if possible
			{
				if(m_bEnumR4)
				{
					m_value = numericUpDownEnumValue.Value;
					if(!SetAttribValue(false))
						return;

					// Set only after a successful write. On failure m_bDirty keeps its earlier
					// value.
					m_bDirty = false;
				}
			}
			else
			{
				// Only update value if we find a corresponding radiobutton exists
				SetRadioChecked(numericUpDownEnumValue.Value, false);
				UpdateData(true);
			}
		}

		private bool SetRadioChecked(object val, bool bOnlyTestIfPossible)
		{
			bool bRC = false;
			foreach(Control c in this.Controls)
			{
				if(c.Name.StartsWith("radio"))
				{
					RadioButton rb = (RadioButton)c;
					// Each button is unchecked before its Tag is compared, and the loop stops at
					// the first match. This holds even when bOnlyTestIfPossible is set.
					rb.Checked = false;
					// Compared as decimals, so an integer tag and the numeric box's decimal value
					// can match.
					if(System.Convert.ToDecimal(rb.Tag) == System.Convert.ToDecimal(val))
					{
						if(!bOnlyTestIfPossible)
							rb.Checked = true;
						bRC = true;	// we found the property value
						break;
					}
				}
				
			}
			return bRC;
		}

		private bool GetRadioChecked(out object val)
		{
			// Use the "Tag" proprety to obtain the value, note that only one radiobutton can be checked at a time...
			val = null;
			foreach(Control c in this.Controls)
			{
				if(c.Name.StartsWith("radio"))
				{
					RadioButton rb = (RadioButton)c;
					if(rb.Checked)
					{
						val = rb.Tag;
						return true;
					}
				}
				
			}
			return false;
		}

	}
}
