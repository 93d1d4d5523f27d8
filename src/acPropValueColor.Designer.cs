using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Am = Cyritra.PDFCreator;

namespace Cyritra.PDFCreator
{
    public class acPropValueColor : acPropValue
    {
        private System.Windows.Forms.CheckBox checkBoxTransparent;
        private Cyritra.PDFCreator.ColorButton colorButton;
        private Cyritra.PDFCreator.ColorPaletteDialog colorPanel;
        private System.Windows.Forms.TextBox textBoxNumericColor;
        private System.Windows.Forms.ColorDialog colorDialog;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private bool m_prevAlwaysVisible;

        private System.Drawing.Color m_color = System.Drawing.Color.Black;
        
        public acPropValueColor()
            : base()
        {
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
            this.colorButton = new Cyritra.PDFCreator.ColorButton();
            this.colorPanel = new Cyritra.PDFCreator.ColorPaletteDialog(6, 90);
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
            // 
            // colorButton
            // 
            this.colorButton.Location = new System.Drawing.Point(6, 62);
            this.colorButton.Name = "colorButton";
            this.colorButton.TabIndex = 4;
            // 
            // colorPanel
            // 
            this.colorPanel.KeepOpen = true;
            this.colorPanel.Name = "colorPanel";
            this.colorPanel.TabIndex = 5;
            this.colorPanel.ColorChanged += new Cyritra.PDFCreator.ColorChangedEventHandler(this.colorPanel_ColorChanged);
            this.colorPanel.OpeningChildModal += new Cyritra.PDFCreator.OpeningChildModalHandler(this.colorPanel_OpeningChildModal);
            this.colorPanel.ClosedChildModal += new Cyritra.PDFCreator.ClosedChildModalHandler(this.colorPanel_ClosedChildModal);
            // 
            // checkBoxTransparent
            // 
            this.checkBoxTransparent.Location = new System.Drawing.Point(6, 2);
            this.checkBoxTransparent.Name = "checkBoxTransparent";
            this.checkBoxTransparent.TabIndex = 1;
            this.checkBoxTransparent.Text = "Transparent";
            this.checkBoxTransparent.CheckedChanged += new System.EventHandler(this.checkBoxTransparent_CheckedChanged);
            // 
            // textBoxNumericColor
            // 
            this.textBoxNumericColor.Location = new System.Drawing.Point(6, 33);
            this.textBoxNumericColor.Name = "textBoxNumericColor";
            this.textBoxNumericColor.ReadOnly = true;
            this.textBoxNumericColor.TabIndex = 2;
            this.textBoxNumericColor.Text = "";
            this.colorButton.Size = textBoxNumericColor.Size;
            // 
            // acPropValueColor
            // 
            this.Controls.Add(this.textBoxNumericColor);
            this.Controls.Add(this.checkBoxTransparent);
            this.Controls.Add(this.colorButton);
            this.Controls.Add(this.colorPanel);
            this.Name = "acPropValueColor";
            this.Size = new System.Drawing.Size(257, 272);
            this.Load += new System.EventHandler(this.acPropValueColor_Load);
            this.Controls.SetChildIndex(this.colorButton, 0);
            this.Controls.SetChildIndex(this.colorPanel, 0);
            this.Controls.SetChildIndex(this.checkBoxTransparent, 0);
            this.Controls.SetChildIndex(this.textBoxNumericColor, 0);
            this.Controls.SetChildIndex(this.labelContents, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Implement abstract and can't-touch-this methods
        public override bool UpdateData(bool bFromControlToData)
        {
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

                // First, 
                // prepare the value to be assigned

                if (checkBoxTransparent.Checked)
                {
                    textBoxNumericColor.Text = "-1";
                }
                else
                {
                    int valInt = System.Drawing.ColorTranslator.ToWin32(m_color) & 0x00ffffff;
                    textBoxNumericColor.Text = valInt.ToString("X6");
                }
                m_value = textBoxNumericColor.Text;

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
                Int32 valInt = Convert.ToInt32(m_value);
                bool bShowControls = true;
                if (valInt == -1)
                {
                    m_bInternalUpdate = true;
                    checkBoxTransparent.Checked = true;
                    HideControls(true);
                    bShowControls = false;
                    m_bInternalUpdate = false;
                }
                else
                {
                    checkBoxTransparent.Checked = false;
                    HideControls(false);
                }

                // Update the color txtbox and the button
                if (bShowControls)
                {
                    m_color = System.Drawing.ColorTranslator.FromWin32(valInt);
                    textBoxNumericColor.Text = (valInt & 0x00ffffff).ToString("X6");
                    m_bInternalUpdate = true;
                    colorButton.SelectedColor = m_color; 
                }
                m_bInternalUpdate = false;
            }

            return true;
        }
        #endregion

        #region Coding pave textures
        private void acPropValueColor_Load(object sender, System.EventArgs e)
        {
            this.DisableControlsIfReadOnlyAttribute();
        }

        private void checkBoxTransparent_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_bInternalUpdate)
            {
                return;
            }
            if (checkBoxTransparent.Checked)
            {
                this.HideControls(true);
            }
            else
            {
                this.HideControls(false);
            }
            UpdateData(true);
        }

        private void colorPanel_ColorChanged(object sender, Am.ColorChangedEventArgs e)
        {
            if (m_bInternalUpdate)
            {
                return;
            }

            m_color = colorPanel.Color;
            colorButton.SelectedColor = m_color;
            Int32 valInt = Convert.ToInt32(System.Drawing.ColorTranslator.ToWin32(m_color));
            textBoxNumericColor.Text = (valInt & 0x00ffffff).ToString("X6");
            UpdateData(true);
        }
        
        private void HideControls(bool bHidden)
        {
            if (bHidden)
            {
                textBoxNumericColor.Text = "-1";
            }

            textBoxNumericColor.Visible = !bHidden;
            textBoxNumericColor.Enabled = !bHidden;
            colorButton.Visible = !bHidden;
            colorButton.Enabled = !bHidden;
            colorPanel.Visible = !bHidden;
            colorPanel.Enabled = !bHidden;
        }
        #endregion

        private void colorPanel_OpeningChildModal(object sender, EventArgs e)
        {
            if (m_propertiesCtrl != null)
            {
                m_prevAlwaysVisible = m_propertiesCtrl.AlwaysVisible;
                m_propertiesCtrl.AlwaysVisible = true;
            }
        }

        private void colorPanel_ClosedChildModal(object sender, EventArgs e)
        {
            if (m_propertiesCtrl != null)
            {
                m_propertiesCtrl.AlwaysVisible = m_prevAlwaysVisible;
            }
        }
    }
}
