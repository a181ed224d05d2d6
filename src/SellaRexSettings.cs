/*
 * Holds the parameters of a drive-control function as a Setting subclass: function type, speed
 * command, current references, flux, torque and reactive gains, six switch states and start/stop.
 * Attributes describe each property to the property editor, giving its range, step, default and
 * display group. The constructor routes each named setting's SettingsChanged to OnSettingsChanged,
 * which passes the change to WriteSetting. WriteSetting forwards the value to the controller that
 * the acquisition factory returns for module9063Index. A change of DfigType also stops the motor,
 * resets the switches to AUTO, restarts a one-second timer and rebuilds which settings are
 * visible. The timer handler runs on the form's thread, compares eight input ranges read from the
 * controller with a required set, locks start/stop while they differ, and offers or sends a range
 * update once after each function change.
 */
#region [Using Statements]
using System;
using RaltaLia.Settings;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Collections.Generic;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments.SellaRex.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Localization;
#endregion

namespace RaltaLia.Instruments.SellaRex
{
	/// <summary>
	/// Implementation of SellaRexSetting
	/// </summary>
	public class SellaRexSettings : Setting
	{
		/// <summary>
		/// Electrical network frequency
		/// </summary>
		public enum ACNetwork { Net_60Hz, Net_50Hz};

		/// <summary>
		/// Output frequency constant values
		/// </summary>
		public enum OutputFrequencyEnum
		{
			/// <summary>
			/// The underlying value of each member is the number in its name, so casting to int
			/// gives 50 or 60; the attribute only supplies the key of its display text.
			/// </summary>
			[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", "Freq50")]
			Freq50 = 50,
			[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", "Freq60")]
			Freq60 = 60
		};
		/// <summary>
		/// These values are passed as the second Translation argument of the properties below, so
		/// each property carries one of five group numbers: 5 for the function selector, 4 for the
		/// switches and start/stop, 3 speed, 2 reactive, 1 vector.
		/// </summary>
		public const int FunctionSelectionOrder = 5;
		public const int FunctionSettingsOrder = 4;
		public const int SpeedControlOrder = 3;
		public const int ReactivePowerControlOrder = 2;
		public const int VectorControlOrder = 1;
		#region Attributes

		/// <summary>
		/// Backing field that UpdateInterface switches on, whereas OnSettingsChanged, WriteSetting
		/// and OnTimerRange read this["DfigType"].Value instead.
		/// </summary>
		private LVEmsDfig.FunctionType dfigType;
		/// <summary>
		/// The initial values of these numeric fields equal the DefaultValue attributes of their
		/// properties: 1000, 25, 25, 0, 3, 1, 2, 1, 2, 5 and 15.
		/// </summary>
		private int speedCommand = 1000;
		private float speedKp = 25;
		private float speedKi = 25;
		
		private float dfigId = 0;
		private float dfigIq = 3;

		private float fluxKp = 1;
		private float fluxKi = 2;
		
		private float torqueKp = 1;
		private float torqueKi = 2;

		private float reactiveKp = 5;
		private float reactiveKi = 15;

		/// <summary>
		/// The start/stop and switch fields have no initializer, so they hold their enum's zero
		/// value until assigned.
		/// </summary>
		private StartStopStatus startStop;
		private LVEmsDfig.QState q1;
		private LVEmsDfig.QState q2;
		private LVEmsDfig.QState q3;
		private LVEmsDfig.QState q4;
		private LVEmsDfig.QState q5;
		private LVEmsDfig.QState q6;
		/// <summary>
		/// Created in the constructor but not started there; it is started only by a DfigType
		/// change in OnSettingsChanged and by the end of each OnTimerRange pass, and stopped by
		/// StopTimerRange.
		/// </summary>
		System.Timers.Timer rangeTimer;
		/// <summary>
		/// OnTimerRange declares locals named rangeE4 and rangeI4, which hide these two fields
		/// inside that method.
		/// </summary>
		private LVEmsGlobal.InputRangeE rangeE4 = LVEmsGlobal.InputRangeE.BIP_10V;
		private LVEmsGlobal.InputRangeI rangeI4 = LVEmsGlobal.InputRangeI.BIP_500mA;
		/// <summary>
		/// Set true on a function change, either by OnSettingsChanged or through FctChanged, and
		/// cleared by every OnTimerRange pass, so the range-update prompt can appear at most once
		/// per change.
		/// </summary>
		private Boolean fctChanged;
		/// <summary>
		/// Stored and returned only by SetACNetwork and GetACNetwork within this class.
		/// </summary>
		private LVEmsGlobal.ACNetwork acNetwork;
		/// <summary>
		/// When false, OnSettingsChanged refuses DFIG_VECTOR_CONTROL and puts the selector back to
		/// speed control.
		/// </summary>
		private Boolean dfigDualEnabled = true;
		/// <summary>
		/// Chooses which controller instance every factory lookup in this class returns; it stays 0
		/// until SetModule9063Index is called.
		/// </summary>
		private int module9063Index;
		/// <summary>
		/// True only after SetDAIOpened received an index equal to module9063Index; decides whether
		/// OnTimerRange asks before sending a range update or sends it directly.
		/// </summary>
		private Boolean daiOpened=false;
		/// <summary>
		/// Records that the last function type written was vector control, so that leaving it
		/// raises the cancellation alert once.
		/// </summary>
		private Boolean lastTypePmsg = false;

		#endregion //Attributes

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public SellaRexSettings()
		{
			// The subscribed names must equal the property names, because WriteSetting and
			// OnSettingsChanged both switch on args.Setting.PropertyName. "Refresh" is not
			// subscribed, so it reaches the controller only through a direct WriteSetting call.
			this["DfigType"].SettingsChanged += OnSettingsChanged;
			this["StartStop"].SettingsChanged += OnSettingsChanged;
			this["SpeedCommand"].SettingsChanged += OnSettingsChanged;
			this["SpeedKp"].SettingsChanged += OnSettingsChanged;
			this["SpeedKi"].SettingsChanged += OnSettingsChanged;
			this["DFIGId"].SettingsChanged += OnSettingsChanged;
			this["DFIGIq"].SettingsChanged += OnSettingsChanged;
			this["FluxKp"].SettingsChanged += OnSettingsChanged;
			this["FluxKi"].SettingsChanged += OnSettingsChanged;
			this["TorqueKp"].SettingsChanged += OnSettingsChanged;
			this["TorqueKi"].SettingsChanged += OnSettingsChanged;
			this["ReactiveKp"].SettingsChanged += OnSettingsChanged;
			this["ReactiveKi"].SettingsChanged += OnSettingsChanged;
			this["Q1"].SettingsChanged += OnSettingsChanged;
			this["Q2"].SettingsChanged += OnSettingsChanged;
			this["Q3"].SettingsChanged += OnSettingsChanged;
			this["Q4"].SettingsChanged += OnSettingsChanged;
			this["Q5"].SettingsChanged += OnSettingsChanged;
			this["Q6"].SettingsChanged += OnSettingsChanged;
			// AutoReset is left at its default, but OnTimerRange stops the timer on entry and
			// starts it again at the end, so passes do not pile up.
			rangeTimer = new System.Timers.Timer();
			rangeTimer.Elapsed += new ElapsedEventHandler(OnTimerRange);
			rangeTimer.Interval = 1000;
		}

		#endregion //Constructors

		#region Public Properties

		#region DfigType

		/// <summary>
		/// A change to this selector goes through OnSettingsChanged, which resets start/stop and
		/// the switches and rebuilds visibility. SetPackages narrows the values it may take.
		/// </summary>
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", FunctionSelectionOrder,"LKEY_124", "LKEY_123", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		[DefaultValue(LVEmsDfig.FunctionType.DFIG_SPEED_CONTROL)]
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		public LVEmsDfig.FunctionType DfigType
		{
			get { return dfigType; }
			set { dfigType = value; }
		}
		#endregion

		#region SpeedCommand
		/// <summary> 
		///  SpeedCommand
		/// </summary> 
		[Validation(typeof(Int32), (Object)0, (Object)2500, "0", false)]
		[TypeConverter(typeof(IntTypeConverter))]
		[Step(10, 1)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", SpeedControlOrder, "FctDfigSpeedControl", "SpeedCommand", "")]
		[DefaultValue(1000)]
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		public int SpeedCommand
		{
			// The Validation attribute bounds the value to 0–2500 in steps of 10 (fine step 1);
			// the setter itself stores any int without checking.
			get
			{
				return speedCommand;
			}
			set
			{
				speedCommand = value;
			}
		}
		#endregion SpeedCommand

		#region SpeedKp
		/// <summary> 
		///  SpeedKp
		/// </summary> 
		[Step(0.1f, 0.01f)]
		[Validation(typeof(float), 0.01f, 100f, "0.00", false)]
		[DefaultValue(25.0f)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", SpeedControlOrder, "FctDfigSpeedControl", "FocSpeedKp", "")]
		public float SpeedKp
		{
			// The proportional gains SpeedKp, FluxKp, TorqueKp and ReactiveKp are bounded by their
			// Validation attributes to 0.01–100. The integral gains SpeedKi, FluxKi, TorqueKi and
			// ReactiveKi are bounded to 0–200. All eight are shown with two decimals, and the
			// setters do no checking.
			get
			{
				return speedKp;
			}
			set
			{
				speedKp = value;
			}
		}
		#endregion //SpeedKp

		#region SpeedKi
		/// <summary> 
		///  SpeedKi
		/// </summary> 
		[Step(0.1f, 0.01f)]
		[Validation(typeof(float), 0.0f, 200f, "0.00", false)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", SpeedControlOrder, "FctDfigSpeedControl", "FocSpeedKi", "")]
		[DefaultValue(25.0f)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		public float SpeedKi
		{
			get
			{
				return speedKi;
			}
			set
			{
				speedKi = value;
			}
		}
		#endregion //SpeedKi

		#region DFIGId
		/// <summary> 
		///  DFIGId
		/// </summary> 
		[Step(1f, 0.1f)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", VectorControlOrder, "FctDfigVectorControl", "FocIdCurrent", "")]
		[DefaultValue(0.0f)]
		[Validation(typeof(float), 0f, 5f, "0.0", false)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		public float DFIGId
		{
			// Validation bounds this current reference to 0–5 with one decimal, stepping by 1 or
			// 0.1.
			get
			{
				return dfigId;

			}
			set
			{
				dfigId = value;
			}
		}
		#endregion

		#region DFIGIq
		/// <summary> 
		///  DFIGIq
		/// </summary> 
		[Step(1f, 0.1f)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", VectorControlOrder, "FctDfigVectorControl", "FocIqCurrent", "")]
		[DefaultValue(3.0f)]
		[Validation(typeof(float), 0f, 3f, "0.0", false)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		public float DFIGIq
		{
			// Bounded to 0–3, so its default of 3 sits at the upper limit.
			get
			{
				return dfigIq;

			}
			set
			{
				dfigIq = value;
			}
		}
		#endregion

		#region FluxKp
		/// <summary> 
		///  FluxKp
		/// </summary> 
		[Step(0.1f, 0.01f)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", VectorControlOrder, "FctDfigVectorControl", "FocFluxKp", "")]
		[DefaultValue(1.0f)]
		[Validation(typeof(float), 0.01f, 100f, "0.00", false)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		public float FluxKp
		{
			get
			{
				return fluxKp;
			}
			set
			{
				fluxKp = value;
			}
		}
		#endregion //FluxKp

		#region FluxKi
		/// <summary> 
		///  FluxKi
		/// </summary> 
		[Step(0.1f, 0.01f)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", VectorControlOrder, "FctDfigVectorControl", "FocFluxKi", "")]
		[DefaultValue(2.0f)]
		[Validation(typeof(float), 0f, 200f, "0.00", false)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		public float FluxKi
		{
			get
			{
				return fluxKi;
			}
			set
			{
				fluxKi = value;
			}
		}
		#endregion //FluxKi

		#region TorqueKp
		/// <summary> 
		///  TorqueKp
		/// </summary> 
		[Step(0.1f, 0.01f)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", VectorControlOrder, "FctDfigVectorControl", "FocTorqueKp", "")]
		[DefaultValue(1.0f)]
		[Validation(typeof(float), 0.01f, 100f, "0.00", false)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		public float TorqueKp
		{
			get
			{
				return torqueKp;
			}
			set
			{
				torqueKp = value;
			}
		}
		#endregion //TorqueKp

		#region TorqueKi
		/// <summary> 
		///  TorqueKi
		/// </summary> 
		[Step(0.1f, 0.01f)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", VectorControlOrder, "FctDfigVectorControl", "FocTorqueKi", "")]
		[DefaultValue(2.0f)]
		[Validation(typeof(float), 0f, 200f, "0.00", false)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		public float TorqueKi
		{
			get
			{
				return torqueKi;
			}
			set
			{
				torqueKi = value;
			}
		}
		#endregion //TorqueKi

		#region ReactiveKp
		/// <summary>
		/// Grouped under ReactivePowerControlOrder together with ReactiveKi; WriteSetting sends it
		/// with SetDfigReactiveKp.
		/// </summary>
		[Step(0.1f, 0.01f)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", ReactivePowerControlOrder, "FctDfigReactiveControl", "ReactiveKp", "")]
		[DefaultValue(5.0f)]
		[Validation(typeof(float), 0.01f, 100f, "0.00", false)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		public float ReactiveKp
		{
			get
			{
				return reactiveKp;
			}
			set
			{
				reactiveKp = value;
			}
		}
		#endregion //ReactiveKp

		#region ReactiveKi
		[Step(0.1f, 0.01f)]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", ReactivePowerControlOrder, "FctDfigReactiveControl", "ReactiveKi", "")]
		[DefaultValue(15.0f)]
		[Validation(typeof(float), 0f, 200f, "0.00", false)]
		[Browsable(true)]
		[Localizable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		public float ReactiveKi
		{
			get
			{
				return reactiveKi;
			}
			set
			{
				reactiveKi = value;
			}
		}
		#endregion //ReactiveKi

		#region Q1
		/// <summary>
		/// The switch properties are declared as partner pairs, Q1/Q4, Q2/Q5 and Q3/Q6, matching
		/// the pairs checked against each other in WriteSetting. All six default to OPEN, and
		/// OnSettingsChanged sets them to AUTO on a function change.
		/// </summary>
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ1", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsDfig.QState.OPEN)]
		[Localizable(true)]
		public LVEmsDfig.QState Q1
		{
			get { return q1; }
			set { q1 = value; }
		}
		#endregion //Q1

		#region Q4
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ4", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsDfig.QState.OPEN)]
		[Localizable(true)]
		public LVEmsDfig.QState Q4
		{
			get { return q4; }
			set { q4 = value; }
		}
		#endregion //Q4

		#region Q2
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ2", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsDfig.QState.OPEN)]
		[Localizable(true)]
		public LVEmsDfig.QState Q2
		{
			get { return q2; }
			set { q2 = value; }
		}
		#endregion //Q2

		#region Q5
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ5", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsDfig.QState.OPEN)]
		[Localizable(true)]
		public LVEmsDfig.QState Q5
		{
			get { return q5; }
			set { q5 = value; }
		}
		#endregion //Q5

		#region Q3
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ3", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsDfig.QState.OPEN)]
		[Localizable(true)]
		public LVEmsDfig.QState Q3
		{
			get { return q3; }
			set { q3 = value; }
		}
		#endregion //Q3

		#region Q6
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "SettingQ6", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		[Browsable(true)]
		[ReadOnly(false)]
		[DefaultValue(LVEmsDfig.QState.OPEN)]
		[Localizable(true)]
		public LVEmsDfig.QState Q6
		{
			get { return q6; }
			set { q6 = value; }
		}
		#endregion //Q6

		#region StartStop
		/// <summary> 
		/// Start/stop status
		/// </summary> 
		[TypeConverter(typeof(EnumerationConverter))]
		[Translation("RaltaLia.Instruments.SellaRex.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "LKEY_129", "")]
		[DefaultValue(StartStopStatus.Stop)]
		[Localizable(true)]
		[Browsable(true)]
		[ReadOnly(false)]
		public StartStopStatus StartStop
		{
			// WriteSetting turns this into a boolean for the controller; OnTimerRange forces it to
			// Stop and makes it read-only while the input ranges do not match.
			get { return startStop; }
			set { startStop = value; }
		}
		#endregion//StartStop 

		/// <summary>
		/// Set the fctChanged attribute at True if a function has been changed.
		/// </summary>
		public bool FctChanged
		{
			// Write-only; setting it true makes the next OnTimerRange pass with mismatched ranges
			// prompt for, or send, a range update.
			set { fctChanged = value;}
		}
		#endregion //Properties

		#region Public Methods

		/// <summary>
		/// Write a setting to the worker
		/// </summary>
		/// <param name="name">Setting's name</param>
		public override void WriteSetting(String name)
		{
			// The module, form and controller are looked up again on every call, so a change made
			// by SetModule9063Index takes effect on the next write.
			SellaRexModule module = SellaRex.GetApp().Module;
			SellaRexModuleForm moduleForm =(SellaRexModuleForm)module.ModuleForm;
			IFactory factory = module.AcqFactory;
			IEmsDaiController daiController =(IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);
			LVEmsGlobal.ErrorType err = LVEmsGlobal.ErrorType.NO_ERROR;
			// An unrecognised name matches no case, sends nothing and leaves err at NO_ERROR.
			switch (name)
			{
				// Example: from speed to vector control raises DFIG_VECTOR_ALERT and sets
				// lastTypePmsg; from vector to reactive raises DFIG_VECTOR_ALERT_CANCELLED and
				// clears it; from reactive to speed raises nothing.
				case "DfigType":
					daiController.SetDfigType((LVEmsDfig.FunctionType)this["DfigType"].Value);
					if ((LVEmsDfig.FunctionType)this["DfigType"].Value == LVEmsDfig.FunctionType.DFIG_VECTOR_CONTROL)
					{
						err = LVEmsGlobal.ErrorType.DFIG_VECTOR_ALERT;
						lastTypePmsg = true;
					}
					else
					{
						if(lastTypePmsg)
							err = LVEmsGlobal.ErrorType.DFIG_VECTOR_ALERT_CANCELLED;
						lastTypePmsg = false;
					}
					break;
				case "StartStop":
					// The controller receives true only for Start; every other status sends false.
					daiController.SetDfigPower(((StartStopStatus)this["StartStop"].Value == StartStopStatus.Start));
					break;
				case "SpeedCommand":
					daiController.SetDfigSpeedCommand((int)this["SpeedCommand"].Value);
					break;
				case "SpeedKp":
					daiController.SetDfigSpeedKp((float)this["SpeedKp"].Value);
					break;
				case "SpeedKi":
					daiController.SetDfigSpeedKi((float)this["SpeedKi"].Value);
					break;
				case "DFIGId":
					daiController.SetDfigId((float)this["DFIGId"].Value);
					break;
				case "DFIGIq":
					daiController.SetDfigIq((float)this["DFIGIq"].Value);
					break;
				case "FluxKp":
					daiController.SetDfigFluxKp((float)this["FluxKp"].Value);
					break;
				case "FluxKi":
					daiController.SetDfigFluxKi((float)this["FluxKi"].Value);
					break;
				case "TorqueKp":
					daiController.SetDfigTorqueKp((float)this["TorqueKp"].Value);
					break;
				case "TorqueKi":
					daiController.SetDfigTorqueKi((float)this["TorqueKi"].Value);
					break;
				case "ReactiveKp":
					daiController.SetDfigReactiveKp((float)this["ReactiveKp"].Value);
					break;
				case "ReactiveKi":
					daiController.SetDfigReactiveKi((float)this["ReactiveKi"].Value);
					break;
				case "Q1":
					// A pair may not have one switch CLOSE while its partner is anything but OPEN.
					// Traced: Q1 CLOSE with Q4 AUTO meets the second clause; Q1 AUTO with Q4 CLOSE
					// meets the first; both AUTO, or Q1 OPEN, passes. On a conflict the dialog is
					// shown and Q4 is set to OPEN before Q1 is sent.
					if (((LVEmsDfig.QState)this["Q1"].Value != LVEmsDfig.QState.OPEN && (LVEmsDfig.QState)this["Q4"].Value == LVEmsDfig.QState.CLOSE) ||
					((LVEmsDfig.QState)this["Q1"].Value == LVEmsDfig.QState.CLOSE && (LVEmsDfig.QState)this["Q4"].Value != LVEmsDfig.QState.OPEN))
					{
						MessageBox.Show(Strings.MessageQOff);
						// If assigning Q4 raises its SettingsChanged, the nested
						// WriteSetting("Q4") finds Q4 OPEN, passes its own check and sends Q4.
						this["Q4"].Value = LVEmsDfig.QState.OPEN;
					}
					daiController.SetDfigOutput1P((LVEmsDfig.QState)this["Q1"].Value);
					break;
				case "Q4":
					// Mirror of the Q1 check with the roles swapped, so the conflict is resolved
					// in favour of the switch that was just changed.
					if (((LVEmsDfig.QState)this["Q4"].Value != LVEmsDfig.QState.OPEN && (LVEmsDfig.QState)this["Q1"].Value == LVEmsDfig.QState.CLOSE) ||
					((LVEmsDfig.QState)this["Q4"].Value == LVEmsDfig.QState.CLOSE && (LVEmsDfig.QState)this["Q1"].Value != LVEmsDfig.QState.OPEN))
					{
						MessageBox.Show(Strings.MessageQOff);
						this["Q1"].Value = LVEmsDfig.QState.OPEN;
					}
					daiController.SetDfigOutput1N((LVEmsDfig.QState)this["Q4"].Value);
					break;
				case "Q2":
					// Same rule for the Q2/Q5 pair; the partner Q5 is forced OPEN on a conflict.
					if (((LVEmsDfig.QState)this["Q2"].Value != LVEmsDfig.QState.OPEN && (LVEmsDfig.QState)this["Q5"].Value == LVEmsDfig.QState.CLOSE) ||
					((LVEmsDfig.QState)this["Q2"].Value == LVEmsDfig.QState.CLOSE && (LVEmsDfig.QState)this["Q5"].Value != LVEmsDfig.QState.OPEN))
					{
						MessageBox.Show(Strings.MessageQOff);
						this["Q5"].Value = LVEmsDfig.QState.OPEN;
					}
					daiController.SetDfigOutput2P((LVEmsDfig.QState)this["Q2"].Value);
					break;
				case "Q5":
					// Same rule as for Q2, with Q2 as the partner forced OPEN.
					if (((LVEmsDfig.QState)this["Q5"].Value != LVEmsDfig.QState.OPEN && (LVEmsDfig.QState)this["Q2"].Value == LVEmsDfig.QState.CLOSE) ||
					((LVEmsDfig.QState)this["Q5"].Value == LVEmsDfig.QState.CLOSE && (LVEmsDfig.QState)this["Q2"].Value != LVEmsDfig.QState.OPEN))
					{
						MessageBox.Show(Strings.MessageQOff);
						this["Q2"].Value = LVEmsDfig.QState.OPEN;
					}
					daiController.SetDfigOutput2N((LVEmsDfig.QState)this["Q5"].Value);
					break;
				case "Q3":
					// Same rule for the Q3/Q6 pair; Q6 is forced OPEN on a conflict.
					if (((LVEmsDfig.QState)this["Q3"].Value != LVEmsDfig.QState.OPEN && (LVEmsDfig.QState)this["Q6"].Value == LVEmsDfig.QState.CLOSE) ||
					((LVEmsDfig.QState)this["Q3"].Value == LVEmsDfig.QState.CLOSE && (LVEmsDfig.QState)this["Q6"].Value != LVEmsDfig.QState.OPEN))
					{
						MessageBox.Show(Strings.MessageQOff);
						this["Q6"].Value = LVEmsDfig.QState.OPEN;
					}
					daiController.SetDfigOutput3P((LVEmsDfig.QState)this["Q3"].Value);
					break;
				case "Q6":
					// Same rule as for Q3, with Q3 as the partner forced OPEN.
					if (((LVEmsDfig.QState)this["Q6"].Value != LVEmsDfig.QState.OPEN && (LVEmsDfig.QState)this["Q3"].Value == LVEmsDfig.QState.CLOSE) ||
					((LVEmsDfig.QState)this["Q6"].Value == LVEmsDfig.QState.CLOSE && (LVEmsDfig.QState)this["Q3"].Value != LVEmsDfig.QState.OPEN))
					{
						MessageBox.Show(Strings.MessageQOff);
						this["Q3"].Value = LVEmsDfig.QState.OPEN;
					}
					daiController.SetDfigOutput3N((LVEmsDfig.QState)this["Q6"].Value);
					break;
				// Reached only by calling WriteSetting("Refresh") directly; neither the
				// constructor's subscriptions nor WriteAllSettings use this name.
				case "Refresh":
					daiController.RefreshDfig();
					break;
			}
			// Only the DfigType case assigns err, so no other name reaches RaiseError.
			if( err != LVEmsGlobal.ErrorType.NO_ERROR)
			{
				moduleForm.RaiseError(err);
			}
		}

		/// <summary>
		/// Write all the settings to the worker
		/// </summary>
		public override void WriteAllSettings()
		{
			// Sends eighteen settings in a fixed order; neither DfigType nor "Refresh" is among
			// them, so the function type is not resent here.
			LVModule module = SellaRex.GetApp().Module;
			IFactory factory = module.AcqFactory;
			IEmsDaiController daiController =  (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

			// StartStop goes out before every gain and switch value.
			WriteSetting("StartStop");
			WriteSetting("SpeedCommand");
			WriteSetting("SpeedKp");
			WriteSetting("SpeedKi");

			WriteSetting("DFIGId");
			WriteSetting("DFIGIq");
			WriteSetting("FluxKp");
			WriteSetting("FluxKi");
			WriteSetting("TorqueKp");
			WriteSetting("TorqueKi");

			WriteSetting("ReactiveKp");
			WriteSetting("ReactiveKi");

			// Q1, Q2 and Q3 are written before their partners, so a stored conflicting pair is
			// settled by the first switch's check, forcing the partner OPEN, before the partner is
			// written.
			WriteSetting("Q1");
			WriteSetting("Q2");
			WriteSetting("Q3");
			WriteSetting("Q4");
			WriteSetting("Q5");
			WriteSetting("Q6");
		}

		/// <summary>
		/// Set available packages.
		/// </summary>
		/// <param name="package">Packages</param>
		public void SetPackages(Int32[] package)
		{
			// The allowed list holds DfigPack's entries when DfigActive is true and is empty
			// otherwise. Example: a pack of n entries gives an array of n, filled from index 0.
			int length = 0;

			Module9063Packages packs = new Module9063Packages(package);

			if (packs.DfigActive)
			{
				length += Module9063Packages.DfigPack.Length;
			}

			// A new array replaces any earlier list, so each call defines the allowed values from
			// scratch.
			this["DfigType"].AllowedEnumValues = new Object[length];

			int i = 0;
			if (packs.DfigActive)
			{
				Module9063Packages.DfigPack.CopyTo(this["DfigType"].AllowedEnumValues, i);
				i = i + Module9063Packages.DfigPack.Length;
			}

			// When the pack is inactive, DfigType keeps its current value even though the allowed
			// list is now empty.
			if (packs.DfigActive)
			{
				this["DfigType"].Value = LVEmsDfig.FunctionType.DFIG_SPEED_CONTROL;
			}
		}

		/// <summary>
		/// Enable the dfig dual functions
		/// </summary>
		/// <param name="value">Enabled if true</param>
		public void EnableDfigDual(bool value)
		{
			// Read only by OnSettingsChanged, when DFIG_VECTOR_CONTROL is selected.
			dfigDualEnabled = value;
		}

		/// <summary>
		/// Returns the frequency of the electrical network
		/// </summary>
		/// <returns>Network frequency</returns>
		public LVEmsGlobal.ACNetwork GetACNetwork()
		{
			return acNetwork ;
		}

		/// <summary>
		/// Set the frequency of the electrical network
		/// </summary>
		/// <param name="networkFreq">Network frequency</param>
		public void SetACNetwork(LVEmsGlobal.ACNetwork networkFreq)
		{
			acNetwork  = networkFreq;
		}

		/// <summary>
		/// Set 9063 card index plugged into the DAI.
		/// </summary>
		/// <param name="index"> card index </param>
		public void SetModule9063Index(int index)
		{
			// Changes which controller all later lookups return; values already written are not
			// sent again to the new target.
			module9063Index = index;
		}
		/// <summary>
		/// If ACQ is opened , set dai Opened true
		/// </summary>
		public void SetDAIOpened(int moduleIndex)
		{
			// Example: with module9063Index 2, SetDAIOpened(2) sets true and SetDAIOpened(3) sets
			// false, so opening a different module clears the flag.
			daiOpened = (moduleIndex == module9063Index) ;
		}
		/// <summary>
		/// If ACQ is closed, set dai Opened false
		/// </summary>
		public void SetDAIClosed()
		{
			daiOpened =false;
		}
		/// <summary>
		/// Stops the range supervision when the window closes
		/// </summary>
		public void StopTimerRange()
		{
			// Supervision starts again on the next DfigType change in OnSettingsChanged, or
			// through the Start at the end of an OnTimerRange pass.
			rangeTimer.Stop();
		}
		#endregion //Public Methods
		#region Protected Methods

		/// <summary>
		/// Called when a setting has changed
		/// </summary>
		protected void OnSettingsChanged(object sender, SettingEventArgs args)
		{
			// The handler for every subscribed setting. The write happens first, and only a
			// DfigType change gets the extra handling after it.
			SellaRexModule module = SellaRex.GetApp().Module;
			SellaRexModuleForm moduleForm =(SellaRexModuleForm)module.ModuleForm;
			IFactory factory = module.AcqFactory;
			IEmsDaiController daiController =  (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

			// Example: with dfigDualEnabled false, picking vector control shows the dialog, puts
			// the selector back to speed control and returns before anything is written. If that
			// assignment raises SettingsChanged, the nested call handles speed control normally.
			if(args.Setting.PropertyName == "DfigType" && (int)this["DfigType"].Value == (int)LVEmsDfig.FunctionType.DFIG_VECTOR_CONTROL && !dfigDualEnabled)
			{
				System.Windows.Forms.MessageBox.Show(Strings.MsgNoModuleAvailableForDfigDual, Strings.LKEY_102);
				this["DfigType"].Value = LVEmsDfig.FunctionType.DFIG_SPEED_CONTROL;
				return;
			}
			// Runs before the DfigType handling below, so the controller receives the new type
			// before StartStop and the switches are reset.
			WriteSetting(args.Setting.PropertyName);

			// The listed names and all the gains need nothing beyond the write; only DfigType gets
			// the reset and the visibility update.
			switch (args.Setting.PropertyName)
			{
				case "StartStop":
				case "SpeedCommand":
				case "Q1":
				case "Q2":
				case "Q3":
				case "Q4":
				case "Q5":
				case "Q6":
					break;
				case "DfigType":
					// The timer is stopped so that OnTimerRange cannot run while StartStop and the
					// switches are rewritten here. It is restarted in each known-type branch below.
					rangeTimer.Stop();
					// Lets the next timer pass prompt for, or send, a range update if the ranges
					// do not suit the new function.
					fctChanged = true;
					// Stop is written before the switches change, so the switches are never reset
					// while the status is Start.
					this["StartStop"].Value = StartStopStatus.Stop;
					// The three known types reset the switches in the same way; the reactive
					// branch writes Stop a second time. Any other value leaves the timer stopped
					// but still reaches UpdateInterface.
					switch ((int)this["DfigType"].Value)
					{
						case (int)LVEmsDfig.FunctionType.DFIG_SPEED_CONTROL :
							// Setting each switch to AUTO passes the pair check in WriteSetting,
							// since neither partner is CLOSE. Clearing ReadOnly lets the user edit
							// the switch again.
							this["Q1"].Value = LVEmsDfig.QState.AUTO;
							this["Q1"].ReadOnly = false;
							this["Q2"].Value = LVEmsDfig.QState.AUTO;
							this["Q2"].ReadOnly = false;
							this["Q3"].Value = LVEmsDfig.QState.AUTO;
							this["Q3"].ReadOnly = false;
							this["Q4"].Value = LVEmsDfig.QState.AUTO;
							this["Q4"].ReadOnly = false;
							this["Q5"].Value = LVEmsDfig.QState.AUTO;
							this["Q5"].ReadOnly = false;
							this["Q6"].Value = LVEmsDfig.QState.AUTO;
							this["Q6"].ReadOnly = false;
							rangeTimer.Start();
							break;
						case (int)LVEmsDfig.FunctionType.DFIG_REACTIVE_CONTROL:
							this["StartStop"].Value = StartStopStatus.Stop;
							this["Q1"].Value = LVEmsDfig.QState.AUTO;
							this["Q1"].ReadOnly = false;
							this["Q2"].Value = LVEmsDfig.QState.AUTO;
							this["Q2"].ReadOnly = false;
							this["Q3"].Value = LVEmsDfig.QState.AUTO;
							this["Q3"].ReadOnly = false;
							this["Q4"].Value = LVEmsDfig.QState.AUTO;
							this["Q4"].ReadOnly = false;
							this["Q5"].Value = LVEmsDfig.QState.AUTO;
							this["Q5"].ReadOnly = false;
							this["Q6"].Value = LVEmsDfig.QState.AUTO;
							this["Q6"].ReadOnly = false;
							rangeTimer.Start();
							break;
						case (int)LVEmsDfig.FunctionType.DFIG_VECTOR_CONTROL:
							this["Q1"].Value = LVEmsDfig.QState.AUTO;
							this["Q1"].ReadOnly = false;
							this["Q2"].Value = LVEmsDfig.QState.AUTO;
							this["Q2"].ReadOnly = false;
							this["Q3"].Value = LVEmsDfig.QState.AUTO;
							this["Q3"].ReadOnly = false;
							this["Q4"].Value = LVEmsDfig.QState.AUTO;
							this["Q4"].ReadOnly = false;
							this["Q5"].Value = LVEmsDfig.QState.AUTO;
							this["Q5"].ReadOnly = false;
							this["Q6"].Value = LVEmsDfig.QState.AUTO;
							this["Q6"].ReadOnly = false;
							rangeTimer.Start();
							break;
					}
					// Visibility is rebuilt only after the switches and StartStop have been reset.
					UpdateInterface();
					break;
			}
		}
		/// <summary>
		/// Hides all seventeen parameter and switch settings, then shows a set chosen by the
		/// dfigType field. Speed control shows ten, leaving DFIGId hidden; reactive and vector
		/// control show eleven. Q1–Q6 stay hidden in every branch, and an unrecognised type leaves
		/// everything hidden.
		/// </summary>
		private void UpdateInterface()
		{
			SellaRexModule module = SellaRex.GetApp().Module;
			SellaRexModuleForm moduleForm = (SellaRexModuleForm)module.ModuleForm;
			IFactory factory = module.AcqFactory;
			IEmsDaiController daiController =  (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

			this["SpeedCommand"].Visible = false;
			this["SpeedKp"].Visible = false;
			this["SpeedKi"].Visible = false;

			this["DFIGId"].Visible = false;
			this["DFIGIq"].Visible  = false;
			this["FluxKp"].Visible = false;
			this["FluxKi"].Visible = false;
			this["TorqueKp"].Visible = false;
			this["TorqueKi"].Visible = false;

			this["ReactiveKp"].Visible = false;
			this["ReactiveKi"].Visible = false;

			this["Q1"].Visible = false; 
			this["Q2"].Visible = false;
			this["Q3"].Visible = false;
			this["Q4"].Visible = false;
			this["Q5"].Visible = false;
			this["Q6"].Visible = false;

			switch(dfigType)
			{
				case LVEmsDfig.FunctionType.DFIG_SPEED_CONTROL:

					this["SpeedCommand"].Visible = true;
					this["SpeedKp"].Visible = true;
					this["SpeedKi"].Visible = true;
					this["DFIGIq"].Visible = true;
					this["FluxKp"].Visible = true;
					this["FluxKi"].Visible = true;
					this["TorqueKp"].Visible = true;
					this["TorqueKi"].Visible = true;
					this["ReactiveKp"].Visible = true;
					this["ReactiveKi"].Visible = true;
					break;
				case LVEmsDfig.FunctionType.DFIG_REACTIVE_CONTROL :

					this["SpeedCommand"].Visible = true;
					this["SpeedKp"].Visible = true;
					this["SpeedKi"].Visible = true;
					this["DFIGIq"].Visible = true;
					this["DFIGId"].Visible = true;
					this["FluxKp"].Visible = true;
					this["FluxKi"].Visible = true;
					this["TorqueKp"].Visible = true;
					this["TorqueKi"].Visible = true;
					this["ReactiveKp"].Visible = true;
					this["ReactiveKi"].Visible = true;
					break;
				case LVEmsDfig.FunctionType.DFIG_VECTOR_CONTROL :
					this["SpeedCommand"].Visible = true;
					this["SpeedKp"].Visible = true;
					this["SpeedKi"].Visible = true;
					this["DFIGIq"].Visible = true;
					this["DFIGId"].Visible = true;
					this["FluxKp"].Visible = true;
					this["FluxKi"].Visible = true;
					this["TorqueKp"].Visible = true;
					this["TorqueKi"].Visible = true;
					this["ReactiveKp"].Visible = true;
					this["ReactiveKi"].Visible = true;
					break;
			}
			
			// The graphic panel is refreshed after the visibility changes, and the knob and meter
			// positions are updated last.
			moduleForm.DfigGraphicPanel.UpdateFirstKnobSetting();
			moduleForm.DfigGraphicPanel.UpdateSecondKnobSetting();
			moduleForm.DfigGraphicPanel.UpdateStartStopPwm();
			moduleForm.DfigGraphicPanel.UpdateKnobsAndMetersPosition();
		}

		/// <summary>
		/// The timer raises this on a thread pool thread every 1000 ms while it is on; the check
		/// runs on the window's thread. The timer is stopped on entry and restarted at the end, so
		/// checks never overlap while a dialog is open.
		/// </summary>
		private void OnTimerRange(Object source, ElapsedEventArgs e)
		{
			// These lookups run on the pool thread and again on the form's thread after the
			// Invoke, so each effective pass resolves them twice.
			SellaRex app = (SellaRex)SellaRex.GetApp(typeof(SellaRex));
			SellaRexModule module = app.Module;
			SellaRexModuleForm moduleForm =(SellaRexModuleForm)module.ModuleForm;
			LVEmsDfig.FunctionType type = (LVEmsDfig.FunctionType)this["DfigType"].Value;
			IFactory factory = module.AcqFactory;
			IEmsDaiController daiController =(IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);
			string message;
			// Stops the timer before marshalling. Invoke blocks the pool thread until the
			// form-thread pass finishes, and that pass's closing Start is the one that resumes
			// supervision.
			rangeTimer.Stop();
			// The settings and the buttons belong to the window's thread.
			if (moduleForm.InvokeRequired)
			{
				moduleForm.Invoke(new ElapsedEventHandler(OnTimerRange), new object[]{source, e});
				return;
			}
			// This sets the language so the Strings resources shown in the dialog are translated.
			Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(LVLanguage.GetLanguage());

			// Indexes 0–3 read four voltage ranges and four current ranges. The required set is
			// BIP_10V for every voltage channel, BIP_500mA for current channel 0, and BIP_50mA for
			// current channels 1–3.
			LVEmsGlobal.InputRangeE rangeE1 = daiController.GetInputRangeSettingE(0);
			LVEmsGlobal.InputRangeE rangeE2 = daiController.GetInputRangeSettingE(1);
			LVEmsGlobal.InputRangeE rangeE3 = daiController.GetInputRangeSettingE(2);
			LVEmsGlobal.InputRangeE rangeE4 = daiController.GetInputRangeSettingE(3);
			LVEmsGlobal.InputRangeI rangeI1 = daiController.GetInputRangeSettingI(0);
			LVEmsGlobal.InputRangeI rangeI2 = daiController.GetInputRangeSettingI(1);
			LVEmsGlobal.InputRangeI rangeI3 = daiController.GetInputRangeSettingI(2);
			LVEmsGlobal.InputRangeI rangeI4 = daiController.GetInputRangeSettingI(3);

			// The three known-type branches apply the same test and actions. Example: if current
			// channel 1 reads BIP_500mA, the test fails, StartStop is forced to Stop and made
			// read-only, and the button is disabled until the ranges match again.
			if (type == LVEmsDfig.FunctionType.DFIG_SPEED_CONTROL)
			{ 
				if (rangeE1 != LVEmsGlobal.InputRangeE.BIP_10V || rangeE2 != LVEmsGlobal.InputRangeE.BIP_10V ||
					rangeE3 != LVEmsGlobal.InputRangeE.BIP_10V || rangeE4 != LVEmsGlobal.InputRangeE.BIP_10V ||
					rangeI1 != LVEmsGlobal.InputRangeI.BIP_500mA || rangeI2 != LVEmsGlobal.InputRangeI.BIP_50mA ||
					rangeI3 != LVEmsGlobal.InputRangeI.BIP_50mA || rangeI4 != LVEmsGlobal.InputRangeI.BIP_50mA)
				{
					if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stop)
					{
						this["StartStop"].Value = StartStopStatus.Stop;
					}
					this["StartStop"].ReadOnly = true;
					moduleForm.DfigGraphicPanel.ButtonStartStop.Enabled = false;
					// fctChanged is cleared before the dialog, so answering No sends nothing and
					// the question does not return until the next function change. When the DAI is
					// not marked open, the update is sent without asking.
					if (fctChanged)
					{
						fctChanged = false; 
						if (daiOpened)
						{
							message = Strings.WarningRangeE1HE2HE3HE4HI1HI2LI3LI4L + "\n\n" + Strings.RangeChangingOption;
							DialogResult messageBoxResult = MessageBox.Show(moduleForm, message, Strings.LKEY_120, MessageBoxButtons.YesNo);
							if (messageBoxResult == DialogResult.Yes)
							{
								app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.DFIG, module9063Index);
							}
						}
						else
							app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.DFIG, module9063Index);
							
						}
					}
				else
				{
					// Matching ranges unlock StartStop and the button on every pass, undoing an
					// earlier lock.
					this["StartStop"].ReadOnly = false;
					moduleForm.DfigGraphicPanel.ButtonStartStop.Enabled = true;
				}
			}
			else if (type == LVEmsDfig.FunctionType.DFIG_REACTIVE_CONTROL)
			{  	if (rangeE1 != LVEmsGlobal.InputRangeE.BIP_10V || rangeE2 != LVEmsGlobal.InputRangeE.BIP_10V ||
					rangeE3 != LVEmsGlobal.InputRangeE.BIP_10V || rangeE4 != LVEmsGlobal.InputRangeE.BIP_10V ||
					rangeI1 != LVEmsGlobal.InputRangeI.BIP_500mA || rangeI2 != LVEmsGlobal.InputRangeI.BIP_50mA ||
					rangeI3 != LVEmsGlobal.InputRangeI.BIP_50mA || rangeI4 != LVEmsGlobal.InputRangeI.BIP_50mA)
				{
					if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stop)
					{
						this["StartStop"].Value = StartStopStatus.Stop;
					}
					this["StartStop"].ReadOnly = true;
					moduleForm.DfigGraphicPanel.ButtonStartStop.Enabled = false;
					if (fctChanged)
					{
						fctChanged = false;
						if (daiOpened)
						{
							message = Strings.WarningRangeE1HE2HE3HE4HI1HI2LI3LI4L + "\n\n" + Strings.RangeChangingOption;
							DialogResult messageBoxResult = MessageBox.Show(moduleForm, message, Strings.LKEY_120, MessageBoxButtons.YesNo);
							if (messageBoxResult == DialogResult.Yes)
							{
							app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.DFIG, module9063Index);
							}
						}
						else
						{
							app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.DFIG, module9063Index);
						}
					}
				}
				else
				{
					this["StartStop"].ReadOnly = false;
					moduleForm.DfigGraphicPanel.ButtonStartStop.Enabled = true;
				}
			}
			else if (type == LVEmsDfig.FunctionType.DFIG_VECTOR_CONTROL)
			{  	if (rangeE1 != LVEmsGlobal.InputRangeE.BIP_10V || rangeE2 != LVEmsGlobal.InputRangeE.BIP_10V ||
					rangeE3 != LVEmsGlobal.InputRangeE.BIP_10V || rangeE4 != LVEmsGlobal.InputRangeE.BIP_10V ||
					rangeI1 != LVEmsGlobal.InputRangeI.BIP_500mA || rangeI2 != LVEmsGlobal.InputRangeI.BIP_50mA ||
					rangeI3 != LVEmsGlobal.InputRangeI.BIP_50mA || rangeI4 != LVEmsGlobal.InputRangeI.BIP_50mA)
				{
					if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stop)
					{
						this["StartStop"].Value = StartStopStatus.Stop;
					}
					this["StartStop"].ReadOnly = true;
					moduleForm.DfigGraphicPanel.ButtonStartStop.Enabled = false;
					if (fctChanged)
					{
						fctChanged = false;
						if (daiOpened)
						{
							message = Strings.WarningRangeE1HE2HE3HE4HI1HI2LI3LI4L + "\n\n" + Strings.RangeChangingOption;
							DialogResult messageBoxResult = MessageBox.Show(moduleForm, message, Strings.LKEY_120, MessageBoxButtons.YesNo);
							if (messageBoxResult == DialogResult.Yes)
							{
								app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.DFIG, module9063Index);
							}
						}
						else
						{
							app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.DFIG, module9063Index);
						}
					}
				}
				else
				{
					this["StartStop"].ReadOnly = false;
					moduleForm.DfigGraphicPanel.ButtonStartStop.Enabled = true;
				}
			}
			else
			{
				// For a type outside the three handled ones, the range test is skipped and
				// start/stop is always left usable.
				this["StartStop"].ReadOnly = false;
				moduleForm.DfigGraphicPanel.ButtonStartStop.Enabled = true;
			}
			// fctChanged is cleared here even when the ranges matched, so a function change whose
			// ranges already fit never prompts later.
			rangeTimer.Start();
			fctChanged = false;
		}
		#endregion //Protected Methods
	}
}
