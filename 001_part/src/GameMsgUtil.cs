/*
 * Encodes and decodes the game's network messages. Each pack method writes a one-byte message id
 * followed by its fields. The matching unpack reads and discards that id, then reads the fields in
 * the same order. Changing a field in one side without the other misaligns every later read, so
 * unpack must be given a stream positioned at the id byte.
 */
using UnityEngine;
using Lidgren.Network;

public class GameMsgUtil {
	/// <summary>
	/// These are values carried in the body of a MSG_STATUS message, not message ids.
	/// </summary>
	public const byte STATUS_READY = 1;
	public const byte STATUS_SERVER_START = 2;

	/// <summary>
	/// Message ids, written as the first byte by the pack methods.
	/// </summary>
	public const byte MSG_CUSTOM = 20;
	public const byte MSG_SERVER_CONFIG = 21;
	public const byte MSG_REMOTE_CONFIG = 22;
	public const byte MSG_LOAD_LEVEL = 23;
	public const byte MSG_PING = 24;
	public const byte MSG_PONG = 25;
	public const byte MSG_SERVER_TIME = 26;
	public const byte MSG_STATUS = 27;
	public const byte MSG_MOVE_STATE = 28;

	public static void packServerConfig(ByteStreamOut msgOut,
				string character,
				string tale,
				string levelToLoad,
				string checkpoint) {
		msgOut.write (MSG_SERVER_CONFIG);
		msgOut.write (character);
		msgOut.write (tale);
		msgOut.write (levelToLoad);
		msgOut.write (checkpoint);
	}

	public static void unpackServerConfig(ByteStreamIn msgIn, 
				out string character,
				out string tale,
				out string levelToLoad,
				out string checkpoint) {
		// Discards the id byte. The four strings follow in order: character, tale, level,
		// checkpoint.
		msgIn.readByte ();
		character = msgIn.readString ();
		tale = msgIn.readString ();
		levelToLoad = msgIn.readString ();
		checkpoint = msgIn.readString ();
	}

	public static void packRemoteConfig(ByteStreamOut msgOut,
				string character) {
		msgOut.write (MSG_REMOTE_CONFIG);
		msgOut.write (character);
	}
	
	public static void unpackRemoteConfig(ByteStreamIn msgIn, 
										  out string character) {
		msgIn.readByte ();
		character = msgIn.readString ();
	}

	public static void packLoadLevel(ByteStreamOut msgOut, string level) {
		msgOut.write (MSG_LOAD_LEVEL);
		msgOut.write (level);
	}
	
	public static void unpackLoadLevel(ByteStreamIn msgIn, 
					out string level) {
		msgIn.readByte ();
		level = msgIn.readString ();
	}
	
	public static void packPing(ByteStreamOut msgOut) {
		msgOut.write (MSG_PING);
	}
	
	public static void unpackPing(ByteStreamIn msgIn) {
		msgIn.readByte ();
	}
	
	public static void packPong(ByteStreamOut msgOut) {
		msgOut.write (MSG_PONG);
	}
	
	public static void unpackPong(ByteStreamIn msgIn) {
		msgIn.readByte ();
	}

	public static void packServerTime(ByteStreamOut msgOut, 
									  float serverTime, float clientPing, bool isPaused) {
		msgOut.write (MSG_SERVER_TIME);
		// After the id come two floats and then a bool.
		msgOut.write (serverTime);
		msgOut.write (clientPing);
		msgOut.write (isPaused);
	}
	
	public static void unpackServerTime(ByteStreamIn msgIn, 
						out float serverTime, out float clientPing, out bool isPaused) {
		msgIn.readByte ();
		serverTime = msgIn.readFloat ();
		clientPing = msgIn.readFloat ();
		isPaused = msgIn.readBool ();
	}
	
	public static void packStatus(ByteStreamOut msgOut, byte status) {
		msgOut.write (MSG_STATUS);
		msgOut.write (status);
	}
	
	public static void unpackStatus(ByteStreamIn msgIn, out byte status) {
		msgIn.readByte ();
		status = msgIn.readByte ();
	}

	public static void packMoveState(ByteStreamOut msgOut, 
	                               	string netId, float serverTime,
	                               	Vector3 pos, float moveX, float moveY) {
		// Only X and Y of the position go on the wire. Z is not sent.
		msgOut.write (MSG_MOVE_STATE);
		msgOut.write (netId);
		msgOut.write (serverTime);
		msgOut.write (pos.x);
		msgOut.write (pos.y);
		msgOut.write (moveX);
		msgOut.write (moveY);
	}
	
	public static void unpackMoveState(ByteStreamIn msgIn, 
	                                   out string netId, out float serverTime,
	                                   out Vector3 pos, out float moveX, out float moveY) {
		// Reads in the order packMoveState wrote: id, netId, time, x, y, moveX, moveY.
		msgIn.readByte ();
		netId = msgIn.readString();
		serverTime = msgIn.readFloat ();
		pos.x = msgIn.readFloat ();
		pos.y = msgIn.readFloat ();
		// Z is not transmitted, so every decoded position has Z = 0. Assigning all three fields
		// also satisfies the out parameter.
		pos.z = 0f;
		moveX = msgIn.readFloat();
		moveY = msgIn.readFloat();
	}
}
