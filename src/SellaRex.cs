using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;

using RaltaLia.Localization;

using RaltaLia.Instruments.SellaRex;

using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.SellaRex
{
	#region SellaRex

	/// <summary>
	/// Instrument host process. It owns the module and its form, exposes a remoting factory so the
	/// session or scada can reach it, and relays load, close, data and settings events to whoever
	/// subscribed.
	/// </summary>
	public class SellaRex : LVInstrument, IInstrument, IDataTableEms, ISavingStateInstrument, IRangeEI
	{
		
		#region "Variables"
		
		// *********************** //
		//         VARIABLES	   //
		// *********************** //
		protected SellaRexModule  module;
		
		// Application settings
		protected LVAppSettings appSettings;
		
		// Type of the class
		protected static Type dfigType;
		
		// handles
		private int instance;
		/// <summary>
		/// Handlers live in plain fields and are combined by hand in the event accessors below.
		/// Every raise checks for null first, because any of them may have no subscriber.
		/// </summary>
		private InstrumentClosingHandler closingEvent;
		private InstrumentLoadedHandler loadedEvent;
		private InstrumentAskingHandler askingEvent;
		private InstrumentSavingStateHandler savingStateEvent;
		private InstrumentSettingsForDataTableChangedHandler settingsForDataTableChanged;
		private InstrumentRangeUpdateNeededHandler rangeUpdateNeeded;
		
		#endregion

		#region "Constructor / Destructor"

		//	Constructor
		//		dfigModule : SellaRexModule object pointing on the instrument module
		//		uri : server uri
		//		ahMainWnd : main windows handle
		//		index : index of the instrument form
		public SellaRex(SellaRexModule dfigModule, String uri, String ahMainWnd, int index) 
			: base((RaltaLia.AcqInterfaces.IFactory)Activator.GetObject (
				typeof(RaltaLia.AcqInterfaces.IFactory), 
				uri), ahMainWnd)
		{
			// Register instrument service to receive commands from scada or session (On "SellaRexFactory.cs").
			InitRemoteService(typeof(SellaRex), typeof (SellaRexFactory), dfigModule.ClientPort);
			
			// store form index
			this.instance = index;
			
			// store module reference
			this.mMainForm = dfigModule.ModuleForm;
			// The module is disposed together with this instrument in Dispose, so this instance
			// owns it and it must not be shared with another owner.
			this.module = dfigModule;
			
			// store type
			SellaRex.dfigType = this.GetType();
			
			// create the settings
			this.mSettings = new LVAppSettings();
			
			// Signal the instrument form closing
			this.mMainForm.Closed += new EventHandler(this.OnMainFormClosing);
			
			// Sinal the instrument form opening
			this.mMainForm.Load += new EventHandler(this.OnMainFormLoading);
		}

		//
		// Free ressources
		//
		public override void Dispose()
		{
			// Inform session form that the instrument is closing
			if (this.closingEvent != null)
				this.closingEvent(new LVInstrumentEventArgs(this));

			// Stop listening to module
			this.mMainForm.Closed -= new EventHandler(this.OnMainFormClosing);

			// Stop listening to form 
			this.mMainForm.Load -= new EventHandler(this.OnMainFormLoading);

			// Dispose
			this.module.Dispose();
			// Dispose raises Closing too. When it comes from OnMainFormClosing that handler is
			// already null, so the host hears of the closing only once.
			base.Dispose();
		}

		#endregion

		#region "Functions"
				
		//
		//  Get
		//
		//	Returns the object of SellaRex
		//
		public static SellaRex GetApp()
		{
			// dfigType is set only in the constructor, so the lookup needs a SellaRex to have been
			// built first; before that the type passed is null.
			return (SellaRex)LVApp.GetApp(SellaRex.dfigType);
		}

		//
		//	GetAcqFactory
		//
		//	Gets the acqusition factory for remoting
		//
		public RaltaLia.AcqInterfaces.IFactory AcqFactory
		{
			get{ return (RaltaLia.AcqInterfaces.IFactory)mAcqFactory; }
		}

		//
		//  Module
		//
		//	Returns the module of the instance instrument
		//
		public SellaRexModule Module
		{
			get{ return module; }
		}

		#endregion
		
		#region Events

		//
		// Closing
		//
		// Event used to launch a closing request.
		public event InstrumentClosingHandler Closing
		{
			add
			{
				this.closingEvent = (InstrumentClosingHandler)Delegate.Combine(this.closingEvent, value);
			}
			remove
			{
				this.closingEvent = (InstrumentClosingHandler)Delegate.Remove(this.closingEvent, value);
			}
		}

		//
		// Loaded
		//
		// Event used to launch a request of loading
		public event InstrumentLoadedHandler Loaded
		{
			add
			{
				this.loadedEvent = (InstrumentLoadedHandler)Delegate.Combine(this.loadedEvent, value);
			}
			remove
			{
				this.loadedEvent = (InstrumentLoadedHandler)Delegate.Remove(this.loadedEvent, value);
			}
		}

		//
		// AskingData
		//
		// Event used to get data from all modules
		public event InstrumentAskingHandler AskingData
		{
			add
			{
				this.askingEvent = (InstrumentAskingHandler)Delegate.Combine(this.askingEvent, value);
			}
			remove
			{
				this.askingEvent = (InstrumentAskingHandler)Delegate.Remove(this.askingEvent, value);
			}
		}

		//
		// SavingState 
		//
		// Event use to save the state of the instrument in a XML report
		public event InstrumentSavingStateHandler SavingState 
		{
			add
			{
				this.savingStateEvent = (InstrumentSavingStateHandler)Delegate.Combine(this.savingStateEvent, value);
			}
			remove
			{
				this.savingStateEvent = (InstrumentSavingStateHandler)Delegate.Remove(this.savingStateEvent, value);
			}
		}

		//
		// SettingsForDataTableChanged 
		//
		public event InstrumentSettingsForDataTableChangedHandler SettingsForDataTableChanged 
		{
			add
			{
				this.settingsForDataTableChanged = (InstrumentSettingsForDataTableChangedHandler)Delegate.Combine(this.settingsForDataTableChanged, value);
			}
			remove
			{
				this.settingsForDataTableChanged = (InstrumentSettingsForDataTableChangedHandler)Delegate.Remove(this.settingsForDataTableChanged, value);
			}
		}

		//
		// RangeUpdateNeeded 
		//
		public event InstrumentRangeUpdateNeededHandler RangeUpdateNeeded 
		{
			add
			{
				this.rangeUpdateNeeded = (InstrumentRangeUpdateNeededHandler)Delegate.Combine(this.rangeUpdateNeeded, value);
			}
			remove
			{
				this.rangeUpdateNeeded = (InstrumentRangeUpdateNeededHandler)Delegate.Remove(this.rangeUpdateNeeded, value);
			}
		}

		#endregion
		
		#region "Methods"
		
		// *********************** //
		//   SETTINGS NOTIFICATION //
		// *********************** //
		public void OnSettingsChanged (object sender, EventArgs e)
		{
		}

		//
		// RUN
		//
		// Instrument thread (Linked with the module form)
		public void run()
		{
			// Module form
			Application.Run(mMainForm);
		}

		//
		// SEND DATA REQUEST
		//
		// General data request.
		public void AskData()
		{
			// With no subscriber the data request is dropped without notice.
			if (this.askingEvent != null)
				this.askingEvent(new LVInstrumentEventArgs(this));
		}

		//
		// SEND SETTINGS FOR DATATABLE CHANGED
		//
		public void SendSettingsForDataTableChanged()
		{
			if (this.settingsForDataTableChanged != null)
				this.settingsForDataTableChanged();
		}

		//
		// SEND RANGE UPDATE NEEDED
		//
		public void SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection value, int moduleIndex)
		{
			// The range selection is passed as its int value, which is what the handler signature
			// takes.
			if (this.rangeUpdateNeeded != null)
				this.rangeUpdateNeeded((int)value, moduleIndex);
		}

		//
		// INIT REMOTE SERVICE
		//
		// HARDWARE CONFIGURATION
		// Configures a server singleton object by setting it up to listen on a specified
		// port and activate itself when a method is invoked..
		private static void InitRemoteService(Type instrumentType,  Type instrumentFactoryType, int portNumber)
		{
			// The channel name comes from the instrument type, so each instrument type gets its
			// own channel name. Remoting refuses a second channel with the same name in one
			// process.
			String channelName = instrumentType.FullName + ".Channel";
			IDictionary properties = new Hashtable(); 
			properties["name"] = channelName; 
			properties["port"] = portNumber; 
			// The host runs on this machine: the channel listens on the loopback address only.
			properties["rejectRemoteRequests"] = true;

			BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
			formatter.TypeFilterLevel = TypeFilterLevel.Full;
			IChannel channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), formatter); 
			ChannelServices.RegisterChannel(channel, false);
			// The factory is published as a singleton at "<factory type name>.rem", e.g.
			// "SellaRexFactory.rem". Remote callers reach the instrument only through that
			// factory.
			RemotingConfiguration.RegisterWellKnownServiceType(instrumentFactoryType, instrumentFactoryType.Name +".rem", WellKnownObjectMode.Singleton);
		}
		
		//
		// ON MAIN FORM LOADING
		//
		// Inform the session form that the instrument is loaded
		private void OnMainFormLoading(Object sender, EventArgs e)
		{
			// Wait until the load event has been subscribed
			for (int i = 0; loadedEvent == null && i < 10; i++)
			{
				// Waits at most 10 × 100 ms = 1 s for the host to subscribe to Loaded. DoEvents
				// keeps the form pumping meanwhile. If nobody subscribes in time, Loaded is not
				// raised at all.
				Application.DoEvents();
				Thread.Sleep(100);
			}
			
			// Signal that the form is loaded
			if (loadedEvent != null)
				loadedEvent(new LVInstrumentEventArgs(this, instance));
		}

		//
		// ON MAIN FORM CLOSING
		//
		// 
		private void OnMainFormClosing(Object sender, EventArgs e)
		{
			// Save the current state
			this.SaveState();
			
			// Inform session form that the instrument is closing
			if (closingEvent != null)
				closingEvent(new LVInstrumentEventArgs(this, instance));
			// The host has been told once; Dispose below must not tell it again
			closingEvent = null;
			
			// Dispose the instrument
			this.Dispose();
		}
		
		//
		// SaveState
		//
		// Saves the current state of the instrument
		private void SaveState()
		{
			// The snapshot is built only when someone listens. Module and form are taken from the
			// registered instance through GetApp.
			if (this.savingStateEvent != null)
			{
				SellaRexModule dfigModule = GetApp().Module;
				SellaRexSettings settings = ((SellaRexModuleForm)dfigModule.ModuleForm).SettingsDfig;
				SellaRexPwmRectifierSettings settingsPwmRect = ((SellaRexModuleForm)dfigModule.ModuleForm).SettingsPwmRectifier;
				
				// Create the serializable object
				SellaRexSerializable serializableObject = new SellaRexSerializable();
				
				// Get Settings
				dfigModule.GetSettings(ref serializableObject, settings, settingsPwmRect);
				
				// Signal that the save has been asked
				this.savingStateEvent(new LVSavedStateEventArgs(serializableObject, serializableObject.GetType()));
			}
		}

		//
		// MAIN
		//
		// SellaRex module application
		// SellaRexModule arguments parser	
		[STAThread]
		static void Main(string[] args) 
		{
			LVLanguage.InitializeResourceManager();
			
			// Display Managers and Engine initialization
			Application.EnableVisualStyles();

			SellaRex dfig;
			SellaRexModule dfigModule;

			//Test mode (AddressBook initialized by LVSessionForm)
			if (args.Length >= 3)					
			{
				// Test-mode args: [0] acquisition server uri (its port is the module base port),
				// [1] main window handle as a decimal int, [2] client port for this instrument's
				// remoting channel, [3] optional 9063 module index, [4] optional form index. A
				// non-numeric value throws here.
				int localBasePort	= RaltaLia.Net.LVTcpBase.ParseURIPort(args[0]);
				int clientPort		= int.Parse (args[2]);
				dfigModule	= new SellaRexModule( (IntPtr)Convert.ToInt32(args[1]), new SellaRexSettings(), localBasePort);
				dfigModule.ClientPort = clientPort;
				dfigModule.Initialize();
				// The form index is read only when five or more args are given; otherwise it is 0.
				dfig		= new SellaRex(dfigModule, args[0], args[1], args.Length > 4 ? Convert.ToInt32(args[4]) : 0);
			}
			//Real mode (AddressBook initialized by LVScada)
			else					
			{
				dfigModule	= new SellaRexModule((IntPtr) 0, new SellaRexSettings(), 9255);
				dfigModule.Initialize();

				dfig		= new SellaRex(dfigModule, "tcp://localhost:" + 9165 + "/LVDacEmsAcq.rem", "",0);
			}
			
			// set the 9063 index of the module
			if (args.Length > 3)
				module9063Index = Convert.ToInt32(args[3]);
			((SellaRexModuleForm)dfigModule.ModuleForm).SetModule9063Index(module9063Index);
			// Form and module must get the same index. It is read only with four or more args,
			// which is always test mode; real mode keeps 0.
			dfigModule.SetModule9063Index(module9063Index);
			
			// Start the static threads
			dfigModule.StartThreads();
			
			// Start the instrument (form loop execution)
			dfig.run();
		}
		
		#endregion
		
		#region "Data"
		/// <summary>
		/// Static because Main is static. It is written once, before the module threads start.
		/// </summary>
		static int module9063Index = 0;
		#endregion
	}

	#endregion

} // Namespace RaltaLia.Instruments.SellaRex
