// Stand-in for the Lidgren v1 networking library: NetBuffer, byte-aligned (byte, Int32/float little-endian, bool as one byte, string as 7-bit length + UTF-8, the BinaryWriter layout).
using System;
using System.Collections.Generic;
using System.Text;

namespace Lidgren.Network {
	public class NetBuffer {
		private List<byte> data = new List<byte>();
		private int readPosition;

		public void Write(byte value) { data.Add(value); }
		public void Write(int value) { data.AddRange(BitConverter.GetBytes(value)); }
		public void Write(float value) { data.AddRange(BitConverter.GetBytes(value)); }
		public void Write(bool value) { data.Add(value ? (byte)1 : (byte)0); }

		public void Write(string value) {
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
			uint length = (uint)bytes.Length;
			while (length >= 0x80) {
				data.Add((byte)(length | 0x80));
				length >>= 7;
			}
			data.Add((byte)length);
			data.AddRange(bytes);
		}

		public byte PeekByte() { return data[readPosition]; }
		public byte ReadByte() { return data[readPosition++]; }
		public bool ReadBoolean() { return ReadByte() != 0; }
		public int ReadInt32() { return BitConverter.ToInt32(Take(4), 0); }
		public float ReadFloat() { return BitConverter.ToSingle(Take(4), 0); }

		public string ReadString() {
			int length = 0;
			for (int shift = 0; ; shift += 7) {
				byte b = ReadByte();
				length |= (b & 0x7F) << shift;
				if (b < 0x80) break;
			}
			return Encoding.UTF8.GetString(Take(length));
		}

		public override string ToString() {
			return "[NetBuffer " + data.Count + " bytes, read position " + readPosition + "]";
		}

		private byte[] Take(int count) {
			if (readPosition + count > data.Count) throw new IndexOutOfRangeException("Read past the end of the NetBuffer");
			byte[] bytes = data.GetRange(readPosition, count).ToArray();
			readPosition += count;
			return bytes;
		}

		internal byte[] ToArray() { return data.ToArray(); }

		internal void Reset(byte[] bytes) {
			data.Clear();
			data.AddRange(bytes);
			readPosition = 0;
		}
	}
}
