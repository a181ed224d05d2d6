using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.Remoting.Messaging;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.SellaRex
{
	#region SellaRexConnectionsForm

	/// <summary>
	/// This form shows the connection diagram matching the current DFIG type.
	/// </summary>
	public class SellaRexConnectionsForm : LVConnectionsForm
	{
		#region "Variables"

		// *********************** //
		//         VARIABLES	   //
		// *********************** //
		private SellaRexSettings settings;
		
		// AC network in use
		LVEmsGlobal.ACNetwork acNetwork;
		
		// used to determine if this form is lauched from scada instead of session
		bool scadaView;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region "Construction / Destruction"

		//
		//	Constructor
		//
		public SellaRexConnectionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// The form can only be built after the SellaRex instance exists, because its settings
			// come from that instance's main form.
			PictureDiagram.Image = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.Vector_Control_Facade;
			
			// Get dfig settings
			this.settings = ((SellaRexModuleForm)SellaRex.GetApp().MainForm).SettingsDfig;
			
			// Listen to settings change (cannot be bound here because the settings of module
			// differs from the scada context).
			this.settings["DfigType"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
		}
		
		#endregion

		#region "Properties"
		
		//
		//	ScadaView
		//
		//	Sets the view context of this form, whether it is set from scada or from session.
		//
		public bool ScadaView
		{
			// Setting the view redraws at once, so the picture matches the new context. The
			// property is write-only.
			set
			{
				scadaView = value;
				SelectImageFromDfigType();
			}
		}
		
		#endregion
		
		#region "Functions"
		
		//
		//	Translate
		//
		//	Event handler, called to translate the form, will be called automatically after
		//	the language has been changed.
		//
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			// Set titles and labels
			Type stringsType = typeof(RaltaLia.Instruments.SellaRex.Resources.Translation.Strings);
			// The title comes from the "FormConnections" resource key.
			LVThreadSafe.SetPropertyFromResKey(this, stringsType, "FormConnections", "Text");

			// Select the correct image
			SelectImageFromDfigType();

			// Call base
			base.OnTranslate(paramSender, paramEvent);
		}
		
		//
		//	SetACNetwork
		//
		//	Called by the module
		//
		public void SetACNetwork(LVEmsGlobal.ACNetwork network)
		{
			acNetwork = network;
			
			// Select the correct image
			SelectImageFromDfigType();
		}

		#endregion

		#region "Event Handlers"
		
		//
		//	Window overridings
		//
		
		//
		// On form closing, just hide the form, never really close it.
		//
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Don't close, just hide
			e.Cancel = true;
			// Cancelling keeps the form and its settings handler alive, so it can be shown again;
			// closing only hides it.
			this.Hide();
		}
		
		//
		//	OnSettingsChanged
		//
		//	Happens when a setting is changed
		//
		private void OnSettingsChanged(object sender, SettingEventArgs args)
		{
			// Get setting name
			switch (args.Setting.Name)
			{
					// Dfig type has changed
				case "DfigType":
				// Both settings redraw the diagram; any other setting is ignored.
				case "ControlMode":
					this.SelectImageFromDfigType();
					break;
			}
		}
		
		//
		//	SelectImageFromDfigType
		//
		//	Select the right image from the current dfig type
		//
		private void SelectImageFromDfigType()
		{
			//
			//	Display the correct image in the form
			//
			LVEmsDfig.FunctionType type = (LVEmsDfig.FunctionType) this.settings["DfigType"].Value;
			// The setting value is cast straight to the enum. A value outside the three cases
			// leaves the current picture unchanged.
			switch (type)
			{
					// Vector control
				case LVEmsDfig.FunctionType.VECTOR_CONTROL:
					this.Picture = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.Vector_Control_Facade;
					break;
					// Single converter
				case LVEmsDfig.FunctionType.SINGLE_CONVERTER:
					this.Picture = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.DFIG_Single_Converter_Facade;
					break;
					// Dual converter
				case LVEmsDfig.FunctionType.DUAL_CONVERTER:
					if (scadaView)
						this.Picture = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.DFIG_Dual_Converter_Facade;
					else
						this.Picture = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.DFIG_Dual_Converter_Facade;
					break;
			}
		}
		#endregion

		#region Windows Form Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SellaRexConnectionsForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 340);
			this.Name = "SellaRexConnectionsForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "SellaRexConnectionsForm";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion
} // namespace RaltaLia.Instruments.SellaRex
