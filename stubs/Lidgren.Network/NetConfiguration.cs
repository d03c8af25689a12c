// Stand-in for the Lidgren v1 networking library: NetConfiguration (the application identifier sent in the handshake).
namespace Lidgren.Network {
	public class NetConfiguration {
		internal string AppIdentifier;

		public NetConfiguration(string appIdentifier) {
			AppIdentifier = appIdentifier;
		}
	}
}
