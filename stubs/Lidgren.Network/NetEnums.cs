// Stand-in for the Lidgren v1 networking library: the message type, channel and connection status enums.
namespace Lidgren.Network {
	public enum NetMessageType {
		Data,
		StatusChanged,
		DebugMessage,
		VerboseDebugMessage,
		BadMessageReceived,
		ConnectionRejected
	}

	/// <summary>All channels are delivered reliably and in order over the one TCP stream.</summary>
	public enum NetChannel {
		UnreliableInOrder1,
		ReliableInOrder1
	}

	public enum NetConnectionStatus : byte {
		Disconnected,
		Connecting,
		Connected
	}
}
