/*
 * Serializes typed values through a BinaryWriter into a layout that FileReadStream reads back in
 * the same order. When built over a MemoryStream, the public ms lets a caller pass the buffered
 * bytes to FileMgr.saveMemoryStream after writing. Arrays, lists and tables are written as a
 * 32-bit count followed by their elements.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class FileWriteStream
{
	private BinaryWriter bw;
	public MemoryStream ms;
	
	/// <summary>
	/// Type tags written before each value in a property table and checked by
	/// FileReadStream.readPropertyTable.
	/// </summary>
	public static int TYPE_STRING = 0;
	public static int TYPE_INT = 1;
	public static int TYPE_VECTOR3 = 3;
	
	public FileWriteStream(BinaryWriter bw, MemoryStream ms)
	{
		this.bw = bw;
		this.ms = ms;
	}
	public FileWriteStream(BinaryWriter bw)
	{
		this.bw = bw;
		ms = null;
	}

	public void close()
	{
		bw.Close();
	}

	public void writeByte(byte b)
	{
		bw.Write(b);
	}

	/// <summary>
	/// Stored as a four-byte int so that readBool can read it back.
	/// </summary>
	public void writeBool(bool b)
	{
		if (b) writeInt(1);
		else writeInt(0);
	}

	public void writeInt(int i)
	{
		bw.Write(i);
	}

	public void writeFloat(float f)
	{
		bw.Write(f);
	}

	public void writePositionAndRotation(Transform t)
	{
		writeVector3(t.position);
		writeQuaternion(t.rotation);
	}
	
	/// <summary>
	/// Writes 10 floats (40 bytes), three more than writePositionAndRotation, because local scale
	/// follows position and rotation.
	/// </summary>
	public void writeTransform(Transform t)
	{	
		writeVector3(t.position);
		writeQuaternion(t.rotation);
		writeVector3(t.localScale);
	}
	
	
	

	public void writeVector2(Vector2 v)
	{
		writeFloat(v.x);
		writeFloat(v.y);
	}
	
	public void writeVector3(Vector3 v)
	{
		writeFloat(v.x);
		writeFloat(v.y);
		writeFloat(v.z);
	}

	public void writeQuaternion(Quaternion q)
	{
		writeFloat(q.w);
		writeFloat(q.x);
		writeFloat(q.y);
		writeFloat(q.z);
	}

	public void writeVector3Array(Vector3[] v)
	{
		writeInt(v.Length);
		for (int i=0; i < v.Length; i++)
		{
			writeVector3(v[i]);
		}
	}
	
	public void writeVector2Array(Vector2[] v)
	{
		writeInt(v.Length);
		for (int i=0; i < v.Length; i++)
		{
			writeVector2(v[i]);
		}
	}
	
	public void writeFloatArray(float[] f)
	{
		writeInt(f.Length);
		for (int i=0; i < f.Length; i++)
		{
			writeFloat(f[i]);
		}
	}

	public void writeIntArray(int[] n)
	{
		writeInt(n.Length);
		for (int i=0; i < n.Length; i++)
		{
			writeInt(n[i]);
		}
	}

	/// <summary>
	/// Each channel is scaled to 0..255 and truncated, e.g. 0.5 becomes 127. Alpha is dropped, and
	/// readRGB restores it as 1.
	/// </summary>
	public void writeRGB(Color c)
	{
		writeByte((byte)(c.r*255.0f));
		writeByte((byte)(c.g*255.0f));
		writeByte((byte)(c.b*255.0f));
	}


	// byte, int, bool, float, string, string list
	public void writeString(string s)
	{
		// A null is written as an empty string, so it reads back as "" rather than null.
		if (s != null)
		{
			bw.Write(s);
		}
		else
		{
			bw.Write(string.Empty);
		}
	}
	
	public void writeStringList(ArrayList list)
	{
		int count = list.Count;
		writeInt(count);		
		foreach (string str in list)
		{
			writeString(str);
		}
	}

	public void writeStringList(List<string> list)
	{
		int count = list.Count;
		writeInt(count);		
		foreach (string str in list)
		{
			writeString(str);
		}
	}

	// write a hashtable whose key-values are all strings
	public void writeStringTable(Hashtable ht)
	{
		// Hashtable order is not defined, but the reader also fills a Hashtable, so entry order
		// does not matter.
		int count = ht.Count;
		writeInt(count);
		IDictionaryEnumerator ienum = ht.GetEnumerator();
		while (ienum.MoveNext())
		{
			string key = (string)ienum.Key;
			string val = (string)ienum.Value;
			writeString(key);
			writeString(val);
		}
	}

	public void writePropertyTable(Hashtable ht)
	{
		int count = ht.Count;
		writeInt(count);
		IDictionaryEnumerator ienum = ht.GetEnumerator();
		while (ienum.MoveNext())
		{
			string key = (string)ienum.Key;
			bw.Write(key);
			if (ienum.Value is string)
			{
				string val = (string)ienum.Value;
				writeInt(TYPE_STRING);
				writeString(val);
			}
			else if (ienum.Value is Vector3)
			{
				Vector3 val = (Vector3)ienum.Value;
				writeInt(TYPE_VECTOR3);
				writeVector3(val);
			}
			else if (ienum.Value is int)
			{
				int val = (int)ienum.Value;
				writeInt(TYPE_INT);
				writeInt(val);
			}
		}	
	}
}
