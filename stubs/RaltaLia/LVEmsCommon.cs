// Stand-in for the maker's EMS common library (RaltaLia.LVDacEms.LVEmsCommon): the enums, the DAI
// controller interface, the serializable instrument state and the instrument interfaces that the
// instrument uses. The real library is not to be had.
using System;
using System.Drawing;

namespace RaltaLia.LVDacEms.LVEmsCommon
{
	public class LVEmsDfig
	{
		/// <summary>
		/// Function types of the DFIG / PMSG bench. The names used by the settings, the graphic panel
		/// and the connection diagram stand for the same three functions.
		/// </summary>
		public enum FunctionType
		{
			DFIG_SPEED_CONTROL = 0,
			DFIG_REACTIVE_CONTROL = 1,
			DFIG_VECTOR_CONTROL = 2,
			DFIG_NONBYP = DFIG_SPEED_CONTROL,
			DFIG_BYPASS = DFIG_REACTIVE_CONTROL,
			PMSG = DFIG_VECTOR_CONTROL,
			SINGLE_CONVERTER = DFIG_SPEED_CONTROL,
			DUAL_CONVERTER = DFIG_REACTIVE_CONTROL,
			VECTOR_CONTROL = DFIG_VECTOR_CONTROL,
			DfigInMotorMode = DFIG_SPEED_CONTROL,
			DfigInGeneratorMode = DFIG_REACTIVE_CONTROL,
			PwmRectifierWithSpeedRegulation = DFIG_VECTOR_CONTROL
		}

		public enum QState { OPEN, CLOSE, AUTO }
	}

	public class LVEms8960
	{
		public enum HydraulicTurbineType { Francis, Kaplan, Pelton }

		public enum Power { Off, On }
	}

	public class LVEmsGlobal
	{
		public enum ErrorType
		{
			NO_ERROR,
			DFIG_VECTOR_ALERT,
			DFIG_VECTOR_ALERT_CANCELLED,
			SellaRex_CHANGEAPPLICATIONTONORMAL,
			SellaRex_CHANGEAPPLICATIONTOSCADA
		}

		public enum ACNetwork { Net_60Hz, Net_50Hz }

		public enum ConnectionState { Connected, Unconnected }

		public enum InputRangeE { BIP_10V, BIP_100V, BIP_1000V }

		public enum InputRangeI { BIP_50mA, BIP_500mA, BIP_5A }

		public enum RangeSelection { DFIG }
	}

	/// <summary>
	/// Packages installed in a 9063 module, as the host lists them.
	/// </summary>
	public class Module9063Packages
	{
		/// <summary>Package number of the DFIG / PMSG functions.</summary>
		public const int Dfig = 9;

		/// <summary>Function types that the DFIG package allows.</summary>
		public static readonly LVEmsDfig.FunctionType[] DfigPack =
		{
			LVEmsDfig.FunctionType.DFIG_SPEED_CONTROL,
			LVEmsDfig.FunctionType.DFIG_REACTIVE_CONTROL,
			LVEmsDfig.FunctionType.DFIG_VECTOR_CONTROL
		};

		private readonly bool dfigActive;

		public Module9063Packages(int[] packages)
		{
			dfigActive = packages != null && Array.IndexOf(packages, Dfig) >= 0;
		}

		public bool DfigActive
		{
			get { return dfigActive; }
		}
	}

	/// <summary>
	/// The DAI controller of one 9063 (or 8960) module, owned by the acquisition server.
	/// </summary>
	public interface IEmsDaiController
	{
		void OpenDfig();
		void CloseDfig();
		string GetModuleSerialNumber();
		void SetErrorType9063(LVEmsGlobal.ErrorType error);
		LVEmsGlobal.InputRangeE GetInputRangeSettingE(int input);
		LVEmsGlobal.InputRangeI GetInputRangeSettingI(int input);

		void SetDfigType(LVEmsDfig.FunctionType type);
		void SetDfigPower(bool on);
		void SetDfigSpeedCommand(int speed);
		void SetDfigSpeedKp(float value);
		void SetDfigSpeedKi(float value);
		void SetDfigId(float value);
		void SetDfigIq(float value);
		void SetDfigFluxKp(float value);
		void SetDfigFluxKi(float value);
		void SetDfigTorqueKp(float value);
		void SetDfigTorqueKi(float value);
		void SetDfigReactiveKp(float value);
		void SetDfigReactiveKi(float value);
		void SetDfigOutput1P(LVEmsDfig.QState state);
		void SetDfigOutput1N(LVEmsDfig.QState state);
		void SetDfigOutput2P(LVEmsDfig.QState state);
		void SetDfigOutput2N(LVEmsDfig.QState state);
		void SetDfigOutput3P(LVEmsDfig.QState state);
		void SetDfigOutput3N(LVEmsDfig.QState state);
		void RefreshDfig();

		void SetPwmRectifierPower(bool on);
		void SetPwmRectifierReactiveCurrentCommand(float value);
		void SetPwmRectifierPhaseAjuster(int value);
		void SetPwmRectifierActiveCurrentKp(float value);
		void SetPwmRectifierActiveCurrentKi(float value);
		void SetPwmRectifierReactiveCurrentKp(float value);
		void SetPwmRectifierReactiveCurrentKi(float value);
		void SetPwmRectifierDCBusVoltage(float value);
		void SetPwmRectifierControllerKp(float value);
		void SetPwmRectifierControllerKi(float value);

		void Start8960();
		void Set8960OpStatus(int status);
		void StartInFirmware(LVEms8960.Power power);
		void Set8960LoadType(int type);
		void Set8960ControlMode(int mode);
		void Set8960HtType(LVEms8960.HydraulicTurbineType type);
		void Set8960HtVaneSpeedMax(float value);
		void Set8960HtInertia(float value);
		void Refresh8960();
	}

	/// <summary>
	/// State of the instrument saved by the host and given back to it.
	/// </summary>
	[Serializable]
	public class SellaRexSerializable : PSConfig.IEmsSerializable
	{
		public int DfigType;
		public int StartStop;
		public int SpeedCommand;
		public float SpeedKp;
		public float SpeedKi;
		public float DfigId;
		public float DfigIq;
		public float FluxKp;
		public float FluxKi;
		public float TorqueKp;
		public float TorqueKi;
		public float ReactiveKp;
		public float ReactiveKi;
		public int Q1;
		public int Q2;
		public int Q3;
		public int Q4;
		public int Q5;
		public int Q6;
		public float ReactiveCurrentCommand;
		public int PhaseAjuster;
		public float ActiveCurrentKp;
		public float ActiveCurrentKi;
		public float ReactiveCurrentKp;
		public float ReactiveCurrentKi;
		public float DCBusVoltage;
		public float ControllerKp;
		public float ControllerKi;
		public int StartStopPWMRectifier;
		public Point WindowLocation;
		public Size WindowSize;
	}

	/// <summary>Instrument that lists its settings and measures in the host's data table.</summary>
	public interface IDataTableEms
	{
		event InstrumentSettingsForDataTableChangedHandler SettingsForDataTableChanged;
	}

	/// <summary>Instrument whose state the host saves.</summary>
	public interface ISavingStateInstrument
	{
		event InstrumentSavingStateHandler SavingState;
	}

	/// <summary>Instrument that asks the host to update the DAI input ranges.</summary>
	public interface IRangeEI
	{
		event InstrumentRangeUpdateNeededHandler RangeUpdateNeeded;
	}
}

namespace RaltaLia.LVDacEms.LVEmsCommon.PSConfig
{
	/// <summary>Settings object that the host keeps for an instrument.</summary>
	public interface IEmsSerializable
	{
	}
}

namespace RaltaLia.Acq.Interfaces
{
	/// <summary>Discrete output of a DAI module.</summary>
	public interface IDiscreteOutput
	{
	}
}
