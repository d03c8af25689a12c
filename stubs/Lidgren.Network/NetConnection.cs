// Stand-in for the Lidgren v1 networking library: NetConnection (the client's view of its server connection).
namespace Lidgren.Network {
	public class NetConnection {
		public byte[] RemoteHailData { get; internal set; }
		public NetConnectionStatus Status { get; internal set; }
	}
}
