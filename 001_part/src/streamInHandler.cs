/// <summary>
/// Receives one incoming game message. The stream is positioned at the type byte, so the
/// GameMsgUtil unpackers can read it as sent.
/// </summary>
public delegate void streamInHandler(byte msgType, ByteStreamIn msgIn);
