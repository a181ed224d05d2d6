/*
 * Holds the editable turbine settings for one 8960 module and sends them to its controller. The
 * constructor hooks four settings so that each change calls WriteSetting with the property's name.
 * WriteSetting looks up the controller through the application module and module8960Index, then
 * acts on that name. Besides property names it accepts the commands NormalView, ScadaView and
 * RefreshScadaMeters, and the two view commands report a view-change code on the module form. Call
 * SetModule8960Index before writing if the target is not module 0.
 */
using RaltaLia.Settings;
using System.ComponentModel;
using RaltaLia.LVDacEms.LVEmsCommon;
using DO = RaltaLia.Acq.Interfaces.IDiscreteOutput;
using System.Resources;
using System.Reflection;
using RaltaLia.Instruments.SellaRex.Resources.Translation;

namespace RaltaLia.Instruments.SellaRex
{
    public class SellaRexSettings8960 : Setting
    {
        /// <summary>
        /// Each value equals its frequency in hertz, and each carries a translation key for
        /// display.
        /// </summary>
        public enum OutputFrequencyEnum
        {
            [TranslationAttribute("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", "Freq50")]
            Freq50 = 50,
            [TranslationAttribute("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", "Freq60")]
            Freq60 = 60
        }
        /// <summary>
        /// Numeric values are 0 for 60 Hz and 1 for 50 Hz; the acNetwork field below uses the
        /// LVEmsGlobal type, not this one.
        /// </summary>
        public enum ACNetwork
        {
            Net_60Hz = 0,
            Net_50Hz = 1
        }

        private StartStopStatus startStop;
        private LVEms8960.HydraulicTurbineType htType;
        /// <summary>
        /// Starts at the same value as the property's DefaultValue attribute.
        /// </summary>
        private float htVaneSpeedMax = 10;
        private float htInertia = 0.2f;
        private LVEmsGlobal.ACNetwork acNetwork;
        /// <summary>
        /// Instance index passed to the factory on every write, so a change takes effect at the
        /// next WriteSetting.
        /// </summary>
        private int module8960Index = 0;

        /// <summary>
        /// Settings are looked up by property name string, so renaming a property means updating
        /// these keys as well as the cases in WriteSetting.
        /// </summary>
        public SellaRexSettings8960() : base()
        {
            this["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["HtType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["HtVaneSpeedMax"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["HtInertia"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
        }

        [LocalizableAttribute(true)]
        [TranslationAttribute("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", 4, "FunctionSettings8960", "LKEY_129", "")]
        [DefaultValue(StartStopStatus.Stop)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        public StartStopStatus StartStop
        {
            // The setter only stores the value; commands reach the controller through
            // WriteSetting.
            get { return startStop; }
            set { startStop = value; }
        }

        [TypeConverter(typeof(EnumerationConverter))]
        [TranslationAttribute("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", 4, "FunctionSettings8960", "SettingHtTurbineTypeName", "SettingHtTurbineTypeDesc")]
        [DefaultValue(LVEms8960.HydraulicTurbineType.Francis)]
        [LocalizableAttribute(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        public LVEms8960.HydraulicTurbineType HtType
        {
            get { return htType; }
            set { htType = value; }
        }

        [ReadOnly(false)]
        [LocalizableAttribute(true)]
        [Browsable(true)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [ValidationAttribute(typeof(float), 0f, 100f, "0.0", false)]
        [StepAttribute(1f, 0.1f)]
        [TranslationAttribute("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", 4, "FunctionSettings8960", "SettingHtVaneSpeedMaxName", "SettingHtVaneSpeedMaxDesc")]
        [DefaultValue(10f)]
        public float HtVaneSpeedMax
        {
            get { return htVaneSpeedMax; }
            set { htVaneSpeedMax = value; }
        }

        [ReadOnly(false)]
        [ValidationAttribute(typeof(float), 0.005f, 1f, "0.000", false)]
        [DefaultValue(0.2f)]
        [Browsable(true)]
        [StepAttribute(0.005f, 0.01f)]
        [TypeConverter(typeof(RaltaLia.Settings.FloatTypeConverter))]
        [LocalizableAttribute(true)]
        [TranslationAttribute("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", 4, "FunctionSettings8960", "SettingHtInertiaName", "SettingHtInertiaDesc")]
        public float HtInertia
        {
            get { return htInertia; }
            set { htInertia = value; }
        }

        /// <summary>
        /// Resolves the module, form and controller again on each call, so the current
        /// module8960Index is always used. error stays NO_ERROR unless a view command sets it.
        /// </summary>
        public override void WriteSetting(string name)
        {
            SellaRexModule module = SellaRex.GetApp().Module;
            SellaRexModuleForm moduleForm = (SellaRexModuleForm)module.ModuleForm;
            RaltaLia.AcqInterfaces.IFactory acqFactory = module.AcqFactory;
            IEmsDaiController daiController = (IEmsDaiController)acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), module8960Index);
            LVEmsGlobal.ErrorType error = LVEmsGlobal.ErrorType.NO_ERROR;
            switch (name)
            {
                case "StartStop":
                    // The status is sent as an int first, then the firmware is powered on only for
                    // Start; any other value powers it off.
                    daiController.Set8960OpStatus((int)this["StartStop"].Value);
                    if ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start)
                        daiController.StartInFirmware(LVEms8960.Power.On);
                    else
                        daiController.StartInFirmware(LVEms8960.Power.Off);
                    break;
                case "HtType":
                    daiController.Set8960HtType((LVEms8960.HydraulicTurbineType)this["HtType"].Value);
                    break;
                case "HtVaneSpeedMax":
                    // Reads the backing field directly, while the other cases read the value
                    // through the setting indexer.
                    daiController.Set8960HtVaneSpeedMax(htVaneSpeedMax);
                    break;
                case "HtInertia":
                    daiController.Set8960HtInertia((float)this["HtInertia"].Value);
                    break;
                case "NormalView":
                    error = LVEmsGlobal.ErrorType.SellaRex_CHANGEAPPLICATIONTONORMAL;
                    break;
                case "ScadaView":
                    // Order matters here: start the module, set load type and control mode, resend
                    // all three turbine parameters, then refresh.
                    daiController.Start8960();
                    daiController.Set8960LoadType(12); //Dfig
                    daiController.Set8960ControlMode(2);
                    daiController.Set8960HtType((LVEms8960.HydraulicTurbineType)this["HtType"].Value);
                    daiController.Set8960HtInertia((float)this["HtInertia"].Value);
                    daiController.Set8960HtVaneSpeedMax((float)this["HtVaneSpeedMax"].Value);
                    daiController.Refresh8960();
                    error = LVEmsGlobal.ErrorType.SellaRex_CHANGEAPPLICATIONTOSCADA;
                    break;
                case "RefreshScadaMeters":
                    daiController.Refresh8960();
                    break;
                // Unknown names are ignored without error.
                default:
                    break;
            }
            // Only NormalView and ScadaView reach this point with a code to report.
            if (error != LVEmsGlobal.ErrorType.NO_ERROR)
            {
                moduleForm.RaiseError(error);
            }
        }
        
        /// <summary>
        /// Sends the three turbine parameters but not StartStop, so calling it never starts or
        /// stops the unit.
        /// </summary>
        public override void WriteAllSettings()
        {
            WriteSetting("HtType");
            WriteSetting("HtVaneSpeedMax");
            WriteSetting("HtInertia");
        }

        public void SetPackages(int[] package)
        {
        }

        /// <summary>
        /// acNetwork is only stored and returned; no shown code sends it to the controller.
        /// </summary>
        public LVEmsGlobal.ACNetwork GetACNetwork()
        {
            return this.acNetwork;
        }

        public void SetACNetwork(LVEmsGlobal.ACNetwork networkFreq)
        {
            this.acNetwork = networkFreq;
        }

        public void SetModule8960Index(int index)
        {
            module8960Index = index;
        }

        /// <summary>
        /// The changed property's name becomes the WriteSetting command, e.g. editing HtInertia
        /// sends Set8960HtInertia.
        /// </summary>
        protected void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            WriteSetting(args.Setting.PropertyName);
        }

        /// <summary>
        /// Makes the three turbine properties visible; StartStop is left unchanged.
        /// </summary>
        private void UpdateInterface()
        {
            this["HtType"].Visible = true;
            this["HtVaneSpeedMax"].Visible = true;
            this["HtInertia"].Visible = true;
        }
    }
}
