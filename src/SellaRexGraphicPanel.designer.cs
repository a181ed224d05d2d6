using System;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;
using System.Reflection;
using RaltaLia.Localization;
using RaltaLia.Instruments.SellaRex.Resources.Translation;

namespace RaltaLia.Instruments.SellaRex
{
	public class SellaRexGraphicPanel : WeifenLuo.WinFormsUI.Docking.DockContent, ITranslatableContainer
	{
		#region Members

		private LVLanguagePropertyProvider languageProvider;
		private LVKnobBtn firstKnobButton;
		private LVGroupBox firstKnobGrpBox;
		private LVGroupBox secondKnobGrpBox;
		private LVKnobBtn secondKnobButton;
		private LVCheckBox buttonStartStop;
		private System.ComponentModel.IContainer components;
		private LVLabel labelStartStop;
		private LVGroupBox metersGroupBox;
		private LVCheckBox contRefreshButton;
		private LVCheckBox refreshButton;
		private SellaRexModuleForm moduleForm;
		private Meter meter1;
		private Meter meter2;
		private Meter meter3;
		private Meter meter4;
		private LVLabel labelStartStopPwm;
		private LVCheckBox buttonStartStopPwm;
		private Button buttonShowScada;
		private Button buttonShowConnections;
		private LVGroupBox encoderGroupBox;
		private PictureBox pictureBoxLedOn;
		private PictureBox pictureBoxLedOff;
		private float[] meter1Data = new float[4];
		private float[] meter2Data = new float[4];
		private float[] meter3Data = new float[4];
		private float[] meter4Data = new float[4];

		#endregion

        #region Constructors

		// Creates the Graphic panel.
		public SellaRexGraphicPanel()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
            // Add this control to hashtable for localize.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
		}

        #endregion

        #region ITranslatableContainer

        /// <summary>
        /// Method <c>GetRessMgr</c> return the ressource manager.
        /// </summary>
        /// <returns>The ressource manager object.</returns>
        public System.Resources.ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        #endregion

        #region Properties

        /// <summary> First knob group box.
        public LVGroupBox FirstKnobGrpBox{
            get{
                return firstKnobGrpBox;
            }
        }

        /// <summary> Second knob group box.
        public LVGroupBox SecondKnobGrpBox{
            get{
                return secondKnobGrpBox;
            }
        }

        /// <value> Text of first knob group box.
        public String FirstKnobGrpBoxText{
            set{
                firstKnobGrpBox.SetText(value);
            }
        }

        /// <value> Text of second knob group box.
        public String SecondKnobGrpBoxText{
            set{
                secondKnobGrpBox.SetText(value);
            }
        }

        /// <value> First knob button widget.
        public LVKnobBtn FirstKnobButton{
            get{
                return firstKnobButton;
            }
        }

        /// <value> Second knob button widget.
        public LVKnobBtn SecondKnobButton {
            get{
                return secondKnobButton;
            }
        }

        /// <value> Start/stop button widget.
        public LVCheckBox ButtonStartStop {
            get{
                return buttonStartStop;
            }
        }

        /// <value> PWM start/stop button widget.
        public LVCheckBox ButtonStartStopPwm {
            get{
                return buttonStartStopPwm;
            }
        }

        /// <value> Start/stop label widget.
        public String StartStopLabelText{
            set{
                labelStartStop.SetText(value);
            }
        }

        /// <value> Meters group widget box.
        public LVGroupBox MetersGroupBox {
            get{
                return metersGroupBox;
            }
        }

        /// <value> Meter 1 widget.
        public Meter Meter1 {
            get{
                return meter1;
            }
        }

        /// <value> Meter 2 widget.
        public Meter Meter2 {
            get{
                return meter2;
            }
        }

        /// <value> Meter 3 widget.
        public Meter Meter3 {
            get{
                return meter3;
            }
        }

        /// <value> Refresh button widget.
        public CheckBox RefreshButton {
            get{
                return refreshButton;
            }
        }

        /// <value> Continue refresh button widget.
        public CheckBox ContRefreshButton {
            get{
                return contRefreshButton;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method <c>UpdateData</c> updates the graphic panel widgets.
        /// </summary>
        public virtual void UpdateData(LVAcqData inputData)
        {
        }


        /// <summary>
        /// Method <c>SetMeterData</c> sets meter data to display.
        /// </summary>
        public void SetMeterData(float[] data, bool pmsg)
        {
            LVEmsDfig.FunctionType functionType = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
            SellaRex dfig = SellaRex.GetApp();
            SellaRexModule module = dfig.Module;
            SellaRexModuleForm form = (SellaRexModuleForm)module.ModuleForm;
            if (InvokeRequired)
            {
                SetMeterDataDelegate d = new SetMeterDataDelegate(SetMeterData);
                this.Invoke(d, new object[] {data, pmsg});
            }
            else
            {
                switch (functionType)
                {
                case LVEmsDfig.FunctionType.DfigInGeneratorMode:
                    if ((((byte)data[0] & 0x1) != 0) && ((StartStopStatus)moduleForm.SettingsDfig["StartStop"].Value != StartStopStatus.Stop))
                    {
                        moduleForm.SettingsDfig["StartStop"].Value = StartStopStatus.Stop;
                        MessageBox.Show(form, Resources.Translation.Strings.MsgOpenBreak, Resources.Translation.Strings.LKEY_120, MessageBoxButtons.OK);
                    } 
                    break;
                case LVEmsDfig.FunctionType.DfigInMotorMode:
                    if ((data[0] != 0) && ((StartStopStatus)moduleForm.SettingsDfig["StartStop"].Value != StartStopStatus.Stop))
                    {
                        moduleForm.SettingsDfig["StartStop"].Value = StartStopStatus.Stop;
                        MessageBox.Show(form, Resources.Translation.Strings.EncoderErrors, Resources.Translation.Strings.LKEY_120, MessageBoxButtons.OK);
                    }
                    break;
                case LVEmsDfig.FunctionType.PwmRectifierWithSpeedRegulation:
                if(pmsg)
                {
	                meter1Data[0] = (data[0] - 8000)/10;
	                DisplayMeter1();
                }
	                break;
	            }
	            // In a PMSG packet data[0] is the DC-bus voltage, not the encoder state.
	            if (!pmsg)
	            {
	                pictureBoxLedOff.Visible = !(((byte)data[0] & 0x2) != 0);
	                pictureBoxLedOn.Visible = (((byte)data[0] & 0x2) != 0);
	            }
	        }
	    }

		public void UpdateStartStopPwm()
		{
            LVEmsDfig.FunctionType functionType = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
			switch (functionType)
			{
			case LVEmsDfig.FunctionType.DfigInGeneratorMode:
			case LVEmsDfig.FunctionType.DfigInMotorMode:
				buttonStartStopPwm.Visible = false;
                labelStartStopPwm.Visible = false;
				break;
			case LVEmsDfig.FunctionType.PwmRectifierWithSpeedRegulation:
				buttonStartStopPwm.Visible = true;
                labelStartStopPwm.Visible = true;
				break;
			}
		}
		/// <summary>
		/// Method <c>UpdateFirstKnobSetting</c> sets first knob properties.
		/// </summary>
		public void UpdateFirstKnobSetting()
		{
            LVEmsDfig.FunctionType functionType = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
			Type type = typeof(Resources.Translation.Strings);
			firstKnobGrpBox.Hide();
			firstKnobButton.MinValue = 0;
			firstKnobButton.MinText = "0";
			firstKnobButton.MaxValue = 100;
			firstKnobButton.MaxText = "100";
			firstKnobButton.FineStep = 1;
			switch (functionType)
			{
			case LVEmsDfig.FunctionType.DfigInGeneratorMode:
				firstKnobButton.MaxValue = (int)moduleForm.SettingsDfig["SpeedCommand"].Up;
				firstKnobButton.MinValue = (int)moduleForm.SettingsDfig["SpeedCommand"].Bottom;
				firstKnobButton.MaxText = firstKnobButton.MaxValue.ToString();
				firstKnobButton.MinText = firstKnobButton.MinValue.ToString();
				firstKnobButton.SetValueNoEvent((int)moduleForm.SettingsDfig["SpeedCommand"].Value);
				firstKnobGrpBox.SetPropertyFromResKey(type, "SpeedCommand", "Text");
				firstKnobGrpBox.Show();
				break;
			case LVEmsDfig.FunctionType.DfigInMotorMode:
				firstKnobButton.MaxValue = (int)moduleForm.SettingsDfig["SpeedCommand"].Up;
				firstKnobButton.MinValue = (int)moduleForm.SettingsDfig["SpeedCommand"].Bottom;
				firstKnobButton.MaxText = firstKnobButton.MaxValue.ToString();
				firstKnobButton.MinText = firstKnobButton.MinValue.ToString();
				firstKnobButton.SetValueNoEvent((int)moduleForm.SettingsDfig["SpeedCommand"].Value);
				firstKnobGrpBox.SetPropertyFromResKey(type, "SpeedCommand", "Text");
				firstKnobGrpBox.Show();
				break;
			case LVEmsDfig.FunctionType.PwmRectifierWithSpeedRegulation:
                firstKnobButton.MaxValue = (int)moduleForm.SettingsDfig["SpeedCommand"].Up;
                firstKnobButton.MinValue = (int)moduleForm.SettingsDfig["SpeedCommand"].Bottom;
				firstKnobButton.MaxText = firstKnobButton.MaxValue.ToString();
				firstKnobButton.MinText = firstKnobButton.MinValue.ToString();
				firstKnobButton.SetValueNoEvent((int)moduleForm.SettingsDfig["SpeedCommand"].Value);
				firstKnobGrpBox.SetPropertyFromResKey(type, "SpeedCommand", "Text");
				firstKnobGrpBox.Show();
				break;
			}
		}
		
		/// <summary>
		/// Method <c>UpdateSecondKnobSetting</c> sets second knob properties.
		/// </summary>
		public void UpdateSecondKnobSetting()
		{
            LVEmsDfig.FunctionType ft = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
                secondKnobGrpBox.Hide();
                secondKnobButton.MinValue = 0;
                secondKnobButton.MinText = "0";
				secondKnobButton.MaxValue = 120;
				secondKnobButton.MaxText = "120";
		}

		/// <summary>
		/// Method <c>UpdateKnobsAndMetersPosition</c> sets knobs and meters positions.
		/// </summary>
		public void UpdateKnobsAndMetersPosition()
		{
            LVEmsDfig.FunctionType functionType = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
			int x = 12;
            if(firstKnobGrpBox.Visible)
            {
                x += 111;
            }
            if(secondKnobGrpBox.Visible)
            {
                secondKnobGrpBox.Left = x;
                x += 111;
            }
            labelStartStop.Left = x - 6;
			buttonStartStop.Left = x + 8;
			x += 70;
            if(buttonStartStopPwm.Visible)
            {
                labelStartStopPwm.Left = x - 6;
                buttonStartStopPwm.Left = x + 8;
                x += 70;
            }
            if (metersGroupBox.Visible)
            {
                metersGroupBox.Left = x;
                x += metersGroupBox.Width + 10;
            }
            encoderGroupBox.Left = x;
        }

        /// <summary>
        /// Method <c>OnTranslate</c> translates the widgets.
        /// </summary>
        public override void OnTranslate(System.Object paramSender, EventArgs paramEvent)
        {
            Type type = typeof(Resources.Translation.Strings);
            LVEmsDfig.FunctionType functionType = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
            base.OnTranslate(paramSender, paramEvent);
            metersGroupBox.SetPropertyFromResKey(type, "Meters", "Text");
            labelStartStop.SetPropertyFromResKey(type, "StartStop", "Text");
            labelStartStopPwm.SetPropertyFromResKey(type, "StartStopPwm", "Text");
            switch (functionType)
            {
            case LVEmsDfig.FunctionType.DfigInGeneratorMode:
            case LVEmsDfig.FunctionType.DfigInMotorMode:
                firstKnobGrpBox.SetPropertyFromResKey(type, "SpeedCommand", "Text");
                break;
            }
			secondKnobGrpBox.SetPropertyFromResKey(type, "SpeedCommand", "Text");
			buttonShowScada.SetPropertyFromResKey(type, "ShowScadaView", "Text");
			buttonShowConnections.SetPropertyFromResKey(type, "ShowConnections", "Text");
            UpdateMeters();
        }

        #endregion EventsHandle

        #region Events

        private void OnLoad(object sender, EventArgs e)
        {
            moduleForm = (SellaRexModuleForm)SellaRex.GetApp().MainForm;
            secondKnobButton.SetValueNoEvent((int)moduleForm.SettingsDfig["SpeedCommand"].Value);
            firstKnobButton.SetValueNoEvent((int)moduleForm.SettingsDfig["SpeedCommand"].Value);
            moduleForm.SettingsDfig["DfigType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsDfig["SpeedCommand"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsDfig["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsPwmRectifier["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            pictureBoxLedOff.Left = encoderGroupBox.Width / 2 - pictureBoxLedOff.Width / 2;
            pictureBoxLedOn.Left = encoderGroupBox.Width / 2 - pictureBoxLedOn.Width / 2;
            UpdateMeters();
            UpdateEncoder();
        }

        /// <summary>
        /// Method <c>OnFirstKnobButtonMovement</c> updates settings.
        /// </summary>
        private void OnFirstKnobButtonMovement(KnobButtonEventArgs e)
        {
            LVEmsDfig.FunctionType functionType = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
            switch (functionType)
            {
                case LVEmsDfig.FunctionType.DfigInGeneratorMode:
                    moduleForm.SettingsDfig["SpeedCommand"].Value = (int)firstKnobButton.Value;
                    break;
                case LVEmsDfig.FunctionType.DfigInMotorMode:
                    moduleForm.SettingsDfig["SpeedCommand"].Value = (int)firstKnobButton.Value;
                    break;
                case LVEmsDfig.FunctionType.PwmRectifierWithSpeedRegulation:
                    moduleForm.SettingsDfig["SpeedCommand"].Value = (int)firstKnobButton.Value;
                    break;
                default:
                    moduleForm.SettingsDfig["SpeedCommand"].Value = (int)firstKnobButton.Value;
                    break;
            }
        }

         /// <summary>
        /// Method <c>OnSecondKnobButtonMovement</c> updates settings.
        /// </summary>
        private void OnSecondKnobButtonMovement(KnobButtonEventArgs e)
        {
            LVEmsDfig.FunctionType functionType = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
            moduleForm.SettingsDfig["SpeedCommand"].Value = (int)secondKnobButton.Value;
		}
				
        /// <summary>
        /// Method <c>OnButtonStartStop</c> updates settings.
        /// </summary>
        private void OnButtonStartStop(object sender, EventArgs e)
        {
			if((StartStopStatus)moduleForm.SettingsDfig["StartStop"].Value != StartStopStatus.Start)
			{
	            moduleForm.SettingsDfig["StartStop"].Value = StartStopStatus.Start;
			}
			else
			{
	            moduleForm.SettingsDfig["StartStop"].Value = StartStopStatus.Stop;
			}
        }

        /// <summary>
        /// Method <c>OnButtonStartStopPwm</c> updates settings.
        /// </summary>
        private void OnButtonStartStopPwm(object sender, EventArgs e)
        {
			if((StartStopStatus)moduleForm.SettingsPwmRectifier["StartStop"].Value != StartStopStatus.Start)
			{
	            moduleForm.SettingsPwmRectifier["StartStop"].Value = StartStopStatus.Start;
			}
			else
			{
	            moduleForm.SettingsPwmRectifier["StartStop"].Value = StartStopStatus.Stop;
			}
        }

        /// <summary>
        /// Method <c>OnButtonShowConnections</c> gets connections form from module.
        /// and shows it.
        /// </summary>
        private void OnButtonShowConnections(object sender, EventArgs e)
        {
            SellaRex dfig = SellaRex.GetApp();
            SellaRexModule module = dfig.Module;
            SellaRexModuleForm form = (SellaRexModuleForm)module.ModuleForm;
            form.ConnectionsForm.Show();
        }


        /// <summary>
        /// Method <c>OnSettingsChanged</c> updates the widgets when a setting changes.
        /// </summary>
        private void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            SellaRex app = (SellaRex)SellaRex.GetApp(typeof(SellaRex));
            if (sender.GetType() == typeof(SellaRexSettings))
            {
                switch (args.Setting.Name)
                {
                    case "DfigType":
                        UpdateMeters();
                        UpdateScadaButton();
                        UpdateKnobsAndMetersPosition();
                        app.SendSettingsForDataTableChanged();
                        break;
                    case "SpeedCommand":
                        firstKnobButton.SetValueNoEvent((int)moduleForm.SettingsDfig["SpeedCommand"].Value);
                        break;
                    case "StartStop":
                        buttonStartStop.Checked = (StartStopStatus)moduleForm.SettingsDfig["StartStop"].Value == StartStopStatus.Start;
                        break;
            }
            }
            if (sender.GetType() == typeof(SellaRexPwmRectifierSettings))
            {
                switch (args.Setting.Name)
                {
                    case "StartStop":
                        buttonStartStopPwm.Checked = (StartStopStatus)moduleForm.SettingsPwmRectifier["StartStop"].Value == StartStopStatus.Start;
                        break;  
            }
            }
        }

        /// <summary>
        /// Method <c>OnRefreshClick</c> refreshes the meters once.
        /// </summary>
        private void OnRefreshClick(object sender, EventArgs e)
        {
            moduleForm.OnMeterToolbarButton((string)((Control)sender).Tag);
            refreshButton.Checked = false;  
        }

        /// <summary>
        /// Method <c>OnContRefreshClick</c> toggles continuous refresh of the meters.
        /// </summary>
        private void OnContRefreshClick(object sender, EventArgs e)
        {
            moduleForm.OnMeterToolbarButton((string)((Control)sender).Tag);
        }


        /// <summary>
        /// Method <c>OnMeter1SettingsChanged</c>
        /// </summary>
        private void OnMeter1SettingsChanged(object sender, MeterEventArgs e)
        {
            DisplayMeter1();
        }



        /// <summary>
        /// Method <c>OnMeter2SettingsChanged</c>
        /// </summary>
        private void OnMeter2SettingsChanged(object sender, MeterEventArgs e)
        {
            DisplayMeter2();
        }

        /// <summary>
        /// Method <c>OnMeter3SettingsChanged</c>
        /// </summary>
        private void OnMeter3SettingsChanged(object sender, MeterEventArgs e)
        {
            DisplayMeter3();
        }

        /// <summary>
        /// Method <c>OnMeter4SettingsChanged</c>
        /// </summary>
        private void OnMeter4SettingsChanged(object sender, MeterEventArgs e)
        {
            DisplayMeter4();
        }


        /// <summary>
        /// Method <c>DisplayMeter1</c> indicates data to meter 1.
        /// </summary>
        private void DisplayMeter1()
        {
            meter1.Value = meter1Data[meter1.Modes.GetCurrentModeInt()];
        }

        /// <summary>
        /// Method <c>DisplayMeter2</c> indicates data to meter 2.
        /// </summary>
        private void DisplayMeter2()
        {
            meter2.Value = meter2Data[meter2.Modes.GetCurrentModeInt()];
        }

        /// <summary>
        /// Method <c>DisplayMeter3</c> indicates data to meter 3.
        /// </summary>
        private void DisplayMeter3()
        {
            meter3.Value = meter3Data[meter3.Modes.GetCurrentModeInt()];
        }

        /// <summary>
        /// Method <c>DisplayMeter4</c> indicates data to meter 4.
        /// </summary>
        private void DisplayMeter4()
        {
            meter4.Value = meter4Data[meter4.Modes.GetCurrentModeInt()];  
        }

		/// <summary>
		/// Method <c>OnButtonShowScadaClick</c> shows the SCADA view.
		/// </summary>
		private void OnButtonShowScadaClick(System.Object sender, System.EventArgs e)
		{
			moduleForm.ConnectionsForm.ScadaView = true;
			moduleForm.SchematicForm.ScadaView = true;
			moduleForm.ShowScada();
        }

        #endregion

        #region Helpers

        /// <summary>Method <c>UpdateMeters</c> sets meters visibility and type.
        /// </summary>
        private void UpdateMeters()
        {
            Type type = typeof(Resources.Translation.Strings);
            metersGroupBox.Visible = false;
            meter1.Visible = false;
            meter2.Visible = false;
            meter3.Visible = false;
            meter4.Visible = false;
	        LVEmsDfig.FunctionType functionType = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
			    if(functionType == LVEmsDfig.FunctionType.PwmRectifierWithSpeedRegulation)
			    {
				    metersGroupBox.Width = 130;
				    metersGroupBox.Height = 170;
				    metersGroupBox.Visible = true;
                    meter1.MeterType = new LVMeterType("DCBusVoltage", 0, new SellaRexVoltageFunction(VoltageModeSel.DC));
                    meter1.Precision = "#0";
				    meter1.SetPropertyFromResKey(type, "DCBusVoltage", "Description");
                    meter1.Modes.CurrentModeIndex = 0;
                    meter1.UpdateMode();
				    meter1.Visible = true;
			    }
        }

        /// <summary>Method <c>UpdateEncoder</c> sets encoder.
        /// </summary>
        private void UpdateEncoder()
        {
                encoderGroupBox.Visible = true;
        }

        /// <summary>
        /// Method <c>UpdateScadaButton</c> hides the scada button.
        /// </summary>
		private void UpdateScadaButton()
		{
			buttonShowScada.Visible = false;
	        LVEmsDfig.FunctionType functionType = (LVEmsDfig.FunctionType)moduleForm.SettingsDfig["DfigType"].Value;
		}
		#endregion

		#region Code generated by the Windows Form Designer

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SellaRexGraphicPanel));
            this.languageProvider = new LVLanguagePropertyProvider(this.components);
            this.metersGroupBox = new LVGroupBox();
            this.meter4 = new Meter();
            this.meter3 = new Meter();
            this.meter2 = new Meter();
            this.meter1 = new Meter();
            this.contRefreshButton = new LVCheckBox();
            this.refreshButton = new LVCheckBox();
            this.firstKnobButton = new LVKnobBtn();
            this.firstKnobGrpBox = new LVGroupBox();
            this.secondKnobGrpBox = new LVGroupBox();
            this.secondKnobButton = new LVKnobBtn();
            this.buttonStartStop = new LVCheckBox();
            this.labelStartStop = new LVLabel();
            this.labelStartStopPwm = new LVLabel();
            this.buttonStartStopPwm = new LVCheckBox();
            this.buttonShowScada = new System.Windows.Forms.Button();
            this.buttonShowConnections = new System.Windows.Forms.Button();
            this.encoderGroupBox = new LVGroupBox();
            this.pictureBoxLedOn = new System.Windows.Forms.PictureBox();
            this.pictureBoxLedOff = new System.Windows.Forms.PictureBox();
            this.metersGroupBox.SuspendLayout();
            this.firstKnobGrpBox.SuspendLayout();
            this.secondKnobGrpBox.SuspendLayout();
            this.encoderGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLedOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLedOff)).BeginInit();
            this.SuspendLayout();
            // 
            // metersGroupBox
            // 
            this.metersGroupBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.metersGroupBox.Controls.Add(this.meter4);
            this.metersGroupBox.Controls.Add(this.meter3);
            this.metersGroupBox.Controls.Add(this.meter2);
            this.metersGroupBox.Controls.Add(this.meter1);
            this.metersGroupBox.Controls.Add(this.contRefreshButton);
            this.metersGroupBox.Controls.Add(this.refreshButton);
            this.metersGroupBox.Location = new System.Drawing.Point(323, 6);
            this.metersGroupBox.Name = "metersGroupBox";
            this.metersGroupBox.Size = new System.Drawing.Size(441, 170);
            this.metersGroupBox.TabIndex = 11;
            this.metersGroupBox.TabStop = false;
            this.metersGroupBox.UseCompatibleTextRendering = true;
            // 
            // meter4
            // 
            this.meter4.Active = true;
            this.meter4.AllowDrop = true;
            this.meter4.AnalogRange = ((Meter.Range)(new Meter.Range()));
            this.meter4.AnalogValue = 0;
            this.meter4.BorderStyle = BorderStyle.Fixed3D;
            this.meter4.Clipping = false;
            this.meter4.Description = "PQS1 (E1,I1)";
            this.meter4.DigitalValMax = 9999;
            this.meter4.DigitalValMin = -9999;
            this.meter4.DisplayState = DisplayState.ReadOnly;
            this.meter4.DisplayType = DeviceType.Virtual;
            this.meter4.IsEditable = true;
            this.meter4.IsMeteringEms = false;
            this.meter4.Location = new System.Drawing.Point(375, 50);
            this.meter4.MeterFunction = "lvButton1";
            this.meter4.MeterName = "P4";
            this.meter4.MeterType = null;
            this.meter4.Name = "meter4";
            this.meter4.Precision = "#0.0";
            this.meter4.Size = new System.Drawing.Size(117, 109);
            this.meter4.TabIndex = 5;
            this.meter4.Value = 0;
            this.meter4.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter4SettingsChanged);
            // 
            // meter3
            // 
            this.meter3.Active = true;
            this.meter3.AllowDrop = true;
            this.meter3.AnalogRange = ((Meter.Range)(new Meter.Range()));
            this.meter3.AnalogValue = 0;
            this.meter3.BorderStyle = BorderStyle.Fixed3D;
            this.meter3.Clipping = false;
            this.meter3.Description = "PQS1 (E1,I1)";
            this.meter3.DigitalValMax = 9999;
            this.meter3.DigitalValMin = -9999;
            this.meter3.DisplayState = DisplayState.ReadOnly;
            this.meter3.DisplayType = DeviceType.Virtual;
            this.meter3.IsEditable = true;
            this.meter3.IsMeteringEms = false;
            this.meter3.Location = new System.Drawing.Point(252, 50);
            this.meter3.MeterFunction = "lvButton1";
            this.meter3.MeterName = "P3";
            this.meter3.MeterType = null;
            this.meter3.Name = "meter3";
            this.meter3.Precision = "#0.0";
            this.meter3.Size = new System.Drawing.Size(117, 109);
            this.meter3.TabIndex = 4;
            this.meter3.Value = 0;
            this.meter3.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter3SettingsChanged);
            // 
            // meter2
            // 
            this.meter2.Active = true;
            this.meter2.AllowDrop = true;
            this.meter2.AnalogRange = ((Meter.Range)(new Meter.Range()));
            this.meter2.AnalogValue = 0;
            this.meter2.BorderStyle = BorderStyle.Fixed3D;
            this.meter2.Clipping = false;
            this.meter2.Description = "PQS1 (E1,I1)";
            this.meter2.DigitalValMax = 9999;
            this.meter2.DigitalValMin = -9999;
            this.meter2.DisplayState = DisplayState.ReadOnly;
            this.meter2.DisplayType = DeviceType.Virtual;
            this.meter2.IsEditable = true;
            this.meter2.IsMeteringEms = false;
            this.meter2.Location = new System.Drawing.Point(129, 50);
            this.meter2.MeterFunction = "lvButton1";
            this.meter2.MeterName = "P2";
            this.meter2.MeterType = null;
            this.meter2.Name = "meter2";
            this.meter2.Precision = "#0.0";
            this.meter2.Size = new System.Drawing.Size(117, 109);
            this.meter2.TabIndex = 3;
            this.meter2.Value = 0;
            this.meter2.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter2SettingsChanged);
            // 
            // meter1
            // 
            this.meter1.Active = true;
            this.meter1.AllowDrop = true;
            this.meter1.AnalogRange = ((Meter.Range)(new Meter.Range()));
            this.meter1.AnalogValue = 0;
            this.meter1.BorderStyle = BorderStyle.Fixed3D;
            this.meter1.Clipping = false;
            this.meter1.Description = "PQS1 (E1,I1)";
            this.meter1.DigitalValMax = 9999;
            this.meter1.DigitalValMin = -9999;
            this.meter1.DisplayState = DisplayState.ReadOnly;
            this.meter1.DisplayType = DeviceType.Virtual;
            this.meter1.IsEditable = true;
            this.meter1.IsMeteringEms = false;
            this.meter1.Location = new System.Drawing.Point(6, 50);
            this.meter1.MeterFunction = "lvButton1";
            this.meter1.MeterName = "P1";
            this.meter1.MeterType = null;
            this.meter1.Name = "meter1";
            this.meter1.Precision = "#0.0";
            this.meter1.Size = new System.Drawing.Size(117, 109);
            this.meter1.TabIndex = 2;
            this.meter1.Value = 0;
            this.meter1.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter1SettingsChanged);
            // 
            // contRefreshButton
            // 
            this.contRefreshButton.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.contRefreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.contRefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("contRefreshButton.Image")));
            this.contRefreshButton.Location = new System.Drawing.Point(30, 20);
            this.contRefreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.contRefreshButton.Name = "contRefreshButton";
            this.contRefreshButton.Size = new System.Drawing.Size(24, 23);
            this.contRefreshButton.TabIndex = 1;
            this.contRefreshButton.Tag = "View.ContinuousRefresh";
            this.contRefreshButton.UseVisualStyleBackColor = true;
            this.contRefreshButton.Click += new System.EventHandler(this.OnContRefreshClick);
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.refreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.refreshButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshButton.Image")));
            this.refreshButton.Location = new System.Drawing.Point(6, 20);
            this.refreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(24, 23);
            this.refreshButton.TabIndex = 0;
            this.refreshButton.Tag = "View.Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // firstKnobButton
            // 
            this.firstKnobButton.DragType = DragType.Circular;
            this.firstKnobButton.FineStep = 1F;
            this.firstKnobButton.Invert = false;
            this.firstKnobButton.Location = new System.Drawing.Point(6, 28);
            this.firstKnobButton.MaxAngle = 330F;
            this.firstKnobButton.MaxText = "100";
            this.firstKnobButton.MaxValue = 100F;
            this.firstKnobButton.MinAngle = 30F;
            this.firstKnobButton.MinText = "0";
            this.firstKnobButton.MinValue = 0F;
            this.firstKnobButton.Name = "firstKnobButton";
            this.firstKnobButton.Radius = 50F;
            this.firstKnobButton.ShowArrows = true;
            this.firstKnobButton.Size = new System.Drawing.Size(95, 136);
            this.firstKnobButton.TabIndex = 3;
            this.firstKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstKnobButton.ThickMarkDegre = 30F;
            this.firstKnobButton.ThickMarkVisible = true;
            this.firstKnobButton.Value = 50F;
            this.firstKnobButton.ValueChanged += new KnobButtonChanged(this.OnFirstKnobButtonMovement);
            // 
            // firstKnobGrpBox
            // 
            this.firstKnobGrpBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.firstKnobGrpBox.Controls.Add(this.firstKnobButton);
            this.firstKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.firstKnobGrpBox.Location = new System.Drawing.Point(12, 6);
            this.firstKnobGrpBox.Name = "firstKnobGrpBox";
            this.firstKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.firstKnobGrpBox.TabIndex = 5;
            this.firstKnobGrpBox.TabStop = false;
            this.firstKnobGrpBox.Text = "Duty Cycle";
            // 
            // secondKnobGrpBox
            // 
            this.secondKnobGrpBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.secondKnobGrpBox.Controls.Add(this.secondKnobButton);
            this.secondKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.secondKnobGrpBox.Location = new System.Drawing.Point(123, 6);
            this.secondKnobGrpBox.Name = "secondKnobGrpBox";
            this.secondKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.secondKnobGrpBox.TabIndex = 6;
            this.secondKnobGrpBox.TabStop = false;
            this.secondKnobGrpBox.Text = "Switching Frequency";
            // 
            // secondKnobButton
            // 
            this.secondKnobButton.DragType = DragType.Circular;
            this.secondKnobButton.FineStep = 100F;
            this.secondKnobButton.ForeColor = System.Drawing.Color.White;
            this.secondKnobButton.Invert = false;
            this.secondKnobButton.Location = new System.Drawing.Point(6, 28);
            this.secondKnobButton.MaxAngle = 330F;
            this.secondKnobButton.MaxText = "20000";
            this.secondKnobButton.MaxValue = 20000F;
            this.secondKnobButton.MinAngle = 30F;
            this.secondKnobButton.MinText = "100";
            this.secondKnobButton.MinValue = 100F;
            this.secondKnobButton.Name = "secondKnobButton";
            this.secondKnobButton.Radius = 50F;
            this.secondKnobButton.ShowArrows = true;
            this.mHelpProvider.SetShowHelp(this.secondKnobButton, false);
            this.secondKnobButton.Size = new System.Drawing.Size(95, 136);
            this.secondKnobButton.TabIndex = 3;
            this.secondKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondKnobButton.ThickMarkDegre = 30F;
            this.secondKnobButton.ThickMarkVisible = true;
            this.secondKnobButton.Value = 10000F;
            this.secondKnobButton.ValueChanged += new KnobButtonChanged(this.OnSecondKnobButtonMovement);
            // 
            // buttonStartStop
            // 
            this.buttonStartStop.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonStartStop.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonStartStop.Location = new System.Drawing.Point(255, 62);
            this.buttonStartStop.Name = "buttonStartStop";
            this.buttonStartStop.Size = new System.Drawing.Size(41, 41);
            this.buttonStartStop.TabIndex = 8;
            this.buttonStartStop.UseVisualStyleBackColor = true;
            this.buttonStartStop.Click += new System.EventHandler(this.OnButtonStartStop);
            // 
            // labelStartStop
            // 
            this.labelStartStop.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.labelStartStop.Location = new System.Drawing.Point(243, 31);
            this.labelStartStop.Name = "labelStartStop";
            this.labelStartStop.Size = new System.Drawing.Size(67, 26);
            this.labelStartStop.TabIndex = 10;
            this.labelStartStop.Text = "Start/Stop";
            this.labelStartStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // labelStartStopPwm
            // 
            this.labelStartStopPwm.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.labelStartStopPwm.Location = new System.Drawing.Point(974, 31);
            this.labelStartStopPwm.Name = "labelStartStopPwm";
            this.labelStartStopPwm.Size = new System.Drawing.Size(67, 26);
            this.labelStartStopPwm.TabIndex = 14;
            this.labelStartStopPwm.Text = "Start/Stop";
            this.labelStartStopPwm.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // buttonStartStopPwm
            // 
            this.buttonStartStopPwm.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonStartStopPwm.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonStartStopPwm.Location = new System.Drawing.Point(986, 62);
            this.buttonStartStopPwm.Name = "buttonStartStopPwm";
            this.buttonStartStopPwm.Size = new System.Drawing.Size(41, 41);
            this.buttonStartStopPwm.TabIndex = 13;
            this.buttonStartStopPwm.UseVisualStyleBackColor = true;
            this.buttonStartStopPwm.Click += new System.EventHandler(this.OnButtonStartStopPwm);
            // 
            // buttonShowScada
            // 
            this.buttonShowScada.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonShowScada.AutoSize = true;
            this.buttonShowScada.Location = new System.Drawing.Point(1004, 153);
            this.buttonShowScada.Name = "buttonShowScada";
            this.buttonShowScada.Size = new System.Drawing.Size(125, 23);
            this.buttonShowScada.TabIndex = 19;
            this.buttonShowScada.Text = "SCADA";
            this.buttonShowScada.UseVisualStyleBackColor = true;
            this.buttonShowScada.Click += new System.EventHandler(this.OnButtonShowScadaClick);
            // 
            // buttonShowConnections
            // 
            this.buttonShowConnections.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonShowConnections.Location = new System.Drawing.Point(1004, 124);
            this.buttonShowConnections.Name = "buttonShowConnections";
            this.buttonShowConnections.Size = new System.Drawing.Size(125, 23);
            this.buttonShowConnections.Text = "Connections";
            this.buttonShowConnections.Click += new System.EventHandler(this.OnButtonShowConnections);
            // 
            // encoderGroupBox
            // 
            this.encoderGroupBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.encoderGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.encoderGroupBox.Controls.Add(this.pictureBoxLedOn);
            this.encoderGroupBox.Controls.Add(this.pictureBoxLedOff);
            this.encoderGroupBox.Location = new System.Drawing.Point(793, 6);
            this.encoderGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.encoderGroupBox.Name = "encoderGroupBox";
            this.encoderGroupBox.Padding = new System.Windows.Forms.Padding(0);
            this.encoderGroupBox.Size = new System.Drawing.Size(74, 173);
            this.encoderGroupBox.TabIndex = 20;
            this.encoderGroupBox.TabStop = false;
            this.encoderGroupBox.Text = "Encoder";
            // 
            // pictureBoxLedOn
            // 
            this.pictureBoxLedOn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.pictureBoxLedOn.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLedOn.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLedOn.Image")));
            this.pictureBoxLedOn.Location = new System.Drawing.Point(42, 81);
            this.pictureBoxLedOn.Name = "pictureBoxLedOn";
            this.pictureBoxLedOn.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxLedOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLedOn.TabIndex = 16;
            this.pictureBoxLedOn.TabStop = false;
            // 
            // pictureBoxLedOff
            // 
            this.pictureBoxLedOff.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.pictureBoxLedOff.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLedOff.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLedOff.Image")));
            this.pictureBoxLedOff.Location = new System.Drawing.Point(13, 81);
            this.pictureBoxLedOff.Name = "pictureBoxLedOff";
            this.pictureBoxLedOff.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxLedOff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLedOff.TabIndex = 15;
            this.pictureBoxLedOff.TabStop = false;
            // 
            // SellaRexGraphicPanel
            // 
            this.AllowEndUserDocking = false;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1141, 186);
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.encoderGroupBox);
            this.Controls.Add(this.buttonShowScada);
            this.Controls.Add(this.buttonShowConnections);
            this.Controls.Add(this.labelStartStopPwm);
            this.Controls.Add(this.buttonStartStopPwm);
            this.Controls.Add(this.metersGroupBox);
            this.Controls.Add(this.labelStartStop);
            this.Controls.Add(this.buttonStartStop);
            this.Controls.Add(this.secondKnobGrpBox);
            this.Controls.Add(this.firstKnobGrpBox);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SellaRexGraphicPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            this.metersGroupBox.ResumeLayout(false);
            this.firstKnobGrpBox.ResumeLayout(false);
            this.secondKnobGrpBox.ResumeLayout(false);
            this.encoderGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLedOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLedOff)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private delegate void SetMeterDataDelegate(float[] data, bool pmsg);
	}
}
