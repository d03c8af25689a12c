/// <summary>
/// Holds one typed setting for GameVarMgr, tagged by varType. Scalar types keep their value in
/// sVal, fVal or nVal, with bools stored as 1 or 0 in nVal. Option types keep a selected index in
/// nVal into parallel arrays of descriptions and int or float values. The accessors turn that index
/// into the selected value, and nextOption steps it with wraparound.
/// </summary>
public class GameVar {

	public enum GameVarType {
		STRING, INT, FLOAT, BOOL, OPTION_INT, OPTION_FLOAT
	};

	public GameVar.GameVarType	varType;
	public string				sVal;
	public float				fVal;
	public int					nVal;			//store all int/bool values in this var
	public bool					incrementOnly;	//this var always uses "setBestVal" -- only update if it is better than existing value

	public string[]		optionDesc;		//store descriptions of option values
	public int[]		nOptionValue;	//store int values user options
	public float[]		fOptionValue;	//store float values for user options		

	public bool			persist 	= true;		//store this var on persistent storage?
	public bool			globalVar	= true;		//use prefix to store

	public GameVar(string s) {
		varType = GameVar.GameVarType.STRING;
		sVal = s;
	}
	public GameVar(int n) {
		varType = GameVar.GameVarType.INT;
		nVal = n;
	}
	public GameVar(float f) {
		varType = GameVar.GameVarType.FLOAT;
		fVal = f;
	}
	public GameVar(bool b) {
		varType = GameVar.GameVarType.BOOL;
		nVal = GameVarMgr.boolToInt(b);
	}
	/// <summary>
	/// An index at or past the end of the value array is reset to 0, e.g. values {10,20,30} with
	/// currentIndex 5 give nVal 0; a negative index is kept as is, and the arrays are stored by
	/// reference.
	/// </summary>
	public GameVar(string[] optionDesc, int[] optionValue, int currentIndex) {
		this.optionDesc = optionDesc;
		this.nOptionValue = optionValue;
		varType = GameVar.GameVarType.OPTION_INT;
		nVal = currentIndex;
		if (nVal >= nOptionValue.Length) {
			nVal = 0;
		}
	}
	public GameVar(string[] optionDesc, float[] optionValue, int currentIndex) {
		this.optionDesc = optionDesc;
		this.fOptionValue = optionValue;
		varType = GameVar.GameVarType.OPTION_FLOAT;
		nVal = currentIndex;
		if (nVal >= fOptionValue.Length) {
			nVal = 0;
		}
	}
	public string getOptionDesc() {
		return optionDesc[nVal];
	}
	/// <summary>
	/// OPTION_INT returns the selected value, not the index, e.g. index 1 of {10,20,30} gives 20;
	/// every other type returns nVal, so a BOOL gives 1 or 0.
	/// </summary>
	public int getIntValue() {
		if (varType == GameVar.GameVarType.OPTION_INT) {
			return nOptionValue[nVal];
		}
		return nVal;
	}
	public float getFloatValue() {
		if (varType == GameVar.GameVarType.OPTION_FLOAT) {
			return fOptionValue[nVal];
		}
		return fVal;
	}
	public bool getBoolValue() {
		return GameVarMgr.intToBool(nVal);
	}
	public string getStringValue() {
		return sVal;
	}
	/// <summary>
	/// On a non-option type this only increments nVal; for an option var, index 2 of three values
	/// becomes 3 and then wraps to 0.
	/// </summary>
	public void nextOption() {
		nVal++;
		if (varType == GameVar.GameVarType.OPTION_INT) {
			if (nVal >= nOptionValue.Length) {					//wrap back to 0
				nVal = 0;
			}
		} else if (varType == GameVar.GameVarType.OPTION_FLOAT) {
			if (nVal >= fOptionValue.Length) {					//wrap back to 0
				nVal = 0;
			}
		}
	}
	public override string ToString() {
		if (varType == GameVar.GameVarType.STRING) {
			return sVal;
		} else if (varType == GameVar.GameVarType.INT) {
			return nVal.ToString();
		} else if (varType == GameVar.GameVarType.FLOAT) {
			return fVal.ToString();
		} else if (varType == GameVar.GameVarType.BOOL) {
			return GameVarMgr.intToBool(nVal).ToString();
		} else if (varType == GameVar.GameVarType.OPTION_INT) {
			return nVal + " = " + nOptionValue[nVal] + " (" + optionDesc[nVal] + ")";
		} else if (varType == GameVar.GameVarType.OPTION_FLOAT) {
			return nVal + " = " + fOptionValue[nVal] + " (" + optionDesc[nVal] + ")";
		}
		return string.Empty;
	}
};
