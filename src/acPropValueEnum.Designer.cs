using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using Am = Cyritra.PDFCreator;

namespace Cyritra.PDFCreator
{
	public class acPropValueEnum : acPropValue
	{
        private System.Windows.Forms.NumericUpDown numericUpDownEnumValue;
        private StringsLinkedList m_strings;
        private RadioButton radioButtonDummy;
        private bool m_bEnumR4;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public acPropValueEnum()
            : base()
		{
			InitializeComponent();
		}

        public bool EnumR4
        {
            get
            {
                return m_bEnumR4;
            }
            set
            {
                m_bEnumR4 = value;
            }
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
            this.numericUpDownEnumValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownEnumValue.Location = new System.Drawing.Point(7, 3);
            this.numericUpDownEnumValue.Name = "numericUpDownEnumValue";
            this.numericUpDownEnumValue.Size = new System.Drawing.Size(57, 23);
            this.numericUpDownEnumValue.TabIndex = 1;
            this.numericUpDownEnumValue.ValueChanged += new System.EventHandler(this.numericUpDownEnumValue_ValueChanged);
            // 
            // radioButtonDummy
            // 
            this.radioButtonDummy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.Controls.SetChildIndex(this.numericUpDownEnumValue, 0);
            this.Controls.SetChildIndex(this.radioButtonDummy, 0);
            this.Controls.SetChildIndex(this.labelContents, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEnumValue)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        #region Implement abstract and can't-touch-this methods
        public override bool UpdateData(bool bFromControlToData)
        {
            if (bFromControlToData)
            {
                // The user has made a selection.
                // Get the new value from the double/combo/checkbox box.
                // Then assign it to the attribute in question.
                // 
                // Controls -> Data ->set(attrib)
                //
                m_bDirty = true;
                object objVal = null;
                if (GetRadioChecked(out objVal))
                {
                    m_value = Convert.ToInt32(objVal);
                    if (!SetAttribValue(false))
                    {
                        return false;
                    }
                }

                m_bDirty = false;

            }
            else
            {
                if (!GetAttribValue())
                {
                    return false;
                }

                // We have the attrib value, now we need to 
                // update the checked/etc for each of the controls.


                //Attrib returned? Convert and prepare the user controls for editing
                m_bInternalUpdate = true;
                if (SetRadioChecked(m_value, false) == false)
                {
                    if (!m_bEnumR4)
                    {
                        // Although setting it to 0 locks us into users that used an enum variable as a bool
                        // it also guarantees that we don't have out of bounds assertions
                        numericUpDownEnumValue.Value = 0;
                    }
                    else
                    {
                        numericUpDownEnumValue.Value = System.Convert.ToDecimal(m_value);
                    }
                }
                else
                {
                    numericUpDownEnumValue.Value = System.Convert.ToDecimal(m_value);
                }
                m_bInternalUpdate = false;
            }

            return true;
        }
        #endregion

        #region Coding pave textures
        private void acPropValueEnum_Load(object sender, System.EventArgs e)
        {
            ParseEnumsIntoStringsArray();

            // Programmatically add controls to the tabpage
            if (m_strings != null)
            {
                StringsLinkedList pos = m_strings;

                RadioButton rBtn = null;
                RadioButton rProtoBtn = this.radioButtonDummy;

                decimal nMin = 0, nMax = 0;
                while (pos != null && pos.theString != null)
                {
                    rBtn = new RadioButton();

                    rBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
                    rBtn.Enabled = true;
                    rBtn.Visible = true;
                    rBtn.Location = new System.Drawing.Point(7, rProtoBtn.Bottom + 2);
                    rBtn.Size = rProtoBtn.Size;
                    rBtn.TabIndex = ((int)(rProtoBtn.TabIndex + 1));
                    rBtn.Name = "radio" + pos.theEnumVal.ToString();
                    rBtn.Text = pos.theString;
                    rBtn.Tag = pos.theEnumVal;

                    nMin = nMin > pos.theEnumVal ? pos.theEnumVal : nMin;
                    nMax = nMax < pos.theEnumVal ? pos.theEnumVal : nMax;

                    // Hook up the events
                    rBtn.Click += new System.EventHandler(this.radioButtonAnyRadioBtn_Click);

                    // Add the new control to this page
                    this.Controls.Add(rBtn);

                    // Prepare for the next iteration
                    pos = pos.next;
                    rProtoBtn = rBtn;
                }

                numericUpDownEnumValue.Minimum = nMin;
                numericUpDownEnumValue.Maximum = nMax;

                this.Controls.Remove(this.radioButtonDummy);
                this.radioButtonDummy = null;
            }

            DisableControlsIfReadOnlyAttribute();

            if (m_bEnumR4)
            {
                numericUpDownEnumValue.DecimalPlaces = 4;
            }
            else
            {
                numericUpDownEnumValue.DecimalPlaces = 0;
            }
        }

        private bool ParseEnumsIntoStringsArray()
        {
            String att_val = m_attribute.Values;
            if (att_val.Length == 0)
            {
                return false;
            }

            m_strings = StringsLinkedList.ParseEnumsStringIntoStringsLinkedList(att_val);
            if (m_strings == null)
            {
                return false;
            }
            return true;
        }

        private void radioButtonAnyRadioBtn_Click(object sender, System.EventArgs e)
        {
            // Find which one was clicked
            // Update the other one
            RadioButton rb = (System.Windows.Forms.RadioButton)sender;
            m_bInternalUpdate = true;
            this.numericUpDownEnumValue.Value = System.Convert.ToDecimal(rb.Tag);
            m_bInternalUpdate = false;
            UpdateData(true);
        }

        private void numericUpDownEnumValue_ValueChanged(object sender, System.EventArgs e)
        {
            if (m_bInternalUpdate)
            {
                return;
            }

            if (SetRadioChecked(numericUpDownEnumValue.Value, true) == false)
            {
                if (m_bEnumR4)
                {
                    m_value = numericUpDownEnumValue.Value;
                    if (!SetAttribValue(false))
                    {
                        return;
                    }
                    m_bDirty = false;
                    return;
                }
            }
            else
            {
                SetRadioChecked(numericUpDownEnumValue.Value, false);
                UpdateData(true);
            }
        }

        private bool SetRadioChecked(object val, bool bOnlyTestIfPossible)
        {
            bool bRet = false;

            foreach (Control c in this.Controls)
            {
                if (c.Name.StartsWith("radio"))
                {
                    RadioButton rBtn = (RadioButton)c;
                    rBtn.Checked = false;
                    if (Convert.ToDecimal(rBtn.Tag) == Convert.ToDecimal(val))
                    {
                        if (!bOnlyTestIfPossible)
                        {
                            rBtn.Checked = true;
                        }
                        bRet = true;
                        break;
                    }
                }
            }

            return bRet;
        }

        private bool GetRadioChecked(out object val)
        {
            val = null;
            foreach (Control c in this.Controls)
            {
                if (c.Name.StartsWith("radio"))
                {
                    RadioButton rBtn = (RadioButton)c;
                    if (rBtn.Checked)
                    {
                        val = rBtn.Tag;
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
	}
}
