/*
 * Adds modifyAmount to a named float game variable and clamps the result to the range minValue to
 * maxValue.
 */
using UnityEngine;

public class BtnModifyFloatVar : SimpleEventHandler {
	public string varName;
	public float modifyAmount = 0.01f;
	public float maxValue = 1.0f;
	public float minValue = 0.0f;
	
	public override void onEvent (SimpleGUIElement elem)
	{
		float v = GameVarMgr.getFloat( varName );
		// A negative amount decrements the value. For example, 0.995 + 0.01 gives 1.005, which is
		// clamped to 1.0.
		v += modifyAmount;
		if ( v > maxValue ) {
			v = maxValue;
		}
		if ( v < minValue ) {
			v = minValue;
		}
		GameVarMgr.setFloat( varName, v );
	}
}
