namespace Cyritra.PDFCreator
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Property editor for colour attributes. The stored value is a Win32 colour as an integer, or
	/// -1 for transparent. The text box shows the colour as six hex digits, or "-1".
	/// </summary>
	public class acPropValueColor : acPropValue
	{
		private CheckBox checkBoxTransparent;
		private ColorButton colorButton;
		private ColorPaletteDialog colorPanel;
		private TextBox textBoxNumericColor;
		private Color m_color = Color.Black;
		private System.Windows.Forms.ColorDialog colorDialog;
		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public acPropValueColor()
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
		#region "InitializeComponents"
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.colorButton = new ColorButton();
			this.colorPanel = new ColorPaletteDialog(6, 90);
			this.checkBoxTransparent = new System.Windows.Forms.CheckBox();
			this.textBoxNumericColor = new System.Windows.Forms.TextBox();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.SuspendLayout();
						// 
						// labelContents
						// 
			this.labelContents.Location = new System.Drawing.Point(-1, 2);
			this.labelContents.Name = "labelContents";
			this.labelContents.Size = new System.Drawing.Size(255, 271);

			this.colorButton.Name = "colorButton";
			this.colorButton.Location = new System.Drawing.Point(6, 62);  
			this.colorButton.TabIndex = 4;

			this.colorPanel.Name = "colorPanel";
			this.colorPanel.TabIndex = 5;
			this.colorPanel.KeepOpen = true;
			this.colorPanel.ColorChanged += new Cyritra.PDFCreator.ColorChangedEventHandler(this.colorPanel_ColorChanged);
			this.colorPanel.OpeningChildModal += new Cyritra.PDFCreator.OpeningChildModalHandler(this.colorPanel_OpeningChildModal);
			this.colorPanel.ClosedChildModal += new Cyritra.PDFCreator.ClosedChildModalHandler(this.colorPanel_ClosedChildModal);
			
			this.checkBoxTransparent.Location = new System.Drawing.Point(6, 2);  
			this.checkBoxTransparent.Name = "checkBoxTransparent";
			this.checkBoxTransparent.TabIndex = 1;
			this.checkBoxTransparent.Text = "Transparent";
			this.checkBoxTransparent.CheckedChanged += new System.EventHandler(this.checkBoxTransparent_CheckedChanged);
			
			this.textBoxNumericColor.Location = new System.Drawing.Point(6, 33);  
			this.textBoxNumericColor.Name = "textBoxNumericColor";
			this.textBoxNumericColor.ReadOnly = true;
			this.textBoxNumericColor.TabIndex = 2;
			this.textBoxNumericColor.Text = "";
			this.colorButton.Size = this.textBoxNumericColor.Size;

			this.Controls.Add(this.textBoxNumericColor);
			this.Controls.Add(this.checkBoxTransparent);
			this.Controls.Add(this.colorButton);
			this.Controls.Add(this.colorPanel);
			// 
			// acPropValueColor
			// 
			this.Name = "acPropValueColor";
			this.Size = new System.Drawing.Size(257, 272);
			this.Load += new System.EventHandler(this.acPropValueColor_Load);
			this.Controls.SetChildIndex(colorButton, 0);
			this.Controls.SetChildIndex(colorPanel, 0);
			this.Controls.SetChildIndex(checkBoxTransparent, 0);
			this.Controls.SetChildIndex(textBoxNumericColor, 0);
			this.Controls.SetChildIndex(labelContents, 0);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		public override bool UpdateData(bool bFromControlToData)
		{
			if(bFromControlToData)
			{	// take the value from the control
				// Stays set if SetAttribValue fails, so the edit still counts as unapplied.
				m_bDirty = true;
				// update the text box, whatever happens some time later
				if(checkBoxTransparent.Checked)
					textBoxNumericColor.Text = "-1";
				else
					textBoxNumericColor.Text = (ColorTranslator.ToWin32(m_color) & 0xffffff).ToString("X6");
				
				// update the m_value so it can be applied to the doc. later
				m_value = textBoxNumericColor.Text;

				if(!SetAttribValue(false))
					return false;

				m_bDirty = false;
			}
			else
			{	// load the value into the control
				if(!GetAttribValue())
					return false;

				// Convert.ToInt32 throws if the stored value is not numeric. -1 is the only value
				// treated as transparent.
				int colorValue = System.Convert.ToInt32(m_value);
				bool bUpdatePanel = true;
				if(colorValue == -1)
				{	// transparent
					// Guards CheckedChanged so loading a value does not write it straight back to
					// the document.
					m_bInternalUpdate = true;
					this.checkBoxTransparent.Checked = true;
					HideControls(true);
					bUpdatePanel = false;
					m_bInternalUpdate = false;
				}
				else
				{
					// Guards CheckedChanged, as above, so unchecking does not write a stale colour
					// over the loaded one.
					m_bInternalUpdate = true;
					this.checkBoxTransparent.Checked = false;
					HideControls(false);
				}

				// update the colour panel
				if(bUpdatePanel)
				{
					m_color = ColorTranslator.FromWin32(colorValue);
					textBoxNumericColor.Text = (colorValue & 0xffffff).ToString("X6");
					m_bInternalUpdate = true;	// do not generate events when doing this
					// The guard is still set from the line above, so ColorChanged handlers return
					// early while the button is updated.
					colorButton.SelectedColor = m_color;
				}
				
				// Cleared on both paths so a later user edit is handled normally.
				m_bInternalUpdate = false;
			}
			
			return true;
		}

		private void acPropValueColor_Load(object sender, System.EventArgs e)
		{
			DisableControlsIfReadOnlyAttribute();
		}

		private void checkBoxTransparent_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignore changes made while a value is being loaded.
			if(m_bInternalUpdate)
				return;	// do not generate events when doing this
			if(checkBoxTransparent.Checked)
				HideControls(true);
			else
				HideControls(false);
			// Writes either "-1" or the current colour to the document.
			UpdateData(true);
		}

		private void colorPanel_ColorChanged(object sender, Cyritra.PDFCreator.ColorChangedEventArgs e)
		{
			if(m_bInternalUpdate)
				return;	// do not generate events when doing this
			// m_color must be set before UpdateData, which formats the stored value from m_color,
			// not from the panel.
			m_color = colorPanel.Color;
			colorButton.SelectedColor = m_color;
			// update the text box
			int colorValue = ColorTranslator.ToWin32(m_color);
			textBoxNumericColor.Text = (colorValue & 0xffffff).ToString("X6");
			// update the m_value so it can be applied to the doc. later
			UpdateData(true);
		}

		private void HideControls(bool bHidden)
		{
			if(bHidden)
				textBoxNumericColor.Text = "-1";
			textBoxNumericColor.Visible = !bHidden;
			textBoxNumericColor.Enabled = !bHidden;				
			colorButton.Visible = !bHidden;
			colorButton.Enabled = !bHidden;
			colorPanel.Visible = !bHidden;
			colorPanel.Enabled = !bHidden;
		}
		/// <summary>
		/// AlwaysVisible saved before a child dialog opens, restored after it closes.
		/// </summary>
		private bool m_prevAlwaysVisible = false;
		private void colorPanel_OpeningChildModal(object sender, System.EventArgs e)
		{
			if(m_propertiesCtrl != null)
			{
				m_prevAlwaysVisible = m_propertiesCtrl.AlwaysVisible;
				// Keeps the property window shown while the palette's modal dialog is open.
				m_propertiesCtrl.AlwaysVisible = true;
			}
		}

		private void colorPanel_ClosedChildModal(object sender, System.EventArgs e)
		{
			if(m_propertiesCtrl != null)
			{
				m_propertiesCtrl.AlwaysVisible = m_prevAlwaysVisible;
			}
		}

	}
}
