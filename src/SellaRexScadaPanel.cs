/*
 * Shows a fixed PMSG supervisory picture with three one-line labels above it, for the module,
 * SCADA and 8960 readings. Each Set...Data method turns the array it receives into a title
 * followed by the values with two decimals, and writes the result to its label through
 * LVThreadSafe.
 */
using System;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.SellaRex
{
	/// <summary>
	/// Document panel of the supervisory (SCADA) view: the PMSG picture and the last values
	/// received for the module, the SCADA meters and the 8960 module.
	/// </summary>
	public class SellaRexScadaPanel : DockContent
	{
		private PictureBox pictureScada;
		private Label labelData;
		private Label labelDataScada;
		private Label labelData8960;
		/// <summary>
		/// Stays 0 until SetModule8960Index is called, and appears in the 8960 title.
		/// </summary>
		private int module8960Index;

		public SellaRexScadaPanel()
		{
			this.pictureScada = new PictureBox();
			this.pictureScada.Dock = DockStyle.Fill;
			this.pictureScada.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureScada.Image = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.DFIG_Scada_Pmsg;
			this.labelData = NewLabel();
			this.labelDataScada = NewLabel();
			this.labelData8960 = NewLabel();
			// Docking runs from the last-added control to the first, so from the top the labels
			// show DFIG, SCADA and 8960, and the picture fills the remaining space.
			this.Controls.Add(this.pictureScada);
			this.Controls.Add(this.labelData8960);
			this.Controls.Add(this.labelDataScada);
			this.Controls.Add(this.labelData);
		}

		public void SetMeterData(float[] data)
		{
			LVThreadSafe.SetProperty(this.labelData, "Text", Format("DFIG", data));
		}

		public void SetMeterDataScada(float[] data)
		{
			LVThreadSafe.SetProperty(this.labelDataScada, "Text", Format("SCADA", data));
		}

		public void SetMeter8960DataScada(float[] data)
		{
			LVThreadSafe.SetProperty(this.labelData8960, "Text", Format("8960 (" + module8960Index + ")", data));
		}

		public void SetModule8960Index(int index)
		{
			module8960Index = index;
		}

		private static string Format(string title, float[] data)
		{
			// {1f, 2.5f} with title SCADA gives "SCADA: 1.00  2.50" (two spaces between values).
			// An empty array leaves only "SCADA: ", and a null array throws ArgumentNullException.
			return title + ": " + string.Join("  ", Array.ConvertAll(data, value => value.ToString("0.00")));
		}

		private static Label NewLabel()
		{
			Label label = new Label();
			label.Dock = DockStyle.Top;
			label.AutoSize = false;
			label.Height = 20;
			return label;
		}
	}
}
