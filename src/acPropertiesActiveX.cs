using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Cyritra.PDFCreator;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Base control for editing the value of an object's attribute.
	/// </summary>
    [ToolboxItem(false)]
    public class acPropValue : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;
        protected IacDocument m_document = null;
        protected IacObject m_object = null;
        protected IacAttribute m_attribute = null;
        protected object m_value = null;

        protected System.Windows.Forms.Timer timerUpdateData;
        protected System.Windows.Forms.Label labelContents;
        protected bool m_bInternalUpdate = false;
        protected bool m_bDirty = false;

        protected acPropertiesCtrl  m_propertiesCtrl = null;

		public acPropValue()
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
                if (components != null)
                {
                    components.Dispose();
                }
                // The held value is disposed with the panel when it implements IDisposable.
                if (m_value != null)
                {
                    IDisposable obj = m_value as IDisposable;
                    if (obj != null)
                        obj.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.labelContents = new System.Windows.Forms.Label();
            this.timerUpdateData = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelContents
            // 
            this.labelContents.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right;
            this.labelContents.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelContents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelContents.Enabled = false;
            this.labelContents.Location = new System.Drawing.Point(0, 0);
            this.labelContents.Name = "labelContents";
            this.labelContents.Size = new System.Drawing.Size(328, 272);
            this.labelContents.TabIndex = 0;
            this.labelContents.Visible = false;
            // 
            // timerUpdateData
            // 
            this.timerUpdateData.Interval = 2000;

            this.Controls.Add(this.labelContents);
            this.Name = "acPropValue";
            this.Size = new System.Drawing.Size(328, 272);
            this.Leave += new System.EventHandler(this.acPropValue_Leave);
            this.ResumeLayout(false);
            this.Disposed += new System.EventHandler(this.acPropValue_Disposed);
        }
		#endregion

        public acPropertiesCtrl PropertiesCtrl
        {
            set { m_propertiesCtrl = value; }
        }

		public virtual bool UpdateData( bool bFromControlToData )
		{
			// The base panel only reads. Control-to-data does nothing here and always reports
			// success.
			if ( !bFromControlToData )
			{
				GetAttribValue();
				labelContents.Text = "object name = ";

                if (m_object != null && m_object.Name != null)
                    labelContents.Text += m_object.Name + "\n";

                if (m_attribute != null && m_attribute.Name != null)
                    labelContents.Text += "\n" + m_attribute.Name + " = ";

                if (m_value != null)
                    labelContents.Text += m_value.ToString();
            }
			return true;
		}

        public bool GetAttribValue()
        {
            if (m_attribute == null)
                return false;

            this.Value = m_attribute.Value;

            return true;
        }

        public bool SetAttribValue(bool bRefreshOnly)
        {
            if (m_attribute == null)
                return false;

            object value = this.Value;
            
            // With bRefreshOnly the object is only redrawn. Nothing is written or propagated to
            // the selection.
            if (!bRefreshOnly)
               	m_attribute.Value = value;

			// When an attribute is set, Object and Document must be set too, or these calls throw.
			m_object.Refresh();

            if (!bRefreshOnly)
            {
                string name = m_attribute.Name;

                // Applies the same value by attribute name to every selected object, not just this
                // one.
                m_document.SetAttributeForMultipleSelection(name, value, true);
            }

			return true;
        }

        private void acPropValue_Leave(object sender, System.EventArgs e)
        {
            // Stops the timer so it cannot fire after focus has left the panel.
            this.timerUpdateData.Stop();

            if (m_bDirty)
            {
                SetAttribValue(false);
                m_bDirty = false;
            }
        }


        public IacDocument Document
        {
            get { return m_document; }
            set{ m_document = value; }
        }

        public IacObject Object
        {
            get { return m_object; }
            set{ m_object = value; }
        }

        public IacAttribute Attribute
        {
            get { return m_attribute; }
            set { m_attribute = value; }
        }

        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Requires Attribute to be set before the control loads, because it is read without a null
        /// check.
        /// </summary>
        protected void DisableControlsIfReadOnlyAttribute()
        {
            // 2 is the read-only property option
            if ((m_attribute.Options & 2u) != 0)
            {
                // This disables every child control, the hidden label included.
                foreach (Control ctrl in this.Controls)
                    ctrl.Enabled = false;
            }
        }

        private void acPropValue_Disposed(object sender, EventArgs e)
        {
            // Drops the reference to the properties control once this panel is disposed.
            m_propertiesCtrl = null;
        }

    }

    public class acPropValueBool : acPropValue
    {
        private System.Windows.Forms.CheckBox checkBoxTrue;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public acPropValueBool()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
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
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxTrue = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelContents
            // 
            this.labelContents.Location = new System.Drawing.Point(2, 0);
            this.labelContents.Name = "labelContents";
            // 
            // checkBoxTrue
            // 
            this.checkBoxTrue.Location = new System.Drawing.Point(7, 5);
            this.checkBoxTrue.Name = "checkBoxTrue";
            this.checkBoxTrue.TabIndex = 1;
            this.checkBoxTrue.Text = "True";
            this.checkBoxTrue.CheckedChanged += new System.EventHandler(this.checkBoxTrue_CheckedChanged);
            // 
            // acPropValueBool
            // 
            this.Controls.Add(this.checkBoxTrue);
            this.Name = "acPropValueBool";
			this.Size = new System.Drawing.Size( 278, 235 );
			this.Load += new System.EventHandler(this.acPropValueBool_Load);
            this.Controls.SetChildIndex(this.checkBoxTrue, 0);
            this.Controls.SetChildIndex(this.labelContents, 0);
            this.ResumeLayout(false);
        }
        #endregion
        
        public override bool UpdateData(bool bFromControlToData)
        {
            if (bFromControlToData)
            {
                // Dirty is set before the write and cleared only on success. If the write fails,
                // the flag stays set and leaving the panel tries again.
                m_bDirty = true;
                m_value = checkBoxTrue.Checked;

                if (!SetAttribValue(false))
                    return false;

                m_bDirty = false;
            }
            else
            {
                if (!GetAttribValue())
                    return false;

                // Suppresses CheckedChanged while the checkbox is loaded from the attribute.
                // Without it, every refresh would write the value straight back and push it to the
                // whole selection.
                m_bInternalUpdate = true;
                // A null value shows as unchecked, and a string such as "True" is parsed. A value
                // that cannot be converted throws.
                checkBoxTrue.Checked = Convert.ToBoolean(m_value);
                m_bInternalUpdate = false;
            }

            return true;
        }

        private void acPropValueBool_Load(object sender, EventArgs e)
        {
            DisableControlsIfReadOnlyAttribute();
        }

        private void checkBoxTrue_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_bInternalUpdate)
            {
                UpdateData(true); // right now ignore the return code

            }
        }

    }
}
