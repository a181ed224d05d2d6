/*
 * Holds the parameters of the PWM rectifier and sends each one to a dual 9063 controller, which it
 * fetches from the acquisition factory by the index given to SetModule9063Index. The constructor
 * attaches one handler to the change event of every setting, and that handler passes the changed
 * property name to WriteSetting. WriteSetting reads the value back through the setting indexer and
 * calls the matching controller method, doing nothing while no index is set. A one-second timer,
 * started with StartTimerRange, checks the dual module's input ranges on the UI thread. Wrong
 * ranges force StartStop to Stop and lock both the setting and the module form's start button,
 * while right ranges unlock them. SetDAIOpened and SetDAIClosed decide whether the user is asked
 * before a range update is requested.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using RaltaLia.Settings;
using RaltaLia.Localization;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Instruments.SellaRex.Resources.Translation;

namespace RaltaLia.Instruments.SellaRex
{
    /// <summary>
    /// Settings of the PWM rectifier of the PMSG mode; a change to any of them is written to the
    /// dual 9063 controller through WriteSetting.
    /// </summary>
    public class SellaRexPwmRectifierSettings : Setting
    {
        private const string StringsName = "RaltaLia.Instruments.SellaRex.Resources.Translation.Strings";
        private const int PwmRectifierOrder = 4;

        private StartStopStatus startStop;
        /// <summary>
        /// Each initial value equals its property's DefaultValue attribute, for example 300 for
        /// DCBusVoltage.
        /// </summary>
        private float reactiveCurrentCommand = 0;
        private int phaseAjuster = 0;
        private float activeCurrentKp = 1;
        private float activeCurrentKi = 2;
        private float reactiveCurrentKp = 1;
        private float reactiveCurrentKi = 2;
        private float dcBusVoltage = 300;
        private float controllerKp = 1;
        private float controllerKi = 2;
        /// <summary>
        /// -1 means no dual module: DualController then returns null, and every write and every
        /// range check is skipped.
        /// </summary>
        private int module9063Index = -1;
        /// <summary>
        /// True only while the DAI reported open is the dual module (see SetDAIOpened); it decides
        /// whether a range update needs the user's consent.
        /// </summary>
        private bool daiOpened = false;
        /// <summary>
        /// Set once a wrong range has been handled, so the message is not repeated every second;
        /// StartTimerRange clears it.
        /// </summary>
        private bool rangeUpdateAsked = false;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why OnTimerRange
        /// marshals itself onto the module form's thread.
        /// </summary>
        private System.Timers.Timer rangeTimer;

        public SellaRexPwmRectifierSettings() : base()
        {
            // Every parameter, StartStop included, is sent to the controller as soon as it
            // changes. The handler passes the property name, which must match a case in
            // WriteSetting.
            this["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ReactiveCurrentCommand"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["PhaseAjuster"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ActiveCurrentKp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ActiveCurrentKi"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ReactiveCurrentKp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ReactiveCurrentKi"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["DCBusVoltage"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ControllerKp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ControllerKi"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            // The timer is created stopped, so nothing is checked until StartTimerRange is called.
            rangeTimer = new System.Timers.Timer();
            rangeTimer.Elapsed += new ElapsedEventHandler(OnTimerRange);
            rangeTimer.Interval = 1000;
        }

        [TypeConverter(typeof(EnumerationConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "StartStopPwm", "")]
        [DefaultValue(StartStopStatus.Stop)]
        [Browsable(true)]
        [ReadOnly(false)]
        public StartStopStatus StartStop
        {
            get { return startStop; }
            set { startStop = value; }
        }

        /// <summary>
        /// The Validation arguments bound this command to -3 to 3 with a two-decimal format. The
        /// gains below use 0.01 to 100 for each Kp and 0 to 200 for each Ki.
        /// </summary>
        [Step(0.1f, 0.01f)]
        [Validation(typeof(float), -3f, 3f, "0.00", false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "ReactiveCurrentCommand", "")]
        [DefaultValue(0f)]
        [Browsable(true)]
        [ReadOnly(false)]
        public float ReactiveCurrentCommand
        {
            get { return reactiveCurrentCommand; }
            set { reactiveCurrentCommand = value; }
        }

        /// <summary>
        /// Whole numbers from 0 to 360. WriteSetting unboxes the value with an int cast, so the
        /// setting must hold an Int32.
        /// </summary>
        [Step(1, 1)]
        [Validation(typeof(Int32), (Object)0, (Object)360, "0", false)]
        [TypeConverter(typeof(IntTypeConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "PhaseAjuster", "")]
        [DefaultValue(0)]
        [Browsable(true)]
        [ReadOnly(false)]
        public int PhaseAjuster
        {
            get { return phaseAjuster; }
            set { phaseAjuster = value; }
        }

        [Step(0.1f, 0.01f)]
        [Validation(typeof(float), 0.01f, 100f, "0.00", false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "ActiveCurrentKp", "")]
        [DefaultValue(1.0f)]
        [Browsable(true)]
        [ReadOnly(false)]
        public float ActiveCurrentKp
        {
            get { return activeCurrentKp; }
            set { activeCurrentKp = value; }
        }

        [Step(0.1f, 0.01f)]
        [Validation(typeof(float), 0f, 200f, "0.00", false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "ActiveCurrentKi", "")]
        [DefaultValue(2.0f)]
        [Browsable(true)]
        [ReadOnly(false)]
        public float ActiveCurrentKi
        {
            get { return activeCurrentKi; }
            set { activeCurrentKi = value; }
        }

        [Step(0.1f, 0.01f)]
        [Validation(typeof(float), 0.01f, 100f, "0.00", false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "ReactiveCurrentKp", "")]
        [DefaultValue(1.0f)]
        [Browsable(true)]
        [ReadOnly(false)]
        public float ReactiveCurrentKp
        {
            get { return reactiveCurrentKp; }
            set { reactiveCurrentKp = value; }
        }

        [Step(0.1f, 0.01f)]
        [Validation(typeof(float), 0f, 200f, "0.00", false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "ReactiveCurrentKi", "")]
        [DefaultValue(2.0f)]
        [Browsable(true)]
        [ReadOnly(false)]
        public float ReactiveCurrentKi
        {
            get { return reactiveCurrentKi; }
            set { reactiveCurrentKi = value; }
        }

        /// <summary>
        /// Bounded to 0 to 400 with a whole-number format, and with Step arguments of 10 and 1
        /// where the other values use 0.1 and 0.01.
        /// </summary>
        [Step(10f, 1f)]
        [Validation(typeof(float), 0f, 400f, "0", false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "DCBusVoltageCommand", "")]
        [DefaultValue(300f)]
        [Browsable(true)]
        [ReadOnly(false)]
        public float DCBusVoltage
        {
            get { return dcBusVoltage; }
            set { dcBusVoltage = value; }
        }

        [Step(0.1f, 0.01f)]
        [Validation(typeof(float), 0.01f, 100f, "0.00", false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "ControllerKp", "")]
        [DefaultValue(1.0f)]
        [Browsable(true)]
        [ReadOnly(false)]
        public float ControllerKp
        {
            get { return controllerKp; }
            set { controllerKp = value; }
        }

        [Step(0.1f, 0.01f)]
        [Validation(typeof(float), 0f, 200f, "0.00", false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Translation(StringsName, PwmRectifierOrder, "FctSettingsPwmRectifier", "ControllerKi", "")]
        [DefaultValue(2.0f)]
        [Browsable(true)]
        [ReadOnly(false)]
        public float ControllerKi
        {
            get { return controllerKi; }
            set { controllerKi = value; }
        }

        /// <summary>
        /// Writes a setting to the dual 9063 controller; nothing is written while no dual module is
        /// set (index -1).
        /// </summary>
        public override void WriteSetting(string name)
        {
            // The controller is looked up again on every write, so a later SetModule9063Index
            // takes effect without rebuilding this object.
            IEmsDaiController daiController = DualController();
            if (daiController == null)
                return;
            switch (name)
            {
                case "StartStop":
                    // Start maps to power on, and any other status to off. Values are unboxed with
                    // exact casts, so a value boxed as another type, such as a double in a float
                    // setting, throws InvalidCastException.
                    daiController.SetPwmRectifierPower((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start);
                    break;
                case "ReactiveCurrentCommand":
                    daiController.SetPwmRectifierReactiveCurrentCommand((float)this["ReactiveCurrentCommand"].Value);
                    break;
                case "PhaseAjuster":
                    daiController.SetPwmRectifierPhaseAjuster((int)this["PhaseAjuster"].Value);
                    break;
                case "ActiveCurrentKp":
                    daiController.SetPwmRectifierActiveCurrentKp((float)this["ActiveCurrentKp"].Value);
                    break;
                case "ActiveCurrentKi":
                    daiController.SetPwmRectifierActiveCurrentKi((float)this["ActiveCurrentKi"].Value);
                    break;
                case "ReactiveCurrentKp":
                    daiController.SetPwmRectifierReactiveCurrentKp((float)this["ReactiveCurrentKp"].Value);
                    break;
                case "ReactiveCurrentKi":
                    daiController.SetPwmRectifierReactiveCurrentKi((float)this["ReactiveCurrentKi"].Value);
                    break;
                case "DCBusVoltage":
                    daiController.SetPwmRectifierDCBusVoltage((float)this["DCBusVoltage"].Value);
                    break;
                case "ControllerKp":
                    daiController.SetPwmRectifierControllerKp((float)this["ControllerKp"].Value);
                    break;
                case "ControllerKi":
                    daiController.SetPwmRectifierControllerKi((float)this["ControllerKi"].Value);
                    break;
                // PMSG, DFIG, Refresh and RefreshScadaMeters are not properties of this class but
                // command names that a caller passes directly. Any name not listed here is
                // ignored.
                case "PMSG":
                    // The dual module runs the PWM rectifier of the PMSG.
                    daiController.SetDfigType(LVEmsDfig.FunctionType.PMSG);
                    break;
                case "DFIG":
                    daiController.SetDfigType(LVEmsDfig.FunctionType.DFIG_NONBYP);
                    break;
                case "Refresh":
                case "RefreshScadaMeters":
                    daiController.RefreshDfig();
                    break;
            }
        }

        /// <summary>
        /// StartStop is left out, so writing all settings never starts the rectifier.
        /// </summary>
        public override void WriteAllSettings()
        {
            // Each call repeats the controller lookup; with index -1, all nine return at once.
            WriteSetting("ReactiveCurrentCommand");
            WriteSetting("PhaseAjuster");
            WriteSetting("ActiveCurrentKp");
            WriteSetting("ActiveCurrentKi");
            WriteSetting("ReactiveCurrentKp");
            WriteSetting("ReactiveCurrentKi");
            WriteSetting("DCBusVoltage");
            WriteSetting("ControllerKp");
            WriteSetting("ControllerKi");
        }

        /// <summary>
        /// Starts the supervision of the dual module's input ranges; a wrong range is reported once.
        /// </summary>
        public void StartTimerRange()
        {
            // Cleared so that a wrong range found after this start is reported again, even if it
            // was reported before.
            rangeUpdateAsked = false;
            rangeTimer.Start();
        }

        public void StopTimerRange()
        {
            rangeTimer.Stop();
        }

        public void SetModule9063Index(int index)
        {
            module9063Index = index;
        }

        public void SetDAIOpened(int moduleIndex)
        {
            // With module9063Index at 2, SetDAIOpened(2) gives true and SetDAIOpened(1) gives
            // false, so the index must be set before the DAI is reported open.
            daiOpened = (moduleIndex == module9063Index);
        }

        public void SetDAIClosed()
        {
            daiOpened = false;
        }

        protected void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            WriteSetting(args.Setting.PropertyName);
        }

        private IEmsDaiController DualController()
        {
            // -1 is the value until SetModule9063Index is given another index.
            if (module9063Index == -1)
                return null;
            RaltaLia.AcqInterfaces.IFactory factory = SellaRex.GetApp().Module.AcqFactory;
            // The cast throws InvalidCastException if the instance at that index does not
            // implement IEmsDaiController.
            return (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);
        }

        /// <summary>
        /// Same rule as the DFIG functions: E1 to E4 at BIP_10V, I1 at BIP_500mA, I2 to I4 at
        /// BIP_50mA; any other range stops the rectifier and locks its Start.
        /// </summary>
        private void OnTimerRange(Object source, ElapsedEventArgs e)
        {
            // Stopped first so that no other tick starts while this one runs, which can last as
            // long as the message box below stays open. Every path ends by restarting the timer.
            rangeTimer.Stop();
            IEmsDaiController daiController = DualController();
            if (daiController == null)
            {
                // With no dual module yet, polling continues every second until an index is set.
                rangeTimer.Start();
                return;
            }
            SellaRex app = SellaRex.GetApp();
            SellaRexModuleForm moduleForm = (SellaRexModuleForm)app.Module.ModuleForm;
            // On the timer thread, Invoke reruns the whole handler synchronously on the form's
            // thread and this call returns. The rerun does its own stop, lookup and restart.
            if (moduleForm.InvokeRequired)
            {
                moduleForm.Invoke(new ElapsedEventHandler(OnTimerRange), new object[] { source, e });
                return;
            }
            // Sets the UI culture of the form's thread from LVLanguage, so the Strings resources
            // in the message come out in the chosen language.
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(LVLanguage.GetLanguage());
            // Input 0 is I1 and must be BIP_500mA. The loop requires E1 to E4 (inputs 0 to 3) at
            // BIP_10V and I2 to I4 (inputs 1 to 3) at BIP_50mA, so, for example, E3 at any other
            // range clears rangesRight for this tick.
            bool rangesRight = daiController.GetInputRangeSettingI(0) == LVEmsGlobal.InputRangeI.BIP_500mA;
            for (int input = 0; input < 4; input++)
            {
                rangesRight &= daiController.GetInputRangeSettingE(input) == LVEmsGlobal.InputRangeE.BIP_10V;
                if (input > 0)
                    rangesRight &= daiController.GetInputRangeSettingI(input) == LVEmsGlobal.InputRangeI.BIP_50mA;
            }
            if (!rangesRight)
            {
                // Changed only when not already Stop, and through the setting object, whose change
                // event the constructor tied to WriteSetting.
                if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stop)
                {
                    this["StartStop"].Value = StartStopStatus.Stop;
                }
                // The lock and the unlock are repeated on every tick, so they follow the ranges
                // within about a second of a change.
                this["StartStop"].ReadOnly = true;
                moduleForm.DfigGraphicPanel.ButtonStartStopPwm.Enabled = false;
                if (!rangeUpdateAsked)
                {
                    rangeUpdateAsked = true;
                    // With the DAI open, the user is asked before the ranges are changed.
                    if (!daiOpened || MessageBox.Show(moduleForm, Strings.WarningRangeE1HE2HE3HE4HI1HI2LI3LI4L + "\n\n" + Strings.RangeChangingOption,
                        Strings.LKEY_120, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.DFIG, module9063Index);
                    }
                }
            }
            else
            {
                this["StartStop"].ReadOnly = false;
                moduleForm.DfigGraphicPanel.ButtonStartStopPwm.Enabled = true;
            }
            rangeTimer.Start();
        }
    }
}
