// Stand-in for the maker's host session: starts SellaRex.exe as the host does, gets the instrument
// and its window proxy from the instrument's remoting factory and prints the instrument's events.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using RaltaLia;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace SellaRexHost
{
	/// <summary>Receives the instrument's events (a remote event needs a MarshalByRefObject target).</summary>
	public class EventSink : MarshalByRefObject
	{
		public void OnLoaded(LVInstrumentEventArgs e) { Console.WriteLine("EVENT Loaded index=" + e.Index); }
		public void OnClosing(LVInstrumentEventArgs e) { Console.WriteLine("EVENT Closing index=" + e.Index); }
		public void OnAskingData(LVInstrumentEventArgs e) { Console.WriteLine("EVENT AskingData index=" + e.Index); }
		public void OnSavingState(LVSavedStateEventArgs e) { Console.WriteLine("EVENT SavingState " + Fields(e.State)); }
		public void OnSettingsForDataTableChanged() { Console.WriteLine("EVENT SettingsForDataTableChanged"); }
		public void OnRangeUpdateNeeded(int range, int moduleIndex)
		{
			Console.WriteLine("EVENT RangeUpdateNeeded range=" + DaiController.Str((LVEmsGlobal.RangeSelection)range) + " moduleIndex=" + moduleIndex);
		}

		/// <summary>"Name=value" of every public field.</summary>
		public static string Fields(object o)
		{
			if (o == null)
				return "null";
			string text = "";
			foreach (FieldInfo field in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				text += (text == "" ? "" : " ") + field.Name + "=" + DaiController.Str(field.GetValue(o));
			return text;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	public class Session
	{
		private readonly EventSink sink = new EventSink();

		public Process Process { get; private set; }
		public IInstrument Instrument { get; private set; }
		public IWindowsFormProxy Proxy { get; private set; }

		/// <summary>Starts SellaRex.exe (from this program's folder) and connects to it.</summary>
		public void Start(int acqPort, int clientPort, int index9063)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string exe = Path.Combine(dir, "SellaRex.exe");
			string args = "tcp://localhost:" + acqPort + "/LVDacEmsAcq.rem 0 " + clientPort + " " + index9063;
			ProcessStartInfo info = Type.GetType("Mono.Runtime") != null
				? new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
				: new ProcessStartInfo(exe, args);
			info.UseShellExecute = false;
			info.WorkingDirectory = dir;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			Process = Process.Start(info);

			LVAppFactory factory = (LVAppFactory)Activator.GetObject(typeof(LVAppFactory),
				"tcp://localhost:" + clientPort + "/SellaRexFactory.rem");
			// Subscribe as early as possible: the instrument waits only ~1 s for a Loaded subscriber.
			Instrument = (IInstrument)Retry(() => factory.CreateInstance(typeof(IInstrument), null));
			Instrument.Loaded += sink.OnLoaded;
			Instrument.Closing += sink.OnClosing;
			Instrument.AskingData += sink.OnAskingData;
			((ISavingStateInstrument)Instrument).SavingState += sink.OnSavingState;
			((IDataTableEms)Instrument).SettingsForDataTableChanged += sink.OnSettingsForDataTableChanged;
			((IRangeEI)Instrument).RangeUpdateNeeded += sink.OnRangeUpdateNeeded;
			Proxy = (IWindowsFormProxy)Retry(() => factory.CreateInstance(typeof(IWindowsFormProxy), null));
			Console.WriteLine("SESSION connected to SellaRex.exe (pid " + Process.Id + ")");
		}

		/// <summary>Calls get until it answers non-null, for up to 30 s.</summary>
		private object Retry(Func<object> get)
		{
			DateTime end = DateTime.Now.AddSeconds(30);
			while (true)
			{
				if (Process.HasExited)
					throw new InvalidOperationException("SellaRex.exe exited with code " + Process.ExitCode);
				try
				{
					object o = get();
					if (o != null)
						return o;
				}
				catch (Exception) when (DateTime.Now < end)
				{
				}
				if (DateTime.Now >= end)
					throw new TimeoutException("SellaRex.exe does not answer");
				Thread.Sleep(100);
			}
		}

		/// <summary>Closes the instrument through its proxy, then waits for it to exit (kills it after 10 s).</summary>
		public void Close()
		{
			Thread close = new Thread(() =>
			{
				try
				{
					Proxy.Close();
				}
				catch (Exception e)
				{
					Console.WriteLine("ERROR Close: " + e.Message);
				}
			});
			close.IsBackground = true;
			if (Proxy != null)
				close.Start();
			if (!Process.WaitForExit(10000))
			{
				Console.WriteLine("ERROR SellaRex.exe did not exit; killed");
				Process.Kill();
				Process.WaitForExit();
			}
			Console.WriteLine("SESSION SellaRex.exe exited with code " + Process.ExitCode);
		}
	}
}
