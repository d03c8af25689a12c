// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke by name, print).
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// Runs the routine at once up to its first yield; it then resumes after the Updates of later frames.
		/// It keeps running while this behaviour is disabled and stops when the object is destroyed or deactivated.
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = EngineHost.CallForResult(this, methodName, value, value != null) as IEnumerator;
			if (routine == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return EngineHost.StartCoroutine(this, routine);
		}
		public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { EngineHost.s_invokes.Add(new EngineHost.Invocation(this, methodName, time, -1f)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.s_invokes.Add(new EngineHost.Invocation(this, methodName, time, repeatRate)); }
		public void CancelInvoke() { CancelInvoke(null); }
		public void CancelInvoke(string methodName)
		{
			foreach (EngineHost.Invocation i in EngineHost.s_invokes) if (i.owner == this && (methodName == null || i.method == methodName)) i.dead = true;
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
