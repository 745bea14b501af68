using System.ServiceModel;

namespace KactusDiscovery
{
	/// <summary>
	/// Builds a net.tcp channel of contract T to the application server. The service's address is
	/// net.tcp://{servidor}:{puerto}/{service}, where service is the contract's name without its
	/// leading I.
	/// </summary>
	public class ServiceWrapper<T>
	{
		/// <summary>
		/// servidor is the application server's host name, puerto its TCP port.
		/// </summary>
		public ServiceWrapper(string servidor, string puerto)
		{
			string service = typeof(T).Name.Substring(1);
			ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + servidor + ":" + puerto + "/" + service));
			Channel = factory.CreateChannel();
		}

		/// <summary>
		/// The channel to the application server.
		/// </summary>
		public T Channel { get; }
	}
}
