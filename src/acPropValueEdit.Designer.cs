using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Am = Cyritra.PDFCreator;

namespace Cyritra.PDFCreator
{
    public class acPropValueEdit : acPropValue
    {
        private const uint AO_READ_ONLY = 2u;

        private string m_dataSource = "";
        private string m_dataTableOrView = "";

        public enum EditTypeEnum
        {
            EditTypeInteger,
            EditTypeReal,
            EditTypeText,
            EditTypeFile,
            EditTypeDatabaseField,
            EditTypeStringArray,
        }

        private EditTypeEnum m_editType;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.NumericUpDown numericUpDownEdit;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxEdit;

        public acPropValueEdit()
            : base()
        {
            InitializeComponent();

            // Hook up the events
            this.timerUpdateData.Tick += new System.EventHandler(this.timerUpdateData_Tick);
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

        public EditTypeEnum EditType
        {
            get
            {
                return m_editType;
            }
            set
            {
                m_editType = value;
            }
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxEdit = new System.Windows.Forms.TextBox();
            this.numericUpDownEdit = new System.Windows.Forms.NumericUpDown();
            this.buttonBrowse = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // labelContents
            // 
            this.labelContents.Name = "labelContents";
            // 
            // textBoxEdit
            // 
            this.textBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEdit.Location = new System.Drawing.Point(1, 1);
            this.textBoxEdit.Multiline = true;
            this.textBoxEdit.Name = "textBoxEdit";
            this.textBoxEdit.Size = new System.Drawing.Size(277, 234);
            this.textBoxEdit.TabIndex = 0;
            this.textBoxEdit.Text = "";
            this.textBoxEdit.TextChanged += new System.EventHandler(this.textBoxEdit_TextChanged);
            // 
            // numericUpDownEdit
            // 
            this.numericUpDownEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownEdit.Location = new System.Drawing.Point(1, 1);
            this.numericUpDownEdit.Name = "numericUpDownEdit";
            this.numericUpDownEdit.Size = new System.Drawing.Size(111, 24);
            this.numericUpDownEdit.TabIndex = 1;
            this.numericUpDownEdit.ThousandsSeparator = true;
            this.numericUpDownEdit.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.numericUpDownEdit.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.numericUpDownEdit.ValueChanged += new System.EventHandler(this.numericUpDownEdit_ValueChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Location = new System.Drawing.Point(197, 199);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(81, 29);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // acPropValueEdit
            // 
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.numericUpDownEdit);
            this.Controls.Add(this.textBoxEdit);
            this.Name = "acPropValueEdit";
            this.Size = new System.Drawing.Size(278, 235);
            this.Load += new System.EventHandler(this.acPropValueEdit_Load);
            this.Controls.SetChildIndex(this.textBoxEdit, 0);
            this.Controls.SetChildIndex(this.numericUpDownEdit, 0);
            this.Controls.SetChildIndex(this.buttonBrowse, 0);
            this.Controls.SetChildIndex(this.labelContents, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEdit)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Implement abstract and can't-touch-this methods
        public override bool UpdateData(bool bFromControlToData)
        {
            timerUpdateData.Stop();

            if(bFromControlToData)
            {
                //
                // The user has made a selection.
                // Get the new value from the double/combo/checkbox box.
                // Then assign it to the attribute in question.
                // 
                // Controls -> Data ->set(attrib)
                //
                m_bDirty = true;
                switch (m_editType)
                {
                    case EditTypeEnum.EditTypeInteger:
                    case EditTypeEnum.EditTypeReal:
                        m_value = numericUpDownEdit.Value;
                        break;
                    case EditTypeEnum.EditTypeText:
                    case EditTypeEnum.EditTypeFile:
                    case EditTypeEnum.EditTypeDatabaseField:
                        m_value = textBoxEdit.Text;
                        timerUpdateData.Start();
                        return true;
                    case EditTypeEnum.EditTypeStringArray:
                        m_value = GetStringArrayFromString(textBoxEdit.Text);
                        timerUpdateData.Start();
                        return true;
                }

                // Then, assign it to the current attribute
                if (!SetAttribValue(false))
                {
                    return false;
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
                
                // Attrib returned? Convert and prepare the user controls for editing
                m_bInternalUpdate = true;
                switch (m_editType)
                {
                    case EditTypeEnum.EditTypeInteger:
                        if (m_value != null)
                        {
                            numericUpDownEdit.Value = Convert.ToInt16(m_value);
                        }
                        else
                        {
                            numericUpDownEdit.Value = 0;
                        }
                        break;
                    case EditTypeEnum.EditTypeReal:
                        if (m_value != null)
                        {
                            numericUpDownEdit.Value = Convert.ToDecimal(m_value);
                        }
                        else
                        {
                            numericUpDownEdit.Value = 0;
                        }
                        break;
                    case EditTypeEnum.EditTypeText:
                    case EditTypeEnum.EditTypeFile:
                    case EditTypeEnum.EditTypeDatabaseField:
                        if (m_value != null)
                        {
                            textBoxEdit.Text = m_value.ToString();
                        }
                        else
                        {
                            textBoxEdit.Text = "";
                        }
                        break;
                    case EditTypeEnum.EditTypeStringArray:
                        textBoxEdit.Text = "";
                        if (m_value != null)
                        {
                            string[] strArray = m_value as string[];
                            if (strArray != null)
                            {
                                textBoxEdit.Text = GetStringFromStringArray(strArray);
                            }
                        }
                        break;
                }

                m_bInternalUpdate = false;
            }

            return true;
        }
        #endregion

        #region Coding pave textures
        private void acPropValueEdit_Load(object sender, System.EventArgs e)
        {
            switch (m_editType)
            {
                case Am.acPropValueEdit.EditTypeEnum.EditTypeInteger:
                    {
                        textBoxEdit.Enabled = false;
                        textBoxEdit.Visible = false;

                        buttonBrowse.Enabled = false;
                        buttonBrowse.Visible = false;

                        numericUpDownEdit.Enabled = true;
                        numericUpDownEdit.Visible = true;
                        numericUpDownEdit.DecimalPlaces = 0;
                        break;
                    }
                case Am.acPropValueEdit.EditTypeEnum.EditTypeReal:
                    {
                        textBoxEdit.Enabled = false;
                        textBoxEdit.Visible = false;

                        buttonBrowse.Enabled = false;
                        buttonBrowse.Visible = false;

                        numericUpDownEdit.Enabled = true;
                        numericUpDownEdit.Visible = true;
                        numericUpDownEdit.DecimalPlaces = 2;
                        break;
                    }
                case Am.acPropValueEdit.EditTypeEnum.EditTypeText:
                case Am.acPropValueEdit.EditTypeEnum.EditTypeStringArray:
                    {
                        buttonBrowse.Enabled = false;
                        buttonBrowse.Visible = false;

                        numericUpDownEdit.Enabled = false;
                        numericUpDownEdit.Visible = false;

                        textBoxEdit.Enabled = true;
                        textBoxEdit.Visible = true;
                        break;
                    }
                case Am.acPropValueEdit.EditTypeEnum.EditTypeFile:
                case Am.acPropValueEdit.EditTypeEnum.EditTypeDatabaseField:
                    {
                        numericUpDownEdit.Enabled = false;
                        numericUpDownEdit.Visible = false;

                        buttonBrowse.Enabled = true;
                        buttonBrowse.Visible = true;

                        Size sizeTextBox = textBoxEdit.Size;
                        sizeTextBox.Height = (this.buttonBrowse.Top - 4);
                        textBoxEdit.Size = sizeTextBox;

                        textBoxEdit.Enabled = true;
                        textBoxEdit.Visible = true;

                        if (m_editType == Am.acPropValueEdit.EditTypeEnum.EditTypeDatabaseField)
                        {
                            Object obj;
                            IacAttribute attrib;
                            // Load the current Datasource
                            attrib = m_document.AttributeByName("DataSource");
                            if (attrib != null)
                            {
                                obj = attrib.Value;
                                if (obj != null)
                                {
                                    m_dataSource = obj.ToString();
                                }
                            }
                            // Load the current DataTableOrView
                            attrib = m_document.AttributeByName("DataTableOrView");
                            if (attrib != null)
                            {
                                obj = attrib.Value;
                                if (obj != null)
                                {
                                    m_dataTableOrView = obj.ToString();
                                }
                            }

                            if (m_dataSource.Length == 0 || m_dataTableOrView.Length == 0)
                            {
                                buttonBrowse.Enabled = false;
                            }
                        }
                        break;
                    }
            }

            // Update the control accoring to attribute
            this.DisableControlsIfReadOnlyAttribute();
            if ((m_attribute.Options & AO_READ_ONLY) != 0)
            {
                // Even though it's readonly, we've updated the txtbox contents and made them visible so make sure to disable the entry
                textBoxEdit.Enabled = true;

                textBoxEdit.ReadOnly = true;
            }
        }

        private void timerUpdateData_Tick(object sender, System.EventArgs e)
        {
            timerUpdateData.Stop();
            SetAttribValue(false);
        }

        private void textBoxEdit_TextChanged(object sender, System.EventArgs e)
        {
            if (!m_bInternalUpdate)
            {
                UpdateData(true);
            }
        }

        private void numericUpDownEdit_ValueChanged(object sender, System.EventArgs e)
        {
            if (!m_bInternalUpdate)
            {
                UpdateData(true);
            }
        }

        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            // For both Database field and File, we allow the user to browse some kind of file
            if (m_editType == Am.acPropValueEdit.EditTypeEnum.EditTypeFile)
            {
                OpenFileDialog filDialog = new OpenFileDialog();

                filDialog.Filter = "All files (*.*)|*.*";
                filDialog.FilterIndex = 1;
                filDialog.RestoreDirectory = true;

                if (filDialog.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxEdit.Text = filDialog.FileName;
                }
            }
            else if (m_editType == Am.acPropValueEdit.EditTypeEnum.EditTypeDatabaseField)
            {
                MessageBox.Show("alex, insert database field lookup code here");
            }
        }
        #endregion
        #region Helper functions
        private string[] GetStringArrayFromString(string str)
        {
            return str.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
        }
        private string GetStringFromStringArray(string[] strArray)
        {
            return string.Join(System.Environment.NewLine, strArray);
        }
        #endregion
    }
}
