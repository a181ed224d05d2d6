// Stand-in for the maker's acquisition library (RaltaLia.Acq, RaltaLia.AcqInterfaces, RaltaLia.Net):
// data packets, the data provider that the acquisition server feeds, the acquisition client
// thread of a module and the factory interface of the server. The real library is not to be had.
using System;
using System.Collections.Generic;
using System.Threading;

namespace RaltaLia.Acq.Data
{
	public enum LVAcqDataType
	{
		SellaRex_DATA,
		SellaRex_PMSG_DATA
	}
}

namespace RaltaLia.Acq
{
	using RaltaLia.Acq.Data;

	/// <summary>A data packet: a type and a byte buffer.</summary>
	[Serializable]
	public abstract class LVAcqData : ICloneable
	{
		protected internal byte[] mData;

		protected LVAcqData(LVAcqDataType dataType, int nbBytes)
		{
			mData = new byte[nbBytes];
		}

		public abstract object Clone();
	}

	/// <summary>Source of the data packets of an acquisition client.</summary>
	public interface IAcqDataProvider
	{
		/// <summary>The packets received since the last call, or null if none.</summary>
		LVAcqData[] GetData();
	}

	public delegate IAcqDataProvider InitializeAcq();

	public delegate void UpdateData(LVAcqData[] aData);

	public interface IAcqClient
	{
	}

	/// <summary>
	/// Provider created by the acquisition server for a module index: the server hands it raw
	/// packets, and it delivers them as the data type that the client asked for.
	/// </summary>
	public class LVBasicAcqDataProvider : MarshalByRefObject, IAcqDataProvider
	{
		private readonly Queue<LVAcqData> queue = new Queue<LVAcqData>();
		private Type dataType;

		public void InitDataReception(Type dataType, int instance, int count)
		{
			this.dataType = dataType;
		}

		/// <summary>Hands a raw packet to the provider; ignored until the data type is known.</summary>
		public void AddData(byte[] packet)
		{
			if (dataType == null)
				return;
			LVAcqData data = (LVAcqData)Activator.CreateInstance(dataType, true);
			Array.Copy(packet, data.mData, Math.Min(packet.Length, data.mData.Length));
			lock (queue)
				queue.Enqueue(data);
		}

		public LVAcqData[] GetData()
		{
			lock (queue)
			{
				if (queue.Count == 0)
					return null;
				LVAcqData[] data = queue.ToArray();
				queue.Clear();
				return data;
			}
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	/// <summary>
	/// Acquisition thread of a module: gets its provider once, then hands every packet batch to the
	/// update handler until it is stopped.
	/// </summary>
	public class LVAcqClient : IAcqClient
	{
		private readonly InitializeAcq initialize;
		private readonly UpdateData update;
		private readonly Thread thread;
		private volatile bool stopped;

		public LVAcqClient(InitializeAcq initialize, UpdateData update)
		{
			this.initialize = initialize;
			this.update = update;
			thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Name = "LVAcqClient";
		}

		public void ResumeThread()
		{
			thread.Start();
		}

		public void StopThread()
		{
			stopped = true;
		}

		private void Run()
		{
			IAcqDataProvider provider;
			try
			{
				provider = initialize();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("LVAcqClient: " + e.Message);
				return;
			}
			while (!stopped)
			{
				LVAcqData[] data = null;
				try
				{
					data = provider.GetData();
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("LVAcqClient: " + e.Message);
				}
				if (data != null && !stopped)
					update(data);
				else
					Thread.Sleep(50);
			}
		}
	}
}

namespace RaltaLia.AcqInterfaces
{
	/// <summary>Factory of the acquisition server.</summary>
	public interface IFactory
	{
		/// <summary>Creates a new object of the type for the instance index.</summary>
		object CreateMultiInstance(Type type, int instance, object[] args);

		/// <summary>The object of the type that the server keeps for the instance index.</summary>
		object GetMultiInstanceOf(Type type, int instance);
	}
}

namespace RaltaLia.Net
{
	public class LVTcpBase
	{
		/// <summary>The port of a uri such as tcp://localhost:9165/LVDacEmsAcq.rem.</summary>
		public static int ParseURIPort(string uri)
		{
			return new Uri(uri).Port;
		}
	}
}
