/*
 * Keeps named tables of string values that can be written to and read back from a binary stream.
 * DataMgr maps table ids to DataTable objects; loadFromStream and saveToStream share one layout: a
 * table count, then for each table its id, its persistent flag and its property table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DataTable {
	public Hashtable htData;
	public bool persistent;
	
	public DataTable() {
		htData = new Hashtable();
		persistent = false;
	}
	
	public DataTable(bool persistent) {
		htData = new Hashtable();
		this.persistent = persistent;
	}
	
	public DataTable(Hashtable ht, bool persistent) {
		this.htData = ht;
		this.persistent = persistent;
	}
	
	public string getString(string key) {
		return (string)htData[key];
	}
	
	public string getString(string key, string defaultValue) {
		// A missing key gets the default stored, so later reads and saves see it.
		if(htData[key] == null) {
			htData[key] = defaultValue;
		}
		return (string)htData[key];
	}
	
	public int getInt(string key) {
		if(htData[key] == null) {
			return 0;
		}
		// Values are kept as strings; a non-numeric string makes int.Parse throw, and a non-string
		// value fails the cast.
		string str = (string)htData[key];
		return int.Parse(str);
		
	}
	public int getInt(string key, int defaultValue) {
		if(htData[key] == null) {
			// Stores the default as text, matching how getInt parses it back.
			htData[key] = defaultValue.ToString();
		}
		string str = (string)htData[key];
		return int.Parse(str);
	}

}

public class DataMgr {
	public static string PROP_PERSIST_ALWAYS = "PERSIST_ALWAYS";
	
	public Hashtable htDataTable;
	
	public DataMgr() {
		htDataTable = new Hashtable();
	}
	
	public void loadFromStream(FileReadStream stm) {
		int tableCount = stm.readInt();
		MonoBehaviour.print ("DataMgr Table Count: " + tableCount);
		for(int i=0; i<tableCount; i++) {
			string key = stm.readString();
			bool persistent = stm.readBool();
			
			Hashtable newTable = stm.readPropertyTable();
			// Replaces any table with the same id but leaves other tables already loaded in place.
			htDataTable[key] = new DataTable(newTable, persistent);
		}
	}
	
	public void saveToStream(FileWriteStream stm) {
		int tableCount = htDataTable.Count;
		stm.writeInt (tableCount);
		MonoBehaviour.print ("DataMgr Table Count: " + tableCount);
		
		IDictionaryEnumerator e = htDataTable.GetEnumerator();
    	while(e.MoveNext()) {
			string key = (string)e.Key;
			DataTable dataTable = (DataTable)e.Value;
			stm.writeString(key);

			stm.writeBool(dataTable.persistent);
			
			stm.writePropertyTable(dataTable.htData);
		}
	}
	
	public DataTable getDataTable(string tableId) {
		return getDataTable(tableId, false);
	}
	
	public DataTable getDataTable(string tableId, bool create) {
		DataTable dataTable = (DataTable)htDataTable[tableId];
		// Only creates when asked; otherwise an unknown id returns null, which hasDataTable relies
		// on.
		if(dataTable==null && create) {
			dataTable = createDataTable(tableId);
		}
		return dataTable;
	}
	
	public DataTable createDataTable(string tableId) {
		DataTable newTable = new DataTable();
		// Overwrites any table already under this id.
		htDataTable[tableId] = newTable;
		return newTable;
	}
	
	public void removeDataTable(string tableId) {
		htDataTable.Remove (tableId);
	}
	
	public bool hasDataTable(string tableId) {
		if(getDataTable(tableId) != null) {
			return true;
		}
		return false;
	}
}
