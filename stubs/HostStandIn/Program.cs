// Stand-in for the maker's host application (session or supervisory): serves the acquisition
// server and the DAI on loopback, optionally starts SellaRex.exe, and takes typed commands on
// standard input (see Usage).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using RaltaLia;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEms.LVEmsCommon.PSConfig;

namespace SellaRexHost
{
	public static class Program
	{
		private const string Usage = "usage: SellaRexHost session <acqPort> <clientPort> [<9063Index>] | SellaRexHost supervisory\n"
			+ "commands: data <index> <f0> <f1> <f2> <f3> | range <index> E|I <input 0..3> <RangeName>\n"
			+ "  | call <Method> [args...] | call SetSettings [Field=value ...] | quit";

		private static AcqServer server;
		private static Session session;
		private static IEmsSerializable settings;

		public static int Main(string[] args)
		{
			StreamWriter stdout = new StreamWriter(Console.OpenStandardOutput());
			stdout.AutoFlush = true;
			Console.SetOut(TextWriter.Synchronized(stdout));
			try
			{
				if (args.Length >= 3 && args.Length <= 4 && args[0] == "session")
				{
					server = new AcqServer(int.Parse(args[1]));
					session = new Session();
					session.Start(int.Parse(args[1]), int.Parse(args[2]), args.Length > 3 ? int.Parse(args[3]) : 0);
				}
				else if (args.Length == 1 && args[0] == "supervisory")
				{
					server = new AcqServer(9165, 9255);
					Console.WriteLine("SUPERVISORY serving on 9165 and 9255");
				}
				else
				{
					Console.Error.WriteLine(Usage);
					return 2;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("ERROR " + e.Message);
				Console.Error.WriteLine(e);
				if (session != null && session.Process != null && !session.Process.HasExited)
					session.Process.Kill();
				return 1;
			}

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0)
					continue;
				if (w[0] == "quit")
					break;
				try
				{
					Command(w);
				}
				catch (Exception e)
				{
					Console.WriteLine("ERROR " + e.Message.Replace('\n', ' '));
				}
			}
			if (session != null)
				session.Close();
			server.Dispose();
			return 0;
		}

		private static void Command(string[] w)
		{
			if (w[0] == "data" && w.Length == 6)
			{
				DaiController dai = server.Factory.Dai(int.Parse(w[1]));
				for (int i = 0; i < 4; i++)
					dai.Packet[i] = float.Parse(w[2 + i], CultureInfo.InvariantCulture);
				Console.WriteLine("OK");
			}
			else if (w[0] == "range" && w.Length == 5 && (w[2] == "E" || w[2] == "I"))
			{
				DaiController dai = server.Factory.Dai(int.Parse(w[1]));
				int input = int.Parse(w[3]);
				if (w[2] == "E")
					dai.RangeE[input] = (LVEmsGlobal.InputRangeE)Enum.Parse(typeof(LVEmsGlobal.InputRangeE), w[4]);
				else
					dai.RangeI[input] = (LVEmsGlobal.InputRangeI)Enum.Parse(typeof(LVEmsGlobal.InputRangeI), w[4]);
				Console.WriteLine("OK");
			}
			else if (w[0] == "call" && w.Length >= 2)
				Call(w);
			else
				throw new ArgumentException("bad command (see usage): " + string.Join(" ", w));
		}

		/// <summary>Calls a method of the instrument's window proxy; ref parameters get fresh values and are printed.</summary>
		private static void Call(string[] w)
		{
			if (session == null)
				throw new InvalidOperationException("no session");
			MethodInfo method = typeof(IWindowsFormProxy).GetMethod(w[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (method == null)
				throw new ArgumentException("no method " + w[1] + " in IWindowsFormProxy");
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			int next = 2;
			if (method.Name == "SetSettings")
			{
				values[0] = Edit(settings ?? session.Proxy.GetSettings(), w);
				values[1] = "";
				next = w.Length;
			}
			else
			{
				for (int i = 0; i < parameters.Length; i++)
				{
					Type type = parameters[i].ParameterType;
					if (type.IsByRef)
						values[i] = type.GetElementType() == typeof(string) ? "" : Activator.CreateInstance(type.GetElementType());
					else if (next < w.Length)
						values[i] = Parse(w[next++], type);
					else
						throw new ArgumentException(method.Name + " takes " + parameters.Length + " argument(s)");
				}
			}
			if (next != w.Length)
				throw new ArgumentException("too many arguments for " + method.Name);

			object result = null;
			try
			{
				result = method.Invoke(session.Proxy, values);
			}
			catch (TargetInvocationException e)
			{
				// The instrument's own stack trace, for its developers.
				Console.Error.WriteLine(e.InnerException);
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			for (int i = 0; i < parameters.Length; i++)
			{
				if (!parameters[i].ParameterType.IsByRef)
					continue;
				if (values[i] is IEnumerable && !(values[i] is string))
				{
					foreach (object row in (IEnumerable)values[i])
						Console.WriteLine("ROW " + (row != null && row.ToString() == row.GetType().ToString() ? EventSink.Fields(row) : DaiController.Str(row)));
				}
				else
					Console.WriteLine(parameters[i].Name + "=" + DaiController.Str(values[i]));
			}
			if (result is IEmsSerializable)
			{
				settings = (IEmsSerializable)result;
				Console.WriteLine("SETTINGS " + EventSink.Fields(result));
			}
			else if (method.ReturnType == typeof(void))
				Console.WriteLine("OK");
			else
				Console.WriteLine("RESULT " + DaiController.Str(result));
		}

		/// <summary>Sets the Field=value pairs of w[2..] in the settings object.</summary>
		private static IEmsSerializable Edit(IEmsSerializable target, string[] w)
		{
			for (int i = 2; i < w.Length; i++)
			{
				string[] pair = w[i].Split(new[] { '=' }, 2);
				FieldInfo field = pair.Length == 2 ? target.GetType().GetField(pair[0]) : null;
				if (field == null)
					throw new ArgumentException("no field " + w[i] + " in " + target.GetType().Name);
				field.SetValue(target, Parse(pair[1], field.FieldType));
			}
			return target;
		}

		/// <summary>Text to a parameter value: string, enum by name, array as a comma-separated list, or a number/bool.</summary>
		private static object Parse(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text, true);
			if (type.IsArray)
			{
				string[] items = text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++)
					array.SetValue(Parse(items[i], type.GetElementType()), i);
				return array;
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
