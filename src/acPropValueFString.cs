using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Summary description for acPropValueFString.
	/// </summary>
	public class acPropValueFString : acPropValue
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
	    private System.ComponentModel.Container components = null ;

		private IacTextEdit textEdit;


		public acPropValueFString()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			timerUpdateData.Tick+=new EventHandler(timerUpdateData_Tick);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// labelContents
			// 
			this.labelContents.Location = new System.Drawing.Point(2, 0);
			this.labelContents.Name = "labelContents";
			// 
			// acPropValueFString
			// 
			this.Name = "acPropValueFString";
			this.Size = new System.Drawing.Size(278, 235);
			this.Resize += new System.EventHandler(this.acPropValueFString_Resize);
			this.Load += new System.EventHandler(this.acPropValueFString_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public override bool UpdateData(bool bFromControlToData)
		{
			// Each user change stops and restarts the timer, so the attribute is written once
			// typing pauses rather than on every keystroke.
			timerUpdateData.Stop();
			if(bFromControlToData)
			{
				m_bDirty = true;
				textEdit.UpdateObjectText();
				//start timer to update data from edit to doc in some timespan
				timerUpdateData.Start();
				m_bDirty = false;

			}
			else
			{
				// Suppresses the EN_CHANGE that loading the text raises, so a reload is not saved
				// back.
				m_bInternalUpdate = true;
				textEdit.SetObject(m_document, m_object);
				m_bInternalUpdate = false;
			}
			return true;
		}

		private void acPropValueFString_Load(object sender, System.EventArgs e)
		{
			DisableControlsIfReadOnlyAttribute();
			// The editor exists only after Load, so Resize ignores earlier calls.
			textEdit = new IacTextEdit();
			Rectangle rct;
			rct = new Rectangle();
			rct.Width = this.Size.Width;
			rct.Height = this.Size.Height;
			
			textEdit.Create(this, rct);
		}



		protected override void WndProc(ref Message m)
		{
			if(m.Msg == 0x111)
			{
				//WM_COMMAND message from textedit
				Int32 wParam = m.WParam.ToInt32();
				// The high word of wParam holds the notification code. EN_CHANGE must be tested
				// first, because its bits include those of EN_KILLFOCUS.
				if((wParam & 0x3000000)==0x3000000)
				{
					//EN_CHANGE
                    if (!m_bInternalUpdate)
                        UpdateData(true);
				}
				else if((wParam & 0x2000000)==0x2000000)
				{
					//EN_KILLFOCUS, update fto
					textEdit.UpdateObjectText();
					// Losing focus saves at once instead of waiting for the timer.
					SetAttribValue(true);
				}
			}
			base.WndProc (ref m);
		}

		private void acPropValueFString_Resize(object sender, System.EventArgs e)
		{
			if(textEdit==null)
				return;
			textEdit.MoveWindow(0, 0, this.Size.Width, this.Size.Height);
		}


		private void timerUpdateData_Tick(object sender, System.EventArgs e)
		{
			timerUpdateData.Stop();
			SetAttribValue(true);
		}
	}
}
