using System;

namespace RaltaLia.Instruments.SellaRex
{
    /// <summary>
    /// Dockable panel showing the SellaRexPwmRectifierSettings object in a property grid, with the
    /// serial number of the dual module in its tab.
    /// </summary>
    public class SellaRexPwmRectifierSettingsPanel : SellaRexSettingsPanel
    {
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            base.OnTranslate(paramSender, paramEvent);
            // The base tab text is the DFIG settings title followed by " - " and the serial number.
            this.TabText = Resources.Translation.Strings.SettingsPWMRectifier + this.TabText.Substring(Resources.Translation.Strings.LKEY_126.Length);
        }
    }
}
