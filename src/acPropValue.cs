/*
 * Base Windows Forms editor that moves one attribute value between a document object and a
 * control. GetAttribValue copies the attribute's value into Value, and SetAttribValue writes Value
 * back, refreshes the object and applies it to the multiple selection. Derived editors override
 * UpdateData to drive these two calls in either direction. When focus leaves with m_bDirty set,
 * the pending value is written back. SetAttribValue calls methods on Object without checking it
 * for null, and on Document too unless bRefreshOnly is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Base control for editing the value of an object attribute.
	/// </summary>
    [ToolboxItem(false)]
	public class acPropValue : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Has a 2000 ms interval; this class never starts it, and the Leave handler stops it.
		/// </summary>
		protected System.Windows.Forms.Timer timerUpdateData;

		public acPropValue()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// The editor disposes a disposable value it holds, unless the attribute still
				// holds that same object: the document owns it then.
				if (m_value != null && (m_attribute == null || !object.ReferenceEquals(m_value, m_attribute.Value)))
				{
					System.IDisposable disposableValue = m_value as System.IDisposable;
					if (disposableValue != null)
						disposableValue.Dispose();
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
			this.components = new System.ComponentModel.Container();
			this.labelContents = new System.Windows.Forms.Label();
			this.timerUpdateData = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// labelContents
			// 
			this.labelContents.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			// 
			// acPropValue
			// 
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
			set { this.m_propertiesCtrl = value; }
		}

		/// <summary>
		/// When loading from the attribute, this fills the label with debug text, but the designer
		/// leaves that label hidden and disabled; writing to the attribute does nothing here and
		/// still returns true.
		/// </summary>
		public virtual bool UpdateData(bool bFromControlToData)
		{
			if (!bFromControlToData)
			{
				this.GetAttribValue();				
				labelContents.Text = "object name = ";
				if((m_object != null) && (m_object.Name != null))
					labelContents.Text+= m_object.Name + "\n";	//DBG
				if((m_attribute != null) && (m_attribute.Name != null))
					labelContents.Text+= "\n" + m_attribute.Name + " = ";	//DBG
				if (m_value != null)
                    labelContents.Text += m_value.ToString();				//DBG
			}
			return true;
		}

		public bool GetAttribValue()
		{
			if(m_attribute == null)
				return false;

			// Value only holds the attribute's object, so Dispose must check whether the two are
			// the same.
			this.Value = m_attribute.Value;
			return true;
		}

		public bool SetAttribValue(bool bRefreshOnly)
		{
			if (m_attribute == null)
				return false;

            object objValue = this.Value;
			
            // With bRefreshOnly true, the attribute and the selection are left unchanged and only
            // the object is refreshed.
            if (!bRefreshOnly)
            {
                m_attribute.Value = objValue;
            }

			// Need to refresh the object
			m_object.Refresh();

            if (!bRefreshOnly)
            {
                // The same value is passed on, by attribute name, to the other selected objects.
                m_document.SetAttributeForMultipleSelection(m_attribute.Name, objValue, true);
            }

			return true;
		}

        /// <summary>
        /// Requires Attribute to be set. The acAttribReadOnly option marks it read-only; every child
        /// control, the label included, is disabled.
        /// </summary>
        protected void DisableControlsIfReadOnlyAttribute()
        {
            uint nOptions = m_attribute.Options;
            if ((nOptions & (uint)AcAttribOptions.acAttribReadOnly) != 0)
            {
                foreach (System.Windows.Forms.Control oControl in this.Controls)
                {
                    oControl.Enabled = false;
                }
            }
        }

		private void acPropValue_Leave(object sender, System.EventArgs e)
		{
			this.timerUpdateData.Stop();
			if(m_bDirty)
			{
				// The result is ignored and m_bDirty is cleared anyway, so a write that failed for
				// lack of an attribute is not retried on a later Leave.
				if(!SetAttribValue(false))
				{
				}
				m_bDirty = false;
			}
		}

		public IacDocument Document
		{
			get { return m_document; }
			set { m_document = value; }
		}

		public IacObject Object
		{
			get { return m_object; }
			set { m_object = value; }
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

		protected IacDocument m_document = null;
		protected IacObject m_object = null;
		protected IacAttribute m_attribute = null;
		protected object m_value = null;
		/// <summary>
		/// Derived editors set this while loading the value into their controls, so their change
		/// handlers don't write it straight back.
		/// </summary>
		protected bool m_bInternalUpdate = false;
		protected bool m_bDirty = false;
		protected System.Windows.Forms.Label labelContents;
		protected acPropertiesCtrl m_propertiesCtrl = null;

        private void acPropValue_Disposed(object sender, EventArgs e)
        {
            this.m_propertiesCtrl = null;
        }
	}
}
