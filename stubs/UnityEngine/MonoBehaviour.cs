// Stand-in for UnityEngine.Behaviour and MonoBehaviour (Unity engine, not rebuilt): `enabled` with OnEnable/OnDisable, coroutines.
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabled_ = true;

		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ != value)
				{
					enabled_ = value;
					MonoBehaviour b = this as MonoBehaviour;
					if (b != null && b.awoken && !b.destroyed && go.running)
					{
						StandIn.Send(b, value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StandIn.StartCoroutine(this, routine);
		}
	}
}
