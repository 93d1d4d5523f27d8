using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Cyritra.PDFCreator;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Summary description for Property_Value_String.
	/// </summary>
	public class acPropValueFString : acPropValue
	{
		/// <summary>
		/// The text editor reports to this panel through WM_COMMAND, and the notification kind is
		/// carried in the high bits of WParam.
		/// </summary>
		private const int WM_COMMAND = 0x0111;
		private const int TEXTEDIT_TEXTCHANGED = 0x03000000;
		private const int TEXTEDIT_UPDATE = 0x02000000;

		private System.ComponentModel.Container components = null;
		private IacTextEdit textEdit = null;

		public acPropValueFString()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

            timerUpdateData.Tick += new EventHandler(timerUpdateData_Tick);
		}

		#region Initialization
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

		#endregion

		#region IacAttributeEdit Overrides

		/// <summary>
		/// Update data, from control to attribute or vice-versa
		/// </summary>
		/// <param name="bFromControlToData">If True, control to data, False, data to control</param>
		public override bool UpdateData(bool bFromControlToData)
		{
            // Each change restarts the timer, so the attribute is written once when the timer
            // ticks after edits pause, not on every keystroke.
            timerUpdateData.Stop();

            if (bFromControlToData)
			{
				m_bDirty = true;
				textEdit.UpdateObjectText();
                timerUpdateData.Start();
				m_bDirty = false;
			}
			else
			{
				// From Data to Controls
				m_bInternalUpdate = true;

			    // Data to control reloads the editor from the document and object, not from
			    // m_value.
			    textEdit.SetObject(m_document, m_object);
				
				m_bInternalUpdate = false;
			}

			return true;
		}

		#endregion

		#region Events
		
		private void acPropValueFString_Load(object sender, System.EventArgs e)
		{
			DisableControlsIfReadOnlyAttribute();

			// Create and start the IacTextEdit subclassing the control
			textEdit = new IacTextEdit();
			System.Drawing.Rectangle rect;
			rect = new System.Drawing.Rectangle();
			// The editor starts at the panel origin and fills the panel. Resize keeps it that
			// size.
			rect.Width = this.Size.Width;
			rect.Height = this.Size.Height;

			textEdit.Create(this, rect);
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch(m.Msg)
			{
				case WM_COMMAND:
					int key = m.WParam.ToInt32();
					// TEXTCHANGED is tested first, so a WParam with both bits set takes only the
					// debounced path.
					if((key & TEXTEDIT_TEXTCHANGED) == TEXTEDIT_TEXTCHANGED)
					{
						if(m_bInternalUpdate == false)
							UpdateData(true);
					}

					else if((key & TEXTEDIT_UPDATE) == TEXTEDIT_UPDATE)
					{
						// UPDATE writes the attribute at once instead of waiting for the timer.
						textEdit.UpdateObjectText();
						SetAttribValue(true);
					}

					break;
			}

			// All the other processing must go to the default window procedure
			base.WndProc (ref m);
		}

		private void acPropValueFString_Resize(object sender, System.EventArgs e)
		{
			// Resize can fire before Load has created the editor.
			if(textEdit == null)
				return;

			textEdit.MoveWindow(0, 0, this.Size.Width, this.Size.Height); 
		}

        private void timerUpdateData_Tick(object sender, EventArgs e)
        {
            // Stopping here makes one pause produce a single write.
            timerUpdateData.Stop();
            SetAttribValue(true);
        }

		#endregion
	}
}
