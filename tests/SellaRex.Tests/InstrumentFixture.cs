// Test fixture: the stand-in acquisition server on a loopback port, and the instrument started
// through its own Main in an application domain of its own (where SellaRex.exe is the entry
// assembly), as the host starts it. The tests reach it through its remoting factory, as the host
// does, and look at its window through a probe inside its domain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Instruments.SellaRex;
using RaltaLia.LVDacEms.LVEmsCommon;
using SellaRexHost;
using Xunit;

namespace SellaRex.Tests
{
	/// <summary>The host's side of the instrument's events.</summary>
	public class EventLog : MarshalByRefObject
	{
		private readonly List<string> events = new List<string>();

		public List<string> Events { get { lock (events) return events.ToList(); } }

		public SellaRexSerializable SavedState;

		public void Add(string e) { lock (events) events.Add(e); }

		public void OnLoaded(LVInstrumentEventArgs e) { Add("Loaded"); }
		public void OnClosing(LVInstrumentEventArgs e) { Add("Closing"); }
		public void OnAskingData(LVInstrumentEventArgs e) { Add("AskingData"); }
		public void OnSavingState(LVSavedStateEventArgs e) { SavedState = (SellaRexSerializable)e.State; Add("SavingState"); }
		public void OnSettingsForDataTableChanged() { Add("SettingsForDataTableChanged"); }
		public void OnRangeUpdateNeeded(int range, int moduleIndex) { Add("RangeUpdateNeeded " + (LVEmsGlobal.RangeSelection)range + " " + moduleIndex); }

		public override object InitializeLifetimeService() { return null; }
	}

	/// <summary>Runs in the instrument's domain: calls on its window's thread, and closes its
	/// message boxes (answering a question with Answer), keeping their texts.</summary>
	public class Probe : MarshalByRefObject
	{
		private readonly List<string> messages = new List<string>();

		public DialogResult Answer { get; set; }

		public List<string> Messages { get { lock (messages) return messages.ToList(); } }

		public object Run(Func<SellaRexModuleForm, object[], object> call, object[] args)
		{
			SellaRexModuleForm form = (SellaRexModuleForm)RaltaLia.Instruments.SellaRex.SellaRex.GetApp().MainForm;
			return form.Invoke(call, form, args);
		}

		public void CloseMessageBoxes()
		{
			new Thread(() =>
			{
				while (true)
				{
					try
					{
						foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
						{
							string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
							lock (messages)
								messages.Add(text);
							DialogResult answer = box.Controls.OfType<Button>().Count() > 1 ? Answer : DialogResult.OK;
							box.Invoke(new Action(() => { box.DialogResult = answer; box.Close(); }));
						}
					}
					catch (InvalidOperationException)
					{
					}
					Thread.Sleep(50);
				}
			}) { IsBackground = true }.Start();
		}

		public override object InitializeLifetimeService() { return null; }
	}

	public class InstrumentFixture
	{
		public readonly AcqServer Server;
		public readonly DaiController Dai;
		public readonly EventLog Log = new EventLog();
		public readonly IInstrument Instrument;
		public readonly IWindowsFormProxy Proxy;
		public readonly Probe Probe;
		public readonly int ClientPort = FreePort();

		public InstrumentFixture()
		{
			int acqPort = FreePort(), clientPort = ClientPort;
			Server = new AcqServer(acqPort);
			Dai = Server.Factory.Dai(0);
			string exe = typeof(SellaRexModule).Assembly.Location;
			AppDomain domain = AppDomain.CreateDomain("SellaRex", null, new AppDomainSetup { ApplicationBase = System.IO.Path.GetDirectoryName(exe), ConfigurationFile = exe + ".config" });
			Thread ui = new Thread(() => domain.ExecuteAssembly(exe, new[] { "tcp://localhost:" + acqPort + "/LVDacEmsAcq.rem", "0", clientPort.ToString(), "0" }));
			ui.SetApartmentState(ApartmentState.STA);
			ui.IsBackground = true;
			ui.Start();

			// The instrument waits only a short time for the Loaded subscriber.
			LVAppFactory factory = (LVAppFactory)Activator.GetObject(typeof(LVAppFactory), "tcp://localhost:" + clientPort + "/SellaRexFactory.rem");
			IInstrument instrument = null;
			WaitFor(() => { try { instrument = (IInstrument)factory.CreateInstance(typeof(IInstrument), null); } catch (Exception) { } return instrument != null; }, 5);
			Instrument = instrument;
			Instrument.Loaded += Log.OnLoaded;
			Instrument.Closing += Log.OnClosing;
			Instrument.AskingData += Log.OnAskingData;
			((ISavingStateInstrument)Instrument).SavingState += Log.OnSavingState;
			((IDataTableEms)Instrument).SettingsForDataTableChanged += Log.OnSettingsForDataTableChanged;
			((IRangeEI)Instrument).RangeUpdateNeeded += Log.OnRangeUpdateNeeded;
			Proxy = (IWindowsFormProxy)factory.CreateInstance(typeof(IWindowsFormProxy), null);
			WaitFor(() => Log.Events.Contains("Loaded"));
			Probe = (Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName);
			Probe.CloseMessageBoxes();
		}

		/// <summary>Calls on the window's thread, inside the instrument's domain (the call may capture nothing: it gets args).</summary>
		public T Run<T>(Func<SellaRexModuleForm, object[], object> call, params object[] args)
		{
			return (T)Probe.Run(call, args);
		}

		public static void WaitFor(Func<bool> condition, int sleep = 20)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition())
			{
				Assert.True(DateTime.Now < end, "timed out");
				Thread.Sleep(sleep);
			}
		}

		private static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}

	[CollectionDefinition("Instrument")]
	public class InstrumentCollection : ICollectionFixture<InstrumentFixture>
	{
	}
}
