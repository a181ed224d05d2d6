// Stand-in for the maker's application framework (namespace RaltaLia): the application registry,
// the instrument, the module housing, the remoting factory and form proxy, and their events.
// The real library is not to be had.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEms.LVEmsCommon.PSConfig;

namespace RaltaLia
{
	public interface IInitializable
	{
		int Initialize();
	}

	[Serializable]
	public class LVInstrumentEventArgs : EventArgs
	{
		public LVInstrumentEventArgs(object instrument) : this(instrument, 0) { }

		public LVInstrumentEventArgs(object instrument, int index)
		{
			Instrument = instrument;
			Index = index;
		}

		public object Instrument { get; private set; }
		public int Index { get; private set; }
	}

	[Serializable]
	public class LVSavedStateEventArgs : EventArgs
	{
		public LVSavedStateEventArgs(object state, Type stateType)
		{
			State = state;
			StateType = stateType;
		}

		public object State { get; private set; }
		public Type StateType { get; private set; }
	}

	public delegate void InstrumentClosingHandler(LVInstrumentEventArgs e);
	public delegate void InstrumentLoadedHandler(LVInstrumentEventArgs e);
	public delegate void InstrumentAskingHandler(LVInstrumentEventArgs e);
	public delegate void InstrumentSavingStateHandler(LVSavedStateEventArgs e);
	public delegate void InstrumentSettingsForDataTableChangedHandler();
	public delegate void InstrumentRangeUpdateNeededHandler(int range, int moduleIndex);

	/// <summary>The instrument as the host sees it.</summary>
	public interface IInstrument
	{
		event InstrumentClosingHandler Closing;
		event InstrumentLoadedHandler Loaded;
		event InstrumentAskingHandler AskingData;
	}

	/// <summary>The calls that the host makes on the instrument's window.</summary>
	public interface IWindowsFormProxy
	{
		void Close();
		void SetLanguage(string language);
		void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting);
		void GetTableData(ref ArrayList data);
		IEmsSerializable GetSettings();
		void SetSettings(IEmsSerializable settings, string daiVersion);
		void AvailablePackages(int[] packages9063, int packages8960);
		void StopDfig();
		void ReconnectDfig();
		void SetACNetwork(LVEmsGlobal.ACNetwork network);
		void SetModuleIndexForDFIGDual(int index);
		void EnableDfigDual(bool value);
		void SetDAIOpened(int moduleIndex);
		void SetDAIClosed();
		void SetConnectionState(string serialNumber, LVEmsGlobal.ConnectionState state);
		LVEmsGlobal.ConnectionState GetConnectionState();
	}

	/// <summary>One application setting (the first one is the language).</summary>
	public class LVAppSetting
	{
		public LVAppSetting(string name, object value)
		{
			Value = value;
		}

		public object Value { get; set; }
	}

	public class LVAppSettings
	{
		private readonly List<LVAppSetting> settings = new List<LVAppSetting>();

		public LVAppSettings()
		{
			settings.Add(new LVAppSetting("Language", Localization.LVLanguage.GetLanguage()));
		}

		public LVAppSetting this[int index]
		{
			get { return settings[index]; }
		}
	}

	/// <summary>
	/// An application of the framework; each one registers itself by its type.
	/// </summary>
	public class LVApp : MarshalByRefObject, IDisposable
	{
		private static readonly Hashtable apps = Hashtable.Synchronized(new Hashtable());

		protected object mAcqFactory;
		protected Form mMainForm;
		protected LVAppSettings mSettings;
		private readonly IntPtr wndParent;

		public LVApp(string ahMainWnd)
		{
			long handle;
			wndParent = long.TryParse(ahMainWnd, out handle) ? (IntPtr)handle : IntPtr.Zero;
			apps[GetType()] = this;
		}

		public static LVApp GetApp(Type type)
		{
			return (LVApp)apps[type];
		}

		public Form MainForm
		{
			get { return mMainForm; }
		}

		public LVAppSettings Settings
		{
			get { return mSettings; }
		}

		public IntPtr GetWndParent()
		{
			return wndParent;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public virtual void Dispose()
		{
			if (apps[GetType()] == this)
				apps.Remove(GetType());
		}
	}

	/// <summary>An instrument: an application connected to the acquisition factory.</summary>
	public class LVInstrument : LVApp
	{
		public LVInstrument(AcqInterfaces.IFactory factory, string ahMainWnd)
			: base(ahMainWnd)
		{
			mAcqFactory = factory;
		}
	}

	/// <summary>
	/// Housing of an instrument's module: owns the connection to the acquisition factory and the
	/// module form, which it gets through Controls.Add.
	/// </summary>
	public abstract class LVModule : IDisposable
	{
		protected AcqInterfaces.IFactory mAcqFactory;
		private readonly ModuleControls controls;
		private Form moduleForm;

		protected LVModule()
		{
			controls = new ModuleControls(this);
		}

		public ModuleControls Controls
		{
			get { return controls; }
		}

		public Form ModuleForm
		{
			get { return moduleForm; }
		}

		public AcqInterfaces.IFactory AcqFactory
		{
			get { return mAcqFactory; }
		}

		public int ClientPort { get; set; }

		public abstract void StartInstrument(Type instrument);
		protected abstract void InitializeAcq();
		protected abstract void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri);
		protected abstract void OnInstrumentClosing(LVInstrumentEventArgs e);
		protected abstract void OnInstrumentLoaded(LVInstrumentEventArgs e);

		public virtual void Dispose()
		{
		}

		/// <summary>The controls of the module: the form added becomes the module form.</summary>
		public class ModuleControls
		{
			private readonly LVModule owner;

			internal ModuleControls(LVModule owner)
			{
				this.owner = owner;
			}

			public void Add(Form form)
			{
				owner.moduleForm = form;
			}
		}
	}

	/// <summary>Remoting factory of an instrument, served on its client port.</summary>
	public abstract class LVAppFactory : MarshalByRefObject
	{
		public abstract object CreateInstance(Type interfaceType, object[] args);

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	/// <summary>
	/// Remote proxy of an instrument's main window; the calls are marshalled to the window's thread.
	/// </summary>
	public abstract class LVAppFormProxy : MarshalByRefObject, IWindowsFormProxy
	{
		public delegate void SetLanguageGoodThread(string language);
		public delegate void GetTableSettingThreadSafe(ref string instrument, ref string instrumentName, ref ArrayList setting);
		public delegate void GetTableDataThreadSafe(ref ArrayList data);
		public delegate void AvailablePackagesThreadSafe(int[] packages9063, int packages8960);

		protected Form mInstrumentMainForm;
		protected bool mInstrumentIsClosing;

		protected LVAppFormProxy(Form form)
		{
			mInstrumentMainForm = form;
			form.Closing += delegate { mInstrumentIsClosing = true; };
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public abstract void Close();
		public abstract void SetLanguage(string language);
		public abstract void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting);
		public abstract void GetTableData(ref ArrayList data);
		public abstract IEmsSerializable GetSettings();
		public abstract void SetSettings(IEmsSerializable settings, string daiVersion);
		public abstract void AvailablePackages(int[] packages9063, int packages8960);
		public abstract void StopDfig();
		public abstract void ReconnectDfig();
		public abstract void SetACNetwork(LVEmsGlobal.ACNetwork network);
		public abstract void SetModuleIndexForDFIGDual(int index);
		public abstract void EnableDfigDual(bool value);
		public abstract void SetDAIOpened(int moduleIndex);
		public abstract void SetDAIClosed();
		public abstract void SetConnectionState(string serialNumber, LVEmsGlobal.ConnectionState state);
		public abstract LVEmsGlobal.ConnectionState GetConnectionState();
	}

	/// <summary>
	/// Window-manager calls of Windows. Plain stand-in: Mono's Windows Forms has no such calls, so
	/// these do nothing.
	/// </summary>
	public static class Win32
	{
		public const int GWW_HWNDPARENT = -8;

		public static IntPtr SetWindowLong(IntPtr hWnd, int index, IntPtr value)
		{
			return IntPtr.Zero;
		}

		public static int SetActiveWindow(int hWnd)
		{
			return 0;
		}

		public static int SetFocus(int hWnd)
		{
			return 0;
		}

		public static bool SetWindowPos(uint hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int flags)
		{
			return true;
		}
	}
}
