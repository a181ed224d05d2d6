/*
 * Pairs each selection enum with a single-mode enum sharing AC and DC values, so casts between
 * them preserve those two.
 */
namespace RaltaLia.Instruments.SellaRex
{
    public enum CurrentModeSel
      {
          AC =CurrentMode.AC,
          DC =CurrentMode.DC,
          /// <summary>
          /// Equals 2, outside CurrentMode.
          /// </summary>
          ACAndDC
      }

      public enum CurrentMode
      {
           AC,
           DC
      }

      public enum VoltageModeSel
      {
        AC =VoltageMode.AC,
        DC =VoltageMode.DC,
          ACAndDC
      }
        public enum VoltageMode
      {
        AC,
        DC
      }

      public enum DutyCycleMode
      {
          Q1,
          Q4
      }
}
