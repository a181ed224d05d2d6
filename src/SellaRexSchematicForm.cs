using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.SellaRex
{
	/// <summary>
	/// This form shows the schematic of the supervisory view.
	/// </summary>
	public class SellaRexSchematicForm : LVConnectionsForm
	{
		//
		//	ScadaView
		//
		//	In the supervisory view the form shows the PMSG schematic.
		//
		public bool ScadaView
		{
			set
			{
				if (value)
					this.Picture = global::RaltaLia.Instruments.SellaRex.Resources.Translation.Images.DFIG_Scada_Pmsg_Schematic;
			}
		}
	}
}
