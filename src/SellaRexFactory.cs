using System;
using System.Windows.Forms;
using System.Runtime.Remoting;


using RaltaLia.Localization;

using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEms.LVEmsCommon.PSConfig;

namespace RaltaLia.Instruments.SellaRex
{
	/// <summary>
	/// Remoting.
	/// </summary>
	public class SellaRexFactory : LVAppFactory
	{
		#region "Constructor / Destructor"
		
		//
		//	Constructor
		//
		public SellaRexFactory()
		{
		}
		
		#endregion
		
		#region "Methods"
		
		//
		//	CreateInstance
		//
		//	Creates a new instance of the instrument
		//
		public override object CreateInstance(Type interfaceType, Object[] args) 
		{
			// Get type name from the object
			String ifaceName = interfaceType.Name;
			Object returnInterface = null;

			// Matching is on the short interface name only, so a same-named interface from any
			// namespace also matches.
			switch(ifaceName)
			{
				// test if the requested interface is an Inrrument 
				case "IInstrument":
					returnInterface = (SellaRex)LVApp.GetApp(typeof(SellaRex));
					break;
				
				// test if the requested interface is a window proxy
				case "IWindowsFormProxy":
					Form mainForm = SellaRex.GetApp().MainForm;
					// Stays null when the proxy is requested before the main form exists; the
					// caller gets null rather than an error.
					if (mainForm != null)
						returnInterface = new SellaRexFormProxy(mainForm);
					break;
				
				// Unknown interface
				default :
					// Any other interface throws, naming both the requested type and this factory.
					throw new Exception("Le type " + interfaceType.FullName + " n'est pas connu de " + GetType().FullName);
					
			}

			return returnInterface;
		}

		#endregion
	}
}
