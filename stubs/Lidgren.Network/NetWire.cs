// Stand-in for the Lidgren v1 networking library: the wire format of this replacement over TCP, shared with the relay stand-in.
using System.IO;

namespace Lidgren.Network {
	/// <summary>
	/// Each frame is [Int32 length of the rest][byte kind][payload]. The client opens with Connect
	/// ([string app id][Int32 n][n hail bytes]); the server answers Approve (empty) or Reject ([string reason]);
	/// then both sides send Data frames (the NetBuffer bytes) until one sends Disconnect ([string reason]) or closes.
	/// </summary>
	public static class NetWire {
		public const byte Connect = 0;
		public const byte Approve = 1;
		public const byte Reject = 2;
		public const byte Data = 3;
		public const byte Disconnect = 4;

		public static void WriteFrame(Stream stream, byte kind, NetBuffer payload) {
			byte[] bytes = payload == null ? new byte[0] : payload.ToArray();
			byte[] frame = new byte[5 + bytes.Length];
			System.BitConverter.GetBytes(bytes.Length + 1).CopyTo(frame, 0);
			frame[4] = kind;
			bytes.CopyTo(frame, 5);
			lock (stream) {
				stream.Write(frame, 0, frame.Length);
			}
		}

		/// <summary>Blocks for the next frame and puts its payload in the buffer; false when the stream has ended.</summary>
		public static bool ReadFrame(Stream stream, NetBuffer into, out byte kind) {
			kind = 0;
			byte[] header = new byte[5];
			if (stream.ReadAtLeast(header, 5, false) < 5) return false;
			byte[] bytes = new byte[System.BitConverter.ToInt32(header, 0) - 1];
			if (stream.ReadAtLeast(bytes, bytes.Length, false) < bytes.Length) return false;
			kind = header[4];
			into.Reset(bytes);
			return true;
		}
	}
}
