/*
 * Offers three radio buttons, one per Embeddings value, with OK and Cancel buttons. The Embedding
 * property maps the checked button to its enum value by index, in both directions.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
	/// <summary>
	/// Modal dialog that chooses how a font is embedded.
	/// </summary>
	public class acDocSettingsFontEmbeddingDlg : Form
	{
		/// <summary>
		/// The member order matches the radio button order, so the index and the enum cast into
		/// each other.
		/// </summary>
		public enum Embeddings { NoEmbedding, PartialEmbedding, FullEmbedding }

		private RadioButton[] radioButtons = new RadioButton[3];

		public acDocSettingsFontEmbeddingDlg()
		{
			string[] texts = { "&No Embedding", "&Partial Embedding", "&Full Embedding" };
			for (int i = 0; i < radioButtons.Length; i++)
			{
				radioButtons[i] = new RadioButton();
				radioButtons[i].Text = texts[i];
				radioButtons[i].Bounds = new Rectangle(12, 12 + i * 24, 180, 20);
				Controls.Add(radioButtons[i]);
			}
			// A new dialog reads NoEmbedding until the caller sets Embedding.
			radioButtons[0].Checked = true;
			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(12, 90);
			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(100, 90);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Text = "Font Embedding";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(190, 125);
		}

		public Embeddings Embedding
		{
			get
			{
				// Returns the first checked button's index. NoEmbedding is the fallback when none
				// is checked.
				for (int i = 0; i < radioButtons.Length; i++)
					if (radioButtons[i].Checked)
						return (Embeddings)i;
				return Embeddings.NoEmbedding;
			}
			// Radio buttons on one parent uncheck each other, so checking one is enough. A value
			// outside 0..2 throws on the array index.
			set { radioButtons[(int)value].Checked = true; }
		}
	}
}
