using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;


using RaltaLia.Localization;

using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEms.LVEmsCommon.PSConfig;


namespace RaltaLia.Instruments.SellaRex
{
	/// <summary>
	///  This class references all calls that come from remote applications.
	///  It's a kind of proxy referencing a window form in our case.
	/// </summary>
	internal class SellaRexFormProxy : LVAppFormProxy
	{
		#region "Delegates"

		// Defines the delegate of SetModuleIndexForDFIGDual 
		public delegate void SetModuleIndexForDFIGDualThreadSafe(int index);

		// Defines the delegate of Close
		public delegate void CloseThreadSafe();

		#endregion
		
		#region "Constructor / Destructor"
		
		//
		//	Constructor
		//
		public SellaRexFormProxy(System.Windows.Forms.Form f) : base(f)
		{
		}

		#endregion
		
		#region "Functions"
		
		//
		//	DATA REQUEST & HANDLING METHODS
		//
		//	Close 
		//
		// Closes the instrument
		public override void Close()
		{
			// Remoting calls arrive on a channel thread. Each UI-touching call re-enters itself on
			// the form's thread through Invoke, which blocks until it finishes, and then returns.
			if (mInstrumentMainForm.InvokeRequired)
			{
				mInstrumentMainForm.Invoke(new CloseThreadSafe(Close));
				return;
			}

			((SellaRexModuleForm)this.mInstrumentMainForm).releaseParent();

			// releaseParent must run on the UI thread before the form is closed.
			this.mInstrumentMainForm.Close();
		}
		
		//	Set language 
		//	String language : a LVLanguage.Language enum value
		//
		//	Set language for all modules of current instrument.
		public override void SetLanguage(string language)
		{
			if (mInstrumentMainForm.InvokeRequired)
			{
				mInstrumentMainForm.Invoke(new SetLanguageGoodThread(SetLanguage), new object[]{language});
				return;
			}
			
			// Ignored while the instrument is closing, so a late language change does not touch a
			// form being torn down. The language is stored in Settings[0].
			if (!mInstrumentIsClosing)
			{
				// Apply settings
				LVLanguage.SetLanguage(language);
				SellaRex.GetApp().Settings[0].Value = language;
			}
		}

		//	GetTableSetting
		//
		//	Used to retrieve when a command asks for table setting
		public override void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			if (mInstrumentMainForm.InvokeRequired)
			{
				object[] param = {	instrument, 
									instrumentName, 
									setting};

				// ref arguments written on the UI thread come back through the same object array,
				// so they are copied out after Invoke returns.
				mInstrumentMainForm.Invoke( new GetTableSettingThreadSafe(GetTableSetting), param );

				instrument = (string)param[0];
				instrumentName = (string)param[1];
				setting = (ArrayList)param[2];
				
				return;
			}

			// Get the new setting
			((SellaRexModuleForm)this.mInstrumentMainForm).GetTableSetting (ref instrument, ref instrumentName, ref setting);
		}

		//	GetTableData
		//
		//	Used to retrieve when a command asks for table data
		public override void GetTableData(ref ArrayList data)
		{
			if (mInstrumentMainForm.InvokeRequired)
			{
				object[] param = {data};

				mInstrumentMainForm.Invoke( new GetTableDataThreadSafe(GetTableData), param );

				// The list written on the UI thread comes back in param[0].
				data = (ArrayList)param[0];
				
				return;
			}

			// Get the new setting
			((SellaRexModuleForm)this.mInstrumentMainForm).GetTableData (ref data);
		}

		//
		//	GetSettings
		//
		//Returns the serializable object containing settings values
		public override IEmsSerializable GetSettings()
		{
			// Runs on the calling thread and builds a fresh snapshot on every call from the
			// current DFIG and PWM rectifier settings.
			SellaRexModule dfig = SellaRex.GetApp().Module;

			SellaRexSerializable serializableObject = new SellaRexSerializable();

			SellaRexSettings settingsDfig = ((SellaRexModuleForm) this.mInstrumentMainForm).SettingsDfig;
			SellaRexPwmRectifierSettings settingsPwmRect = ((SellaRexModuleForm)this.mInstrumentMainForm).SettingsPwmRectifier;
			
			dfig.GetSettings(ref serializableObject, settingsDfig, settingsPwmRect);

			return serializableObject;
		}

		//
		//	SetSettings
		//
		//Applies the settings values of the serializable object
		public override void SetSettings(IEmsSerializable dfigDeserialize, String daiVersion)
		{
			// The cast throws unless the object passed in is a SellaRexSerializable.
			SellaRexModule dfig = SellaRex.GetApp().Module;

			SellaRexSettings settingsDfig = ((SellaRexModuleForm) this.mInstrumentMainForm).SettingsDfig;
			SellaRexPwmRectifierSettings settingsPwmRect = ((SellaRexModuleForm)this.mInstrumentMainForm).SettingsPwmRectifier;
			
			dfig.SetSettings((SellaRexSerializable)dfigDeserialize, settingsDfig, settingsPwmRect);
		}

		//	AvailablePackages
		//
		//	Send package informations to customers (Proxy)
		public override void AvailablePackages(int[] packages9063, int packages8960)
		{
			if (mInstrumentMainForm.InvokeRequired)
			{
				// The arguments are packed in the delegate's parameter order.
				mInstrumentMainForm.Invoke(new AvailablePackagesThreadSafe(AvailablePackages), new object[]{packages9063, packages8960});
				return;
			}
			
			((SellaRexModuleForm) this.mInstrumentMainForm).AvailablePackages(packages9063, packages8960);
		}

		//	StopDfig
		//
		//	Used to stop dfig
		public override void StopDfig()
		{
			((SellaRexModuleForm) this.mInstrumentMainForm).StopDfig();
		}

		//	ReconnectDfig
		//
		//	Used to reconnect dfig
		public override void ReconnectDfig()
		{
			((SellaRexModuleForm) this.mInstrumentMainForm).ReconnectDfig();
		}

		//	SetACNetwork
		//
		//	Used to set AC network for agc
		public override void SetACNetwork(LVEmsGlobal.ACNetwork network)
		{
			((SellaRexModuleForm) this.mInstrumentMainForm).SetACNetwork(network);
		}

		//	SetModuleIndexForDFIGDual
		//
		//	Used to set the index of 9063 when DFIG dual control is requested
		public override void SetModuleIndexForDFIGDual(int index)
		{
			// Sets the 9063 index for dual control on the form only; the index given to the module
			// in Main is not changed here.
			if (mInstrumentMainForm.InvokeRequired)
			{
				mInstrumentMainForm.Invoke(new SetModuleIndexForDFIGDualThreadSafe(SetModuleIndexForDFIGDual), new object[]{index});
				return;
			}
			
			((SellaRexModuleForm) this.mInstrumentMainForm).SetModule9063DualIndex(index);
		}

		//	EnableDfigDual
		//
		//	Used to enable dual module dfig control
		public override void EnableDfigDual(Boolean value)
		{
			((SellaRexModuleForm) this.mInstrumentMainForm).EnableDfigDual(value);
		}

		//	SetDAIOpened
		//
		//	Used to notify about the openning of DAI. All settings must be disabled
		public override void SetDAIOpened(int moduleIndex)
		{
			((SellaRexModuleForm) this.mInstrumentMainForm).SettingsDfig.SetDAIOpened(moduleIndex);
			((SellaRexModuleForm) this.mInstrumentMainForm).SettingsPwmRectifier.SetDAIOpened(moduleIndex);
		}

		//	SetDAIClosed
		//
		//	Used to notify about the closure of the DAI. All settings must be enabled
		public override void SetDAIClosed()
		{
			((SellaRexModuleForm) this.mInstrumentMainForm).SettingsDfig.SetDAIClosed();
			((SellaRexModuleForm) this.mInstrumentMainForm).SettingsPwmRectifier.SetDAIClosed();
		}

		//	SetConnectionState
		//
		//	Used to force connectionState
		public override void SetConnectionState(String serialNumber, LVEmsGlobal.ConnectionState state)
		{
			((SellaRexModuleForm) this.mInstrumentMainForm).SetConnectionState(serialNumber, state);
		}

		//	GetConnectionState
		//
		//	Used to retrieve the state of the module
		public override LVEmsGlobal.ConnectionState GetConnectionState()
		{
			return ((SellaRexModuleForm) this.mInstrumentMainForm).GetConnectionState();
		}

		#endregion
	}
}
