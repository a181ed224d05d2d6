// Stand-in for the DAI (data acquisition interface) hardware of one 9063 module, as the acquisition
// server exposes it: it prints and records every call, keeps what was set and feeds the providers
// of its module index with its current packet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using RaltaLia.Acq;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace SellaRexHost
{
	public class DaiController : MarshalByRefObject, IEmsDaiController
	{
		private readonly List<string> calls = new List<string>();
		private readonly List<LVBasicAcqDataProvider> providers = new List<LVBasicAcqDataProvider>();
		private readonly Dictionary<string, int> counts = new Dictionary<string, int>();

		public DaiController(int index)
		{
			Index = index;
			SerialNumber = "9063-000" + index;
		}

		public int Index { get; private set; }
		public string SerialNumber { get; set; }

		/// <summary>The 4 floats handed to the providers on RefreshDfig / Refresh8960.</summary>
		public readonly float[] Packet = new float[4];

		/// <summary>Input ranges E1..E4 and I1..I4; the defaults are the ones the DFIG needs.</summary>
		public readonly LVEmsGlobal.InputRangeE[] RangeE =
		{
			LVEmsGlobal.InputRangeE.BIP_10V, LVEmsGlobal.InputRangeE.BIP_10V,
			LVEmsGlobal.InputRangeE.BIP_10V, LVEmsGlobal.InputRangeE.BIP_10V
		};
		public readonly LVEmsGlobal.InputRangeI[] RangeI =
		{
			LVEmsGlobal.InputRangeI.BIP_500mA, LVEmsGlobal.InputRangeI.BIP_50mA,
			LVEmsGlobal.InputRangeI.BIP_50mA, LVEmsGlobal.InputRangeI.BIP_50mA
		};

		/// <summary>A copy of the calls received so far, e.g. "SetDfigSpeedKp(25)".</summary>
		public List<string> Calls
		{
			get { lock (calls) return new List<string>(calls); }
		}

		public void ClearCalls()
		{
			lock (calls)
				calls.Clear();
		}

		public void AddProvider(LVBasicAcqDataProvider provider)
		{
			lock (providers)
				providers.Add(provider);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>Text of a value: enums by their first declared name, numbers in invariant culture.</summary>
		public static string Str(object value)
		{
			if (value is Enum)
			{
				foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					if (field.GetValue(null).Equals(value))
						return field.Name;
				}
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Records a call and prints it; the polling calls (Get*, Refresh*) are printed the first
		/// time and then every 20th time, with their count.
		/// </summary>
		private void Log(object arg = null, [CallerMemberName] string method = "")
		{
			string call = method + "(" + (arg == null ? "" : Str(arg)) + ")";
			int count;
			lock (calls)
			{
				calls.Add(call);
				counts.TryGetValue(call, out count);
				counts[call] = ++count;
			}
			if (!method.StartsWith("Get") && !method.StartsWith("Refresh") || count == 1)
				Console.WriteLine("DAI[" + Index + "] " + call);
			else if (count % 20 == 0)
				Console.WriteLine("DAI[" + Index + "] " + call + " x" + count);
		}

		private void Feed()
		{
			byte[] packet = new byte[16];
			Buffer.BlockCopy(Packet, 0, packet, 0, 16);
			lock (providers)
			{
				foreach (LVBasicAcqDataProvider provider in providers)
					provider.AddData(packet);
			}
		}

		public string GetModuleSerialNumber() { Log(); return SerialNumber; }
		public LVEmsGlobal.InputRangeE GetInputRangeSettingE(int input) { Log(input); return RangeE[input]; }
		public LVEmsGlobal.InputRangeI GetInputRangeSettingI(int input) { Log(input); return RangeI[input]; }
		public void RefreshDfig() { Log(); Feed(); }
		public void Refresh8960() { Log(); Feed(); }

		public void OpenDfig() { Log(); }
		public void CloseDfig() { Log(); }
		public void SetErrorType9063(LVEmsGlobal.ErrorType error) { Log(error); }
		public void SetDfigType(LVEmsDfig.FunctionType type) { Log(type); }
		public void SetDfigPower(bool on) { Log(on); }
		public void SetDfigSpeedCommand(int speed) { Log(speed); }
		public void SetDfigSpeedKp(float value) { Log(value); }
		public void SetDfigSpeedKi(float value) { Log(value); }
		public void SetDfigId(float value) { Log(value); }
		public void SetDfigIq(float value) { Log(value); }
		public void SetDfigFluxKp(float value) { Log(value); }
		public void SetDfigFluxKi(float value) { Log(value); }
		public void SetDfigTorqueKp(float value) { Log(value); }
		public void SetDfigTorqueKi(float value) { Log(value); }
		public void SetDfigReactiveKp(float value) { Log(value); }
		public void SetDfigReactiveKi(float value) { Log(value); }
		public void SetDfigOutput1P(LVEmsDfig.QState state) { Log(state); }
		public void SetDfigOutput1N(LVEmsDfig.QState state) { Log(state); }
		public void SetDfigOutput2P(LVEmsDfig.QState state) { Log(state); }
		public void SetDfigOutput2N(LVEmsDfig.QState state) { Log(state); }
		public void SetDfigOutput3P(LVEmsDfig.QState state) { Log(state); }
		public void SetDfigOutput3N(LVEmsDfig.QState state) { Log(state); }

		public void SetPwmRectifierPower(bool on) { Log(on); }
		public void SetPwmRectifierReactiveCurrentCommand(float value) { Log(value); }
		public void SetPwmRectifierPhaseAjuster(int value) { Log(value); }
		public void SetPwmRectifierActiveCurrentKp(float value) { Log(value); }
		public void SetPwmRectifierActiveCurrentKi(float value) { Log(value); }
		public void SetPwmRectifierReactiveCurrentKp(float value) { Log(value); }
		public void SetPwmRectifierReactiveCurrentKi(float value) { Log(value); }
		public void SetPwmRectifierDCBusVoltage(float value) { Log(value); }
		public void SetPwmRectifierControllerKp(float value) { Log(value); }
		public void SetPwmRectifierControllerKi(float value) { Log(value); }

		public void Start8960() { Log(); }
		public void Set8960OpStatus(int status) { Log(status); }
		public void StartInFirmware(LVEms8960.Power power) { Log(power); }
		public void Set8960LoadType(int type) { Log(type); }
		public void Set8960ControlMode(int mode) { Log(mode); }
		public void Set8960HtType(LVEms8960.HydraulicTurbineType type) { Log(type); }
		public void Set8960HtVaneSpeedMax(float value) { Log(value); }
		public void Set8960HtInertia(float value) { Log(value); }
	}
}
