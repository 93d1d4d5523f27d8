using System;
using System.ComponentModel;
using System.Drawing;
using Cyritra.PDFCreator;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Check box editor for boolean attributes.
	/// </summary>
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
			this.Size = new System.Drawing.Size(278, 235);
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
				// Set before the write so a failed write stays dirty and is retried when focus
				// leaves.
				this.m_bDirty = true;
				m_value = checkBoxTrue.Checked;
				if (!this.SetAttribValue(false))
					return false;
				this.m_bDirty = false;
			}
			 else
			 {
				 if(!this.GetAttribValue())
					return false;
				// Stops CheckedChanged from writing the freshly read value straight back.
				this.m_bInternalUpdate = true;
				// A null value shows as unchecked.
				checkBoxTrue.Checked =  Convert.ToBoolean(m_value);
				this.m_bInternalUpdate = false;
			 }
		 	
			return true;
		 }

		private void acPropValueBool_Load(object sender, System.EventArgs e)
		{
			// Attribute must be assigned before the control loads.
			this.DisableControlsIfReadOnlyAttribute();
		}

		private void checkBoxTrue_CheckedChanged(object sender, System.EventArgs e)
		{			
			if (!this.m_bInternalUpdate)
			{
				this.UpdateData(true);
			}		
		}
	}
}
