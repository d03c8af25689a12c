// Stand-in for the Unity engine: Behaviour (a component that can be enabled and disabled).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		/// Changing it sends OnEnable/OnDisable when the object is active.
		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; EngineHost.EnabledChanged(this); }
		}
	}
}
