/*
 * Checks the meter's front-panel functions and the decoding of data packets. The first test walks
 * every voltage selection and checks its mode name and volt unit, then checks a duty-cycle
 * function's mode name, percent unit and failing conversion. The second test packs four floats
 * into one 16-byte packet and feeds it to a provider for each of two data types. Each type is
 * found by name and its decoder is invoked through reflection on a clone.
 */
using System;
using System.Collections;
using System.Linq;
using RaltaLia.Acq;
using RaltaLia.Instruments.SellaRex;
using RaltaLia.Windows.Forms;
using Xunit;

namespace SellaRex.Tests
{
	/// <summary>Meter functions and modes of the front panel, and the decoding of the data packets.</summary>
	public class MeterTests
	{
		[Fact]
		public void Job10_MeterFunctions_EveryVoltageSelectionGivesItsModeInVolts()
		{
			foreach (VoltageModeSel selection in Enum.GetValues(typeof(VoltageModeSel)))
			{
				MeterMode modes = new SellaRexVoltageFunction(selection).CurrentModes;
				// AC expects "AC mode"; every other selection expects "DC mode".
				Assert.Equal(selection == VoltageModeSel.AC ? "AC mode" : "DC mode", modes.CurrentModeName);
				Assert.Equal("V", modes.CurrentUnits.CurrentSingleUnit);
			}
			MeterMode dutyCycle = new SellaRexDutyCycleFunction(RaltaLia.LVDacEms.LVEmsCommon.LVEmsDfig.FunctionType.PMSG).CurrentModes;
			Assert.Equal("Q1-Step Motor", dutyCycle.CurrentModeName);
			Assert.Equal("%", dutyCycle.CurrentUnits.CurrentSingleUnit);
			// xUnit's Throws<Exception> passes only when the thrown type is exactly Exception, not
			// a subclass.
			Assert.Throws<Exception>(() => dutyCycle.CurrentUnits.Convert(1, 0, 1));
		}

		[Fact]
		public void Job10_DataPackets_SixteenBytesDecodeToFourFloats()
		{
			float[] measures = { 2f, -1.5f, 1000f, 0.25f };
			// Each float gives four bytes in machine byte order, so 4 × 4 = 16 bytes.
			byte[] packet = measures.SelectMany(BitConverter.GetBytes).ToArray();
			foreach (string name in new[] { "SellaRexData", "SellaRexDataPmsg" })
			{
				LVBasicAcqDataProvider provider = new LVBasicAcqDataProvider();
				provider.InitDataReception(typeof(SellaRexModule).Assembly.GetType("RaltaLia.Instruments.SellaRex." + name), 0, 1);
				provider.AddData(packet);
				LVAcqData data = provider.GetData().Single();
				LVAcqData clone = (LVAcqData)data.Clone();
				Assert.IsType(data.GetType(), clone);
				object decoded = clone.GetType().GetMethod(name == "SellaRexData" ? "GetAllChannels" : "GetAllData").Invoke(clone, null);
				// The decoded result is either an ArrayList whose first item is the float array,
				// or the float array itself.
				Assert.Equal(measures, decoded is ArrayList ? (float[])((ArrayList)decoded)[0] : (float[])decoded);
			}
		}
	}
}
