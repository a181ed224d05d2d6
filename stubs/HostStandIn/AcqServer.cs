// Stand-in for the maker's acquisition server: serves one factory as LVDacEmsAcq.rem on loopback
// TCP ports; the factory hands out the DAI controllers and the data providers of the module indexes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace SellaRexHost
{
	public class AcqFactory : MarshalByRefObject, IFactory
	{
		private readonly Dictionary<int, DaiController> dais = new Dictionary<int, DaiController>();

		/// <summary>The DAI controller of a module index, created on first use.</summary>
		public DaiController Dai(int index)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "no module index");
			lock (dais)
			{
				DaiController dai;
				if (!dais.TryGetValue(index, out dai))
				{
					dai = new DaiController(index);
					dais.Add(index, dai);
				}
				return dai;
			}
		}

		public object GetMultiInstanceOf(Type type, int instance)
		{
			if (type == typeof(IEmsDaiController))
				return Dai(instance);
			throw new ArgumentException("unknown type " + type);
		}

		public object CreateMultiInstance(Type type, int instance, object[] args)
		{
			if (type != typeof(LVBasicAcqDataProvider))
				throw new ArgumentException("unknown type " + type);
			LVBasicAcqDataProvider provider = new LVBasicAcqDataProvider();
			Dai(instance).AddProvider(provider);
			Console.WriteLine("ACQ CreateMultiInstance(LVBasicAcqDataProvider, " + instance + ")");
			return provider;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	public class AcqServer : IDisposable
	{
		public readonly AcqFactory Factory = new AcqFactory();
		private readonly List<TcpChannel> channels = new List<TcpChannel>();

		public AcqServer(params int[] ports)
		{
			foreach (int port in ports)
			{
				IDictionary properties = new Hashtable();
				properties["name"] = "SellaRexHost.AcqServer." + port;
				properties["port"] = port;
				properties["bindTo"] = "127.0.0.1";
				properties["machineName"] = "127.0.0.1";
				BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
				formatter.TypeFilterLevel = TypeFilterLevel.Full;
				TcpChannel channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), formatter);
				ChannelServices.RegisterChannel(channel, false);
				channels.Add(channel);
			}
			RemotingServices.Marshal(Factory, "LVDacEmsAcq.rem");
		}

		public void Dispose()
		{
			RemotingServices.Disconnect(Factory);
			foreach (TcpChannel channel in channels)
			{
				channel.StopListening(null);
				ChannelServices.UnregisterChannel(channel);
			}
		}
	}
}
