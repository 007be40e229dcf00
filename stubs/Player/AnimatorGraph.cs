// The host's stand-in (the player that Unity's runtime would be): the state graph of an Animator Controller asset
// (the engine's Animator keeps states and parameters only; this moves the states on as the controller's
// transitions would).
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Beside an Animator: each frame takes the first transition whose source state is current (or any state,
	/// "*"), whose bool parameters hold, and, when it waits for the exit time, whose state has played through.
	/// </summary>
	public class AnimatorGraph : MonoBehaviour
	{
		[System.Serializable]
		private class Transition
		{
			public string[] from;
			public string to;
			public string bool_name;
			public bool bool_value;
			public bool exit_time;
		}

		// Serialized, so the copies of a prefab carrying the graph have it too.
		[SerializeField]
		private List<Transition> transitions_ = new List<Transition>();

		/// <summary>From one of the states (or "*") to another when the bool parameter has that value (null: always),
		/// at once or once the state has played through (exit_time).</summary>
		public AnimatorGraph On(string from, string to, string bool_name = null, bool bool_value = true, bool exit_time = false)
		{
			transitions_.Add(new Transition { from = from.Split('|'), to = to, bool_name = bool_name, bool_value = bool_value, exit_time = exit_time });
			return this;
		}

		void Update()
		{
			Animator animator = GetComponent<Animator>();
			if (animator == null) return;
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
			foreach (Transition t in transitions_)
			{
				bool from = false;
				foreach (string name in t.from)
				{
					if (name == "*" ? !info.IsName(t.to) : info.IsName(name)) from = true;
				}
				if (!from) continue;
				if (t.bool_name != null && animator.GetBool(t.bool_name) != t.bool_value) continue;
				if (t.exit_time && info.normalizedTime < 1f) continue;
				animator.Play(t.to, 0, 0f);
				return;
			}
		}
	}
}
