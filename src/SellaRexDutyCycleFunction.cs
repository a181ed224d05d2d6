/*
 * Defines two meter functions that each register a single function at index 0 and select it: one
 * wraps the Q1 duty-cycle mode, the other picks a voltage mode from the requested selection.
 */
using RaltaLia.Windows.Forms;
using RaltaLia.Instruments.SellaRex.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.SellaRex
{
	#region SellaRexDutyCycleFunction

	public class SellaRexDutyCycleFunction : LVMeterFunction
	{
        public SellaRexDutyCycleFunction(LVEmsDfig.FunctionType fctType)
            : base()
		{
            base.AddFunction("D", 0, new MeterModeDutyCycleQ1());
            // Selects the function just registered at index 0.
            base.CurrentFunctionIndex = 0;
		}
	}

	#endregion

	#region SellaRexVoltageFunction

	public class SellaRexVoltageFunction : LVMeterFunction
	{
		public SellaRexVoltageFunction(VoltageModeSel modeSel)
            : base()
		{
            // The index passed with the function must match CurrentFunctionIndex, set to 0 below.
            switch (modeSel)
            {
                case VoltageModeSel.AC:
                    base.AddFunction("C", 0, new MeterModeVoltageAC());
                    break;
                case VoltageModeSel.DC:
                    base.AddFunction("C", 0, new MeterModeVoltageDC());
                    break;
                // Any other selection uses MeterModeVoltage, which registers the same DC mode
                // label as MeterModeVoltageDC.
                default:
                    base.AddFunction("C", 0, new MeterModeVoltage());
                    break;
            }
            base.CurrentFunctionIndex = 0;
        }
	}

	#endregion
}
