/*
 * A property-page control that edits one attribute value as an integer, a real number, free text,
 * a file path, a database field name or a newline-separated list of strings. The load handler
 * chooses which of the numeric box, multiline text box and browse button are shown from EditType,
 * so that type must be set before the control loads. UpdateData(false) copies the attribute into
 * the controls with m_bInternalUpdate raised, so the change handlers do not write it back.
 * UpdateData(true) copies the controls into m_value. Numeric values go to the document at once,
 * while text-like values wait for timerUpdateData to tick.
 */
namespace Cyritra.PDFCreator
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class acPropValueEdit : acPropValue
	{
		private NumericUpDown numericUpDownEdit;
		private Button buttonBrowse;

		public enum EditTypeEnum
		{
			EditTypeInteger,
			EditTypeReal,
			EditTypeText,
			EditTypeFile,
			EditTypeDatabaseField,
			EditTypeStringArray
		}

		EditTypeEnum m_editType = EditTypeEnum.EditTypeInteger;
		private TextBox textBoxEdit;

		string m_dataSource = "";
		string m_dataTableOrView = "";

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public acPropValueEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The timer is declared in the base class. Its Tick performs the delayed document
			// write that UpdateData(true) schedules for text-like edit types.
			timerUpdateData.Tick += new EventHandler(timerUpdateData_Tick);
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

		/// <summary>
		/// Read by the load handler to lay out the controls and by UpdateData to choose how m_value
		/// is read and shown. Changing it after load does not redo the layout.
		/// </summary>
		public EditTypeEnum EditType
		{
			get{return m_editType;}
			set{m_editType = value;}
		}

		#region Component Designer generated code
		#region "InitializeComponents"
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

			this.textBoxEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right;
			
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
			this.numericUpDownEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownEdit.Location = new System.Drawing.Point(1, 1);
			this.numericUpDownEdit.Name = "numericUpDownEdit";
			this.numericUpDownEdit.Size = new System.Drawing.Size(111, 24);
			this.numericUpDownEdit.TabIndex = 1;
			this.numericUpDownEdit.ThousandsSeparator = true;
			this.numericUpDownEdit.Minimum = decimal.MinValue;
			this.numericUpDownEdit.Maximum = decimal.MaxValue;
			this.numericUpDownEdit.ValueChanged += new System.EventHandler(this.numericUpDownEdit_ValueChanged);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right);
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
			this.Controls.SetChildIndex(textBoxEdit, 0);
			this.Controls.SetChildIndex(numericUpDownEdit, 0);
			this.Controls.SetChildIndex(buttonBrowse, 0);
			this.Controls.SetChildIndex(labelContents, 0);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEdit)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		public override bool UpdateData(bool bFromControlToData)
		{	
			// Stopping first means every call restarts the delay. While typing, each TextChanged
			// stops and restarts the timer, so only the pause after the last keystroke reaches
			// SetAttribValue. A load also cancels a write still pending from earlier typing.
			timerUpdateData.Stop();
			if(bFromControlToData)
			{	
				// take the value from the control

				m_bDirty = true;

				switch(m_editType)
				{
					// Integer and real both store the numeric box's decimal. They differ only in
					// the DecimalPlaces set at load: 0 for integer, 2 for real.
					case EditTypeEnum.EditTypeInteger:
						m_value = numericUpDownEdit.Value;
						break;
					case EditTypeEnum.EditTypeReal:
						m_value = numericUpDownEdit.Value;
						break;
					case EditTypeEnum.EditTypeText:
					case EditTypeEnum.EditTypeFile:
					case EditTypeEnum.EditTypeDatabaseField:
						m_value = textBoxEdit.Text;
						// Returns with m_bDirty still true. The document is written later by
						// timerUpdateData_Tick, not here.
						timerUpdateData.Start();
						return true;
					case EditTypeEnum.EditTypeStringArray:
						// Splits on Environment.NewLine with StringSplitOptions.None, so empty
						// lines are kept. On Windows, "a\r\nb\r\n" gives {"a", "b", ""}.
						m_value = GetStringArrayFromString(textBoxEdit.Text);
						timerUpdateData.Start();
						return true;
				}

				// apply the value to the document

				if(!SetAttribValue(false))
					return false;

				m_bDirty = false;
			}
			else
			{	// load the value into the control
				
				if(!GetAttribValue())
					return false;
				
				// Keeps the control assignments below from firing TextChanged or ValueChanged back
				// into UpdateData(true).
				m_bInternalUpdate = true;
				switch(m_editType)
				{	
					case EditTypeEnum.EditTypeInteger:
						if(m_value != null)
							numericUpDownEdit.Value = System.Convert.ToInt32(m_value);
						else
							numericUpDownEdit.Value = 0;
						break;
					case EditTypeEnum.EditTypeReal:
						if(m_value != null)
							numericUpDownEdit.Value = System.Convert.ToDecimal(m_value);
						else
							numericUpDownEdit.Value = 0;
						break;
					case EditTypeEnum.EditTypeText:
					case EditTypeEnum.EditTypeFile:
					case EditTypeEnum.EditTypeDatabaseField:
						if(m_value != null)
							textBoxEdit.Text = m_value.ToString();
						else
							textBoxEdit.Text = "";
						break;
					case EditTypeEnum.EditTypeStringArray:
						textBoxEdit.Text = "";
						// The box is cleared first, so a null or non-string[] value shows as empty
						// text.
						if(m_value != null && m_value is string[])
							textBoxEdit.Text = GetStringFromStringArray((string[])m_value);
						break;
				}
				m_bInternalUpdate = false;
			}
			
			return true;
		}

		private void acPropValueEdit_Load(object sender, System.EventArgs e)
		{
			switch(m_editType)
			{
				case EditTypeEnum.EditTypeInteger:
					textBoxEdit.Enabled = false;
					textBoxEdit.Visible = false;				
					buttonBrowse.Enabled = false;
					buttonBrowse.Visible = false;
					numericUpDownEdit.Enabled = true;
					numericUpDownEdit.Visible = true;
					numericUpDownEdit.DecimalPlaces = 0;
					break;
				case EditTypeEnum.EditTypeReal:
					textBoxEdit.Enabled = false;
					textBoxEdit.Visible = false;				
					buttonBrowse.Enabled = false;
					buttonBrowse.Visible = false;
					numericUpDownEdit.Enabled = true;
					numericUpDownEdit.Visible = true;
					numericUpDownEdit.DecimalPlaces = 2;
					break;
				case EditTypeEnum.EditTypeText:
				case EditTypeEnum.EditTypeStringArray:
					buttonBrowse.Enabled = false;
					buttonBrowse.Visible = false;
					numericUpDownEdit.Enabled = false;
					numericUpDownEdit.Visible = false;
					textBoxEdit.Enabled = true;
					textBoxEdit.Visible = true;
					break;
				case EditTypeEnum.EditTypeFile:
				case EditTypeEnum.EditTypeDatabaseField:
					numericUpDownEdit.Enabled = false;
					numericUpDownEdit.Visible = false;
					buttonBrowse.Enabled = true;
					buttonBrowse.Visible = true;

					// Shortens the text box to end 4 pixels above the browse button. With the
					// designer layout, the button's top of 199 gives a height of 195.
					Size size;
					size = textBoxEdit.Size;
					size.Height = buttonBrowse.Top - 4;
					textBoxEdit.Size = size;
					textBoxEdit.Enabled = true;
					textBoxEdit.Visible = true;
	
					if(m_editType == EditTypeEnum.EditTypeDatabaseField)
					{
						// read the data source and the data table attribute values if possible
						IacAttribute attrib;
						
						// Both attributes are read from the document object. Browse stays enabled
						// only when both are found and non-empty.
						attrib = ((IacObject)m_document).AttributeByName("DataSource");
						if(attrib != null)
						{
							object val = attrib.Value;
							if(val != null)
								m_dataSource = val.ToString();
						}
						attrib = ((IacObject)m_document).AttributeByName("DataTableOrView");
						if(attrib != null)
						{
							object val =  attrib.Value;
							if(val != null)
								m_dataTableOrView = val.ToString();
						}
						if(m_dataSource.Length == 0 || m_dataTableOrView.Length == 0)
							buttonBrowse.Enabled = false;
					}
					break;
			}
			DisableControlsIfReadOnlyAttribute();

			// Comes after DisableControlsIfReadOnlyAttribute, so these settings are the last ones
			// applied to the text box.
			uint uOptions = m_attribute.Options;	// Use attribute options
			if ((uOptions & (uint)AcAttribOptions.acAttribReadOnly) != 0)
			{
				this.textBoxEdit.Enabled = true;	// Need this to read some information but don't allow to change it
				this.textBoxEdit.ReadOnly = true;
			}
	
		}

		private void timerUpdateData_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each scheduled write run once, until the next edit starts the
			// timer again.
			timerUpdateData.Stop();
			if(!SetAttribValue(false))
			{
			}
		}

		private void textBoxEdit_TextChanged(object sender, System.EventArgs e)
		{
			// Only user edits reach UpdateData(true). Loads raise m_bInternalUpdate around their
			// control assignments.
			if(!m_bInternalUpdate)
			{
				UpdateData(true);
			}
		}

		private void numericUpDownEdit_ValueChanged(object sender, System.EventArgs e)
		{
			if(!m_bInternalUpdate)
			{
				UpdateData(true);
			}
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			if(m_editType == EditTypeEnum.EditTypeFile)
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Filter = "All files (*.*)|*.*";
				openFileDialog.FilterIndex = 1;
				openFileDialog.RestoreDirectory = true;

				if(openFileDialog.ShowDialog() == DialogResult.OK)
				{
					// Setting Text raises TextChanged, which schedules the write through
					// UpdateData(true) just as typing does.
					textBoxEdit.Text = openFileDialog.FileName;
				}
				openFileDialog.Dispose();
			}
			else if(m_editType == EditTypeEnum.EditTypeDatabaseField)
			{
				MessageBox.Show("dana, insert database field lookup code here");
			}

		}

		private string[] GetStringArrayFromString(string str)
		{
			// Split a string delimited by characters and return the values in an array
			return str.Split(new string[]{System.Environment.NewLine}, System.StringSplitOptions.None);
		}

		private string GetStringFromStringArray(string[] strArray)
		{	// Create a string from a string[] with newlines
			// The inverse of GetStringArrayFromString: joining with NewLine restores the text that
			// the split came from.
			return string.Join(System.Environment.NewLine, strArray);
		}
	}
}
