using System.Windows.Forms;

namespace RaltaLia.Instruments.SellaRex
{
	/// <summary>
	/// Form of the DFIG controller states, created with the module form.
	/// </summary>
	public class SellaRexControllerForm : Form
	{
	}

	/// <summary>
	/// Form of the PWM controller states, created with the module form.
	/// </summary>
	public class SellaRexPwmControllerForm : Form
	{
	}
}
