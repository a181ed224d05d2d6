/*
 * Copies DFIG and PWM rectifier settings between the two settings collections and a
 * SellaRexSerializable record, in either direction, along with the main form's position and size.
 * The constructor decides the direction: the ref overload serializes the current settings into the
 * record, and the other applies a record to the settings and the form. Applying must touch the
 * form on its UI thread, so AssignValuesToSettings re-posts itself there with BeginInvoke when
 * needed. It then writes the settings under a lock on the main settings object.
 */
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.SellaRex
{
    /// <summary>
    /// This class helps to manage changeable caracteristics/settings 
    /// on the Dfig module interface.
    /// </summary>
    public class SellaRexHelper
    {
        /// <summary>
        /// The record is passed by ref so the fields written reach the caller's variable whether
        /// the type is a struct or a class.
        /// </summary>
        public SellaRexHelper(ref RaltaLia.LVDacEms.LVEmsCommon.SellaRexSerializable dfigSerialize, SellaRexSettings settings, SellaRexPwmRectifierSettings settingsPwmRectifier)
        {
            this.AssignSettingsToValues(settings, settingsPwmRectifier, ref dfigSerialize);
        }

        /// <summary>
        /// When called off the UI thread, this constructor returns before the settings are applied,
        /// because the work is queued with BeginInvoke.
        /// </summary>
        public SellaRexHelper(RaltaLia.LVDacEms.LVEmsCommon.SellaRexSerializable dfigDeserialize, SellaRexSettings settings, SellaRexPwmRectifierSettings settingsPwmRectifier)
        {
            this.AssignValuesToSettings(settings, settingsPwmRectifier, dfigDeserialize);
        }

        #region Methods

        /// <summary>
        /// Matches the signature of AssignValuesToSettings so the method can be queued onto the
        /// form's thread with its three arguments.
        /// </summary>
        private delegate void MethodInvoker_AssignValuesToSettings(SellaRexSettings settings, SellaRexPwmRectifierSettings settingsPwmRectifier, RaltaLia.LVDacEms.LVEmsCommon.SellaRexSerializable dfigDeserialize);

        /// <summary>
        /// Assign values to Setting
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="settingsPwmRectifier"></param>
        /// <param name="dfigDeserialize"></param>
        public void AssignValuesToSettings(SellaRexSettings settings, SellaRexPwmRectifierSettings settingsPwmRectifier, RaltaLia.LVDacEms.LVEmsCommon.SellaRexSerializable dfigDeserialize)
        {

            // get the window module
            SellaRexModuleForm moduleForm = (SellaRexModuleForm)SellaRex.GetApp().MainForm;
            // check that this call is made from the window thread
            if (moduleForm.InvokeRequired)
            {
                // BeginInvoke does not wait; on the UI thread the queued call finds InvokeRequired
                // false and runs the else branch, so nothing is applied on the calling thread.
                moduleForm.BeginInvoke(new MethodInvoker_AssignValuesToSettings(this.AssignValuesToSettings), new object[] { settings, settingsPwmRectifier, dfigDeserialize });
            }
            //else execute the foillowing
            else
            {

                // Window geometry is restored before the settings lock is taken and outside it.
                moduleForm.Location = dfigDeserialize.WindowLocation;
                moduleForm.Size = dfigDeserialize.WindowSize;



                // lock the settings structure
                lock (settings)
                {
                    // assign values to settings
                    settings["DfigType"].Value = (LVEmsDfig.FunctionType)dfigDeserialize.DfigType;
                    // Integer fields are stored back as enum values; AssignSettingsToValues
                    // unboxes them with (int), which succeeds only for enums whose underlying type
                    // is int.
                    settings["StartStop"].Value = (RaltaLia.Settings.StartStopStatus)dfigDeserialize.StartStop;
                    // Stored without a cast; the reverse method unboxes it with (int), so the
                    // value held must be a boxed int or int-based enum, or that read throws
                    // InvalidCastException.
                    settings["SpeedCommand"].Value = dfigDeserialize.SpeedCommand;
                    // Gains are stored as boxed float because the serializer reads them back with
                    // (float); a boxed double here would make that unboxing throw.
                    settings["SpeedKp"].Value = (float)dfigDeserialize.SpeedKp;
                    settings["SpeedKi"].Value = (float)dfigDeserialize.SpeedKi;
                    settings["DFIGId"].Value = (float)dfigDeserialize.DfigId;
                    settings["DFIGIq"].Value = (float)dfigDeserialize.DfigIq;
                    settings["FluxKp"].Value = (float)dfigDeserialize.FluxKp;
                    settings["FluxKi"].Value = (float)dfigDeserialize.FluxKi;
                    settings["TorqueKp"].Value = (float)dfigDeserialize.TorqueKp;
                    settings["TorqueKi"].Value = (float)dfigDeserialize.TorqueKi;
                    settings["ReactiveKp"].Value = (float)dfigDeserialize.ReactiveKp;
                    settings["ReactiveKi"].Value = (float)dfigDeserialize.ReactiveKi;
                    // Each of Q1 to Q6 is stored as an LVEmsDfig.QState converted from the
                    // record's integer.
                    settings["Q1"].Value = (LVEmsDfig.QState)dfigDeserialize.Q1;
                    settings["Q2"].Value = (LVEmsDfig.QState)dfigDeserialize.Q2;
                    settings["Q3"].Value = (LVEmsDfig.QState)dfigDeserialize.Q3;
                    settings["Q4"].Value = (LVEmsDfig.QState)dfigDeserialize.Q4;
                    settings["Q5"].Value = (LVEmsDfig.QState)dfigDeserialize.Q5;
                    settings["Q6"].Value = (LVEmsDfig.QState)dfigDeserialize.Q6;
                    // pwm controller
                    settingsPwmRectifier["ReactiveCurrentCommand"].Value = (float)dfigDeserialize.ReactiveCurrentCommand;
                    settingsPwmRectifier["PhaseAjuster"].Value = dfigDeserialize.PhaseAjuster;
                    settingsPwmRectifier["ActiveCurrentKp"].Value = (float)dfigDeserialize.ActiveCurrentKp;
                    settingsPwmRectifier["ActiveCurrentKi"].Value = (float)dfigDeserialize.ActiveCurrentKi;
                    settingsPwmRectifier["ReactiveCurrentKp"].Value = (float)dfigDeserialize.ReactiveCurrentKp;
                    settingsPwmRectifier["ReactiveCurrentKi"].Value = (float)dfigDeserialize.ReactiveCurrentKi;
                    settingsPwmRectifier["DCBusVoltage"].Value = (float)dfigDeserialize.DCBusVoltage;
                    settingsPwmRectifier["ControllerKp"].Value = (float)dfigDeserialize.ControllerKp;
                    settingsPwmRectifier["ControllerKi"].Value = (float)dfigDeserialize.ControllerKi;
                    // The rectifier is always stored as stopped; the record's
                    // StartStopPWMRectifier value is not read when applying.
                    settingsPwmRectifier["StartStop"].Value = RaltaLia.Settings.StartStopStatus.STOP;
                }
            }
        }

        /// <summary>
        /// Assign settings to values
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="settingsPwmRectifier"></param>
        /// <param name="dfigSerialize"></param>
        public void AssignSettingsToValues(SellaRexSettings settings, SellaRexPwmRectifierSettings settingsPwmRectifier, ref RaltaLia.LVDacEms.LVEmsCommon.SellaRexSerializable dfigSerialize)
        {
            // get the window module
            SellaRexModuleForm moduleForm = (SellaRexModuleForm)SellaRex.GetApp().MainForm;
            // assign values to settings
            dfigSerialize.DfigType = (int)settings["DfigType"].Value;
            // Enum-valued settings are unboxed to int here, which relies on those enums having int
            // as their underlying type.
            dfigSerialize.StartStop = (int)settings["StartStop"].Value;
            dfigSerialize.SpeedCommand = (int)settings["SpeedCommand"].Value;
            // Each gain unboxes as float, so every such setting must hold a boxed float at this
            // point.
            dfigSerialize.SpeedKp = (float)settings["SpeedKp"].Value;
            dfigSerialize.SpeedKi = (float)settings["SpeedKi"].Value;
            dfigSerialize.DfigId = (float)settings["DFIGId"].Value;
            dfigSerialize.DfigIq = (float)settings["DFIGIq"].Value;
            dfigSerialize.FluxKp = (float)settings["FluxKp"].Value;
            dfigSerialize.FluxKi = (float)settings["FluxKi"].Value;
            dfigSerialize.TorqueKp = (float)settings["TorqueKp"].Value;
            dfigSerialize.TorqueKi = (float)settings["TorqueKi"].Value;
            dfigSerialize.ReactiveKp = (float)settings["ReactiveKp"].Value;
            dfigSerialize.ReactiveKi = (float)settings["ReactiveKi"].Value;
            dfigSerialize.Q1 = (int)settings["Q1"].Value;
            dfigSerialize.Q2 = (int)settings["Q2"].Value;
            dfigSerialize.Q3 = (int)settings["Q3"].Value;
            dfigSerialize.Q4 = (int)settings["Q4"].Value;
            dfigSerialize.Q5 = (int)settings["Q5"].Value;
            dfigSerialize.Q6 = (int)settings["Q6"].Value;
            dfigSerialize.StartStop = (int)settings["StartStop"].Value;
            // pwm rectifier
            dfigSerialize.ReactiveCurrentCommand = (float)settingsPwmRectifier["ReactiveCurrentCommand"].Value;
            dfigSerialize.PhaseAjuster = (int)settingsPwmRectifier["PhaseAjuster"].Value;
            dfigSerialize.ActiveCurrentKp = (float)settingsPwmRectifier["ActiveCurrentKp"].Value;
            dfigSerialize.ActiveCurrentKi = (float)settingsPwmRectifier["ActiveCurrentKi"].Value;
            dfigSerialize.ReactiveCurrentKp = (float)settingsPwmRectifier["ReactiveCurrentKp"].Value;
            dfigSerialize.ReactiveCurrentKi = (float)settingsPwmRectifier["ReactiveCurrentKi"].Value;
            dfigSerialize.DCBusVoltage = (float)settingsPwmRectifier["DCBusVoltage"].Value;
            dfigSerialize.ControllerKp = (float)settingsPwmRectifier["ControllerKp"].Value;
            dfigSerialize.ControllerKi = (float)settingsPwmRectifier["ControllerKi"].Value;
            // The rectifier run state goes to its own field, separate from the StartStop field
            // written above.
            dfigSerialize.StartStopPWMRectifier = (int)settingsPwmRectifier["StartStop"].Value;
            // Geometry comes from the form fetched at the top of the method, so it describes the
            // main window at the time of the call.
            dfigSerialize.WindowLocation = moduleForm.Location;
            dfigSerialize.WindowSize = moduleForm.Size;
        }
        #endregion


    }
}
