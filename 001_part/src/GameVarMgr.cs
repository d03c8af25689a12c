/*
 * Keeps a static registry of named GameVar settings, loaded from P31Prefs when registered and
 * written back by saveGameVars. A register call records the default, reads the stored value under
 * a store key, which is the bare key for global vars and localVarPrefix plus the key otherwise,
 * and creates the GameVar. Getters and setters then work only in memory, logging and returning a
 * neutral value for unregistered keys.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameVarMgr {

	/// <summary>
	/// Shared out target for every TryGetValue lookup; each method overwrites it and reads it
	/// within the same call.
	/// </summary>
	private static GameVar gameVarScratch;

	static Dictionary<string, GameVar> gameVars = new Dictionary<string, GameVar>();
	/// <summary>
	/// Boxed defaults keyed like gameVars: a string, an int, a float, a 1 or 0 for bool vars, or
	/// the index for option vars. resetVars unboxes them with casts that must match these types.
	/// </summary>
	static Dictionary<string, object> gameVarDefaults = new Dictionary<string, object>();

	/// <summary>
	/// Prefix for non-global store keys: a non-global var "score" is saved as "SLOT1_score", a
	/// global one as "score".
	/// </summary>
	public static string localVarPrefix = "SLOT1_";


	public static bool isValidGameVar(string key) {
		if (key == null) {
			return false;
		}
		if (key == string.Empty) {
			return false;
		}
		if (gameVars.ContainsKey(key)) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// When the key is missing, the default is written to P31Prefs, so the key exists from then on,
	/// even before saveGameVars runs.
	/// </summary>
	static string getStoredString (string key, string defaultVal) {
		if (P31Prefs.HasKey (key)) {
			return P31Prefs.getString (key);
		} else {
			P31Prefs.setString (key, defaultVal);
			return defaultVal;
		}
	}
	
	
	
	/// <summary>
	/// Every int, bool and option var is read through P31Prefs.getMaxStoredInt with its store key
	/// and its default.
	/// </summary>
	static int getStoredInt(string key, int defaultVal, bool isIncrementOnly) {
		return P31Prefs.getMaxStoredInt(key, defaultVal);
	}
	
	static float getStoredFloat(string key, float defaultVal) {
		if (P31Prefs.HasKey (key)) {
			return P31Prefs.getFloat (key);
		} else {
			P31Prefs.setFloat (key, defaultVal);
			return defaultVal;
		}
	}
	
	
	/// <summary>
	/// Restores in-memory values only; storage changes on the next saveGameVars. Option vars match
	/// none of the type checks, so their index is kept. Every key has a default because each
	/// register method writes both dictionaries.
	/// </summary>
	public static void resetVars() {
		foreach (KeyValuePair<string, GameVar> gvar in gameVars) {
			if (gvar.Value.varType == GameVar.GameVarType.STRING) {
				setString (gvar.Key, gameVarDefaults[gvar.Key].ToString ());
			}
			else if (gvar.Value.varType == GameVar.GameVarType.INT) {
				setInt (gvar.Key, (int) gameVarDefaults[gvar.Key]);
			}
			else if (gvar.Value.varType == GameVar.GameVarType.FLOAT) {
				setFloat (gvar.Key, (float) gameVarDefaults[gvar.Key]);
			}
			else if (gvar.Value.varType == GameVar.GameVarType.BOOL) {
				setBool (gvar.Key, intToBool((int)gameVarDefaults[gvar.Key]));
			}
		}
	}
	
	
	public static void registerString(string key, string defaultVal) {
		registerString (key, defaultVal, true);
	}
	
	
	/// <summary>
	/// Registering a key again replaces its GameVar and its default. A stored value takes
	/// precedence, and the default is used only when nothing is stored yet.
	/// </summary>
	public static void registerString(string key, string defaultVal, bool isGlobal) {
		gameVarDefaults[key] = defaultVal;
		
		string val = getStoredString (getStoreKey(key, isGlobal), defaultVal);
		gameVars[key] = new GameVar (val);
		gameVars[key].globalVar = isGlobal;
	}
	
	
	public static void registerInt(string key, int defaultVal) {
		registerInt (key, defaultVal, true);
	}
	
	
	public static void registerInt(string key, int defaultVal, bool isGlobal) {
		registerInt (key, defaultVal, isGlobal, false);
	}
	
	
	/// <summary>
	/// Same flow as registerString, except that the stored value is read as an int and
	/// incrementOnly is recorded on the GameVar.
	/// </summary>
	public static void registerInt(string key, int defaultVal, bool isGlobal, bool isIncrementOnly) {
		gameVarDefaults[key] = defaultVal;
		
		int val = getStoredInt (getStoreKey(key, isGlobal), defaultVal, isIncrementOnly);
		gameVars[key] = new GameVar (val);
		gameVars[key].globalVar = isGlobal;
		gameVars[key].incrementOnly = isIncrementOnly;
	}
	
	
	public static void registerFloat(string key, float defaultVal) {
		registerFloat (key, defaultVal, true);
	}
	
	
	public static void registerFloat(string key, float defaultVal, bool isGlobal) {
		gameVarDefaults[key] = defaultVal;
		
		float val = getStoredFloat (getStoreKey(key, isGlobal), defaultVal);
		gameVars[key] = new GameVar (val);
		gameVars[key].globalVar = isGlobal;
	}
	
	
	public static void registerBool(string key, bool defaultVal) {
		registerBool (key, defaultVal, true);
	}
	
	
	public static void registerBool(string key, bool defaultVal, bool isGlobal) {
		registerBool (key, defaultVal, isGlobal, false);
	}
	
	
	/// <summary>
	/// Bools are stored as ints, so the default goes in as 1 or 0 and the stored int is turned back
	/// into a bool; any nonzero stored value becomes true.
	/// </summary>
	public static void registerBool(string key, bool defaultVal, bool isGlobal, bool isIncrementOnly) {
		gameVarDefaults[key] = boolToInt(defaultVal);
		
		int val = getStoredInt (getStoreKey(key, isGlobal), boolToInt(defaultVal), isIncrementOnly);
		gameVars[key] = new GameVar (intToBool(val));
		gameVars[key].globalVar = isGlobal;
		gameVars[key].incrementOnly = isIncrementOnly;
	}
	
	
	/// <summary>
	/// Option vars always use the global store key, and the stored int is the selected index, not
	/// the value: a stored 1 with values {10,20,30} makes getInt return 20. The GameVar constructor
	/// resets a stored index past the array end to 0.
	/// </summary>
	public static void registerOptionInt(string key, string[] optionDesc, int[] optionValue, int defaultIndex) {
		gameVarDefaults[key] = defaultIndex;
		
		int val = getStoredInt (getStoreKey(key, true), defaultIndex, false);
		gameVars[key] = new GameVar (optionDesc, optionValue, val);
	}
	
	
	public static void registerOptionFloat(string key, string[] optionDesc, float[] optionValue, int defaultIndex) {
		gameVarDefaults[key] = defaultIndex;
		
		int val = getStoredInt (getStoreKey(key, true), defaultIndex, false);
		gameVars[key] = new GameVar (optionDesc, optionValue, val);
	}
	
	
	static string getStoreKey(string key, bool isGlobal) {
		if (isGlobal) {
			return getGlobalStoreKey (key);
		} else {
			return getLocalStoreKey (key);
		}
	}
	
	
	static string getLocalStoreKey(string key) {
		return localVarPrefix + key;
	}
	
	
	static string getGlobalStoreKey(string key) {
		return key;
	}
	
	
	public static string getOptionDesc(string key) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			return gameVarScratch.getOptionDesc ();
		} else {
			Debug.Log("Unregistered game var retrieval: " + key);
			return null;
		}
	}
	
	
	public static string getString(string key) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			return gameVarScratch.sVal;
		} else {
			Debug.Log("Unregistered game var retrieval: " + key);
			return null;
		}
	}
	
	
	public static float getFloat(string key) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			return gameVarScratch.getFloatValue ();
		} else {
			Debug.Log ("Unregistered game var retrieval: " + key);
			return 0f;
		}
	}
	
	
	public static int getInt(string key) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			return gameVarScratch.getIntValue ();
		} else {
			Debug.Log("Unregistered game var retrieval: " + key);
			return 0;
		}
	}
	
	
	public static bool getBool(string key) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			return gameVarScratch.getBoolValue ();
		} else {
			Debug.Log("Unregistered game var retrieval: " + key);
			return false;
		}
	}
	
	
	public static void setString(string key, string val) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			gameVarScratch.sVal = val;
		} else {
			Debug.Log("Unregistered game var set: " + key);
		}
	}
	
	
	/// <summary>
	/// Writes nVal directly. On an option var this sets the index, which the caller must keep
	/// inside the option arrays; on a bool var any nonzero value reads back true.
	/// </summary>
	public static void setInt(string key, int val) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			gameVarScratch.nVal = val;
		} else {
			Debug.Log("Unregistered game var set: " + key);
		}
	}
	
	
	/// <summary>
	/// Adds to nVal with C#'s default unchecked arithmetic, so overflow wraps; e.g. 5 plus -7 gives
	/// -2.
	/// </summary>
	public static void modifyInt(string key, int amount) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			gameVarScratch.nVal += amount;
		} else {
			Debug.Log("Unregistered game var modify: " + key);
		}
	}
	
	
	public static void setFloat(string key, float val) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			gameVarScratch.fVal = val;
		} else {
			Debug.Log("Unregistered game var set: " + key);
		}
	}
	
	
	public static void setBool(string key, bool val) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			gameVarScratch.nVal = boolToInt (val);
		} else {
			Debug.Log("Unregistered game var set: " + key);
		}
	}
	
	
	public static void cycleOptionVar(string key) {
		if (gameVars.TryGetValue (key, out gameVarScratch)) {
			gameVarScratch.nextOption ();
		} else {
			Debug.Log("Unregistered game var cycle: " + key);
		}
	}
	
	
	/// <summary>
	/// Vars with persist set to false are skipped. Bools and both option types are written as ints
	/// from nVal, so option vars save their index. synchronize runs once after the loop, not once
	/// per var.
	/// </summary>
	public static void saveGameVars() {
		foreach (KeyValuePair<string, GameVar> gvar in gameVars) {
			if (gvar.Value.persist) {
				if (gvar.Value.varType == GameVar.GameVarType.STRING) {
					P31Prefs.setString (getStoreKey(gvar.Key, gvar.Value.globalVar), gvar.Value.sVal);
				}
				else if (gvar.Value.varType == GameVar.GameVarType.INT) {
					P31Prefs.setInt (getStoreKey(gvar.Key, gvar.Value.globalVar), gvar.Value.nVal);
				}
				else if (gvar.Value.varType == GameVar.GameVarType.FLOAT) {
					P31Prefs.setFloat (getStoreKey(gvar.Key, gvar.Value.globalVar), gvar.Value.fVal);
				}
				else if (gvar.Value.varType == GameVar.GameVarType.BOOL) {
					P31Prefs.setInt (getStoreKey(gvar.Key, gvar.Value.globalVar), gvar.Value.nVal);
				}
				else if (gvar.Value.varType == GameVar.GameVarType.OPTION_INT) {
					P31Prefs.setInt (getStoreKey(gvar.Key, gvar.Value.globalVar), gvar.Value.nVal);
				}
				else if (gvar.Value.varType == GameVar.GameVarType.OPTION_FLOAT) {
					P31Prefs.setInt (getStoreKey(gvar.Key, gvar.Value.globalVar), gvar.Value.nVal);
				}
			}
		}
		
		P31Prefs.synchronize ();
	}
	
	
	public static void printGameVars() {
		Debug.Log ("Game Vars:");
		
		foreach (KeyValuePair<string, GameVar> gvar in gameVars) {
			Debug.Log (gvar.Key + " = " + gvar.Value.ToString ());
		}
	}
	
	
	public static int boolToInt (bool b) {
		if (b) {
			return 1;
		} else {
			return 0;
		}
	}
	
	
	public static bool intToBool (int n) {
		if (n == 0) {
			return false;
		} else {
			return true;
		}
	}
}
