/*
 * Reads typed values back from a binary file in the layout FileWriteStream produces, so each read
 * must come in the same order and with the same type as its matching write. Collections and tables
 * start with a 32-bit count, followed by that many elements.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Collections;

public class FileReadStream
{
	public BinaryReader br;

	public FileReadStream(BinaryReader br)
	{
		this.br = br;
	}

	public void close()
	{
		br.Close();
	}

	// byte, int, bool, float, string, string list
	public byte readByte()
	{
		return br.ReadByte();
	}

	public int readInt()
	{
		return br.ReadInt32();
	}

	/// <summary>
	/// Booleans take four bytes, and any nonzero int reads as true.
	/// </summary>
	public bool readBool()
	{
		int i = br.ReadInt32();
		if (i != 0) return true;
		return false;
	}

	public float readFloat()
	{
		return br.ReadSingle();
	}

	public string readString()
	{
		return br.ReadString();
	}

	public ArrayList readStringList()
	{
		ArrayList list = new ArrayList();
		int count = br.ReadInt32();
		for (int i=0; i < count; i++)
		{
			string s = readString();
			list.Add(s);
		}
		return list;
	}


	public List<string> readGenericStringList()
	{
		List<string> list = new List<string>();
		int count = br.ReadInt32();
		for (int i=0; i < count; i++)
		{
			string s = readString();
			list.Add(s);
		}
		return list;
	}

	/// <summary>
	/// Each entry is a key string then a value string; a repeated key keeps the last value.
	/// </summary>
	public Hashtable readStringTable()
	{
		int count = readInt();
		Hashtable ht = new Hashtable();
		for (int i=0; i < count; i++)
		{
			string key = readString();
			string val = readString();
			ht[key] = val;
		}
		return ht;
	}

	/// <summary>
	/// Each entry is a key, then an int type tag from FileWriteStream's TYPE constants, then a
	/// value of that type.
	/// </summary>
	public Hashtable readPropertyTable()
	{
		int count = readInt();
		Hashtable ht = new Hashtable();
		for (int i=0; i < count; i++)
		{
			string key = readString();
			int type = readInt();
			if (type == FileWriteStream.TYPE_STRING)
			{
				string val = readString();
				ht[key] = val;
			}
			else if (type == FileWriteStream.TYPE_VECTOR3)
			{
				Vector3 val = readVector3();
				ht[key] = val;
			} 
			else if (type == FileWriteStream.TYPE_INT)
			{
				int val = readInt();
				ht[key] = val;
			}
		}
		return ht;
	}

	public void readPositionAndRotation(Transform t)
	{
		t.position = readVector3();
		t.rotation = readQuaternion();
	}

	public Vector2 readVector2()
	{
		// Object initializers run in the order written, so x is read before y; the same holds for
		// the other vector readers.
		return new Vector2 {x = readFloat(), y = readFloat()};
	}

	public Vector3 readVector3()
	{
		return new Vector3 {x = readFloat(), y = readFloat(), z = readFloat()};
	}

	public Quaternion readQuaternion()
	{
		// Components are stored w first, matching writeQuaternion.
		return new Quaternion {w = readFloat(), x = readFloat(), y = readFloat(), z = readFloat()};
	}

	public Vector3[] readVector3Array()
	{
		int count = readInt();
		Vector3[] array = new Vector3[count];
		for (int i=0; i < count; i++)
		{
			array[i] = readVector3();
		}
		return array;
	}

	public Vector2[] readVector2Array()
	{
		int count = readInt();
		Vector2[] array = new Vector2[count];
		for (int i=0; i < count; i++)
		{
			array[i] = readVector2();
		}
		return array;
	}

	public float[] readFloatArray()
	{
		int count = readInt();
		float[] array = new float[count];
		for (int i=0; i < count; i++)
		{
			array[i] = readFloat();
		}
		return array;
	}

	public int[] readIntArray()
	{
		int count = readInt();
		int[] array = new int[count];
		for (int i=0; i < count; i++)
		{
			array[i] = readInt();
		}
		return array;
	}

	/// <summary>
	/// Each channel is one byte scaled to 0..1, e.g. 128 becomes about 0.502. Alpha is not stored
	/// and is set to 1.
	/// </summary>
	public Color readRGB()
	{
		Color c;
		c.r = readByte()/255.0f;
		c.g = readByte()/255.0f;
		c.b = readByte()/255.0f;
		c.a = 1.0f;
		return c;
	}

}
