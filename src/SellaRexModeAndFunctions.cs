/*
 * Defines the meter modes and unit sets used by the SellaRex meter functions. Each MeterMode
 * subclass calls its InitMode override from its constructor, and that override adds one or more
 * modes. Each mode gets a localized label from Strings and its own new units object. The units
 * classes register a running and a stopped unit with the same symbol, percent for duty cycle and
 * volts for voltage.
 */
using System;

using RaltaLia.Windows.Forms;

using RaltaLia.Instruments.SellaRex.Resources.Translation;

namespace RaltaLia.Instruments.SellaRex
{
    #region MeterModeDutyCycleQ1

    public class MeterModeDutyCycleQ1 : MeterMode
    {

        public MeterModeDutyCycleQ1()
            : base()
        {
            // InitMode runs from the constructor, so the modes exist as soon as the object is
            // built and can be passed straight to AddFunction.
            InitMode();
        }

        protected override void InitMode()
        {
            // Each AddMode call gets a fresh MeterUnitsDutyCycle instance of its own.
            base.AddMode(Strings.ModeQ1, new MeterUnitsDutyCycle(), true);
        }
    }

    #endregion

    #region MeterModeDutyCycleQ4
    
    public class MeterModeDutyCycleQ4 : MeterMode
    {

        public MeterModeDutyCycleQ4() :
            base()
        {
            InitMode();
            
        }
    
        protected override void InitMode()
        {
            // Same as MeterModeDutyCycleQ1 except for the Q4 label.
            base.AddMode(Strings.ModeQ4, new MeterUnitsDutyCycle(), true);
        
        }
    }

    #endregion

    #region MeterModeDutyCycleQ1Q4
    
    public class MeterModeDutyCycleQ1Q4 : MeterMode
    {
        public MeterModeDutyCycleQ1Q4()
            : base()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            // Two modes are registered, Q1 first and then Q4, each with its own units object.
            base.AddMode(Strings.ModeQ1, new MeterUnitsDutyCycle(), true);
            base.AddMode(Strings.ModeQ4, new MeterUnitsDutyCycle(), true);
        }
    }
    #endregion

    #region MeterModeDutyCycleQ1Q4Q2Q5

    public class MeterModeDutyCycleQ1Q4Q2Q5 : MeterMode
    {
        public MeterModeDutyCycleQ1Q4Q2Q5()
            : base()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            // Modes are added in the order Q1, Q4, Q2, Q5, not in numeric order.
            base.AddMode(Strings.ModeQ1, new MeterUnitsDutyCycle(), true);
            base.AddMode(Strings.ModeQ4, new MeterUnitsDutyCycle(), true);
            base.AddMode(Strings.ModeQ2, new MeterUnitsDutyCycle(), true);
            base.AddMode(Strings.ModeQ5, new MeterUnitsDutyCycle(), true);
        }
    }

    #endregion

    #region MeterModeDutyCycleQ7

    public class MeterModeDutyCycleQ7 : MeterMode
    {

        public MeterModeDutyCycleQ7()
            : base()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            base.AddMode(Strings.ModeQ7, new MeterUnitsDutyCycle(), true);
        }
    }

    #endregion

    #region MeterModeVoltageAC

    public class MeterModeVoltageAC : MeterMode
    {
        public MeterModeVoltageAC()
            : base()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            base.AddMode(Strings.ModeAC, new MeterUnitsVoltage(), true);
        }
    }

    #endregion

    #region MeterModeVoltageDC

    public class MeterModeVoltageDC : MeterMode
    {
        public MeterModeVoltageDC()
            : base()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            base.AddMode(Strings.ModeDC, new MeterUnitsVoltage(), true);
        }
    }

    #endregion

    #region MeterModeVoltage

    public class MeterModeVoltage : MeterMode
    {
        public MeterModeVoltage()
            : base()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            // Uses the DC label, the same as MeterModeVoltageDC, so the default voltage selection
            // registers the same mode label as the DC one.
            base.AddMode(Strings.ModeDC, new MeterUnitsVoltage(), true);
        }
    }

    #endregion

    #region MeterUnitsModes

    public class MeterUnitsDutyCycle : MeterUnits
    {
        public override double Convert(double val, int unitFrom, int unitTo)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Registers one unit for DeviceType.RUNNING and one for DeviceType.STOPPED, both with the
        /// percent symbol; only the first argument differs between them.
        /// </summary>
        public MeterUnitsDutyCycle()
            : base()
        {
            // For the running instrument.
            base.AddUnit("", "%", DeviceType.RUNNING, true);
            // For the stopped instrument.
            base.AddUnit("100.0", "%", DeviceType.STOPPED, true);
        }
    }

    #endregion

    #region MeterUnitsVoltage

    public class MeterUnitsVoltage : MeterUnits
    {
        /// <summary>
        /// Same running and stopped pair as MeterUnitsDutyCycle, with the volt symbol.
        /// </summary>
        public MeterUnitsVoltage()
            : base()
        {
            // For the running instrument.
            base.AddUnit("", "V", DeviceType.RUNNING, true);
            // For the stopped instrument.
            base.AddUnit("100.0", "V", DeviceType.STOPPED, true);
        }

        public override double Convert(double val, int unitFrom, int unitTo)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    #endregion
}
