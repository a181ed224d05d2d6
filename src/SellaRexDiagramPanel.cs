/*
 * Shows the diagram image for the DFIG type chosen in the module form's DfigType setting, inside
 * an auto-scrolling panel that the user can zoom. The constructor subscribes to changes of that
 * setting, so the image is swapped as soon as the type changes. Every swap and every zoom step
 * ends in ScaleDiagram, which sizes the picture box to the image size times the zoom factor. The
 * constructor reads the settings through the application's main form cast to SellaRexModuleForm,
 * so that form must already exist when the panel is built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.SellaRex
{
	/// <summary>
	/// Document panel of the main window: the diagram of the current DFIG type, which the user can
	/// zoom.
	/// </summary>
	public class SellaRexDiagramPanel : DockContent
	{
		/// <summary>
		/// ZoomIn multiplies and ZoomOut divides by this step, so one of each returns to the same
		/// factor, and two ZoomIns give 1.5625.
		/// </summary>
		private const double ZoomStep = 1.25;
		private PictureBox pictureDiagram;
		private double zoom = 1.0;
		private LVEmsGlobal.ACNetwork acNetwork;

		public SellaRexDiagramPanel()
		{
			this.AutoScroll = true;
			this.pictureDiagram = new PictureBox();
			// StretchImage makes the image fill whatever size ScaleDiagram sets, and the panel's
			// AutoScroll adds scroll bars once that size exceeds the view.
			this.pictureDiagram.SizeMode = PictureBoxSizeMode.StretchImage;
			this.Controls.Add(this.pictureDiagram);

			// The diagram follows the type chosen in the settings of the module form.
			SellaRexSettings settings = ((SellaRexModuleForm)SellaRex.GetApp().MainForm).SettingsDfig;
			settings["DfigType"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			SelectImageFromDfigType();
		}

		public void SetACNetwork(LVEmsGlobal.ACNetwork network)
		{
			acNetwork = network;
			SelectImageFromDfigType();
		}

		public void ZoomIn()
		{
			zoom *= ZoomStep;
			ScaleDiagram();
		}

		public void ZoomOut()
		{
			zoom /= ZoomStep;
			ScaleDiagram();
		}

		private void OnSettingsChanged(object sender, SettingEventArgs args)
		{
			SelectImageFromDfigType();
		}

		private void SelectImageFromDfigType()
		{
			SellaRexSettings settings = ((SellaRexModuleForm)SellaRex.GetApp().MainForm).SettingsDfig;
			// A type not listed below keeps the previous image, or none at first, and is still
			// rescaled.
			switch ((LVEmsDfig.FunctionType)settings["DfigType"].Value)
			{
				case LVEmsDfig.FunctionType.VECTOR_CONTROL:
					this.pictureDiagram.Image = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.Vector_Control;
					break;
				case LVEmsDfig.FunctionType.SINGLE_CONVERTER:
					this.pictureDiagram.Image = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.DFIG_Single_Converter;
					break;
				case LVEmsDfig.FunctionType.DUAL_CONVERTER:
					this.pictureDiagram.Image = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.DFIG_Dual_Converter;
					break;
			}
			ScaleDiagram();
		}

		private void ScaleDiagram()
		{
			Image image = this.pictureDiagram.Image;
			// The sizes are truncated: a 400x300 image at zoom 1.25 becomes 500x375. With no
			// image, the size is left unchanged.
			if (image != null)
				this.pictureDiagram.Size = new Size((int)(image.Width * zoom), (int)(image.Height * zoom));
		}
	}
}
