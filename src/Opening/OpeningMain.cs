using System.Collections;
using UnityEngine;

namespace Opening
{
	/// <summary>
	/// The Opening scene: runs the boot sequence (start, init, next, wait, end), each step a
	/// state behaviour of the boot animator that moves on with its trigger; the end step fades and
	/// goes to the Title scene.
	/// </summary>
	public class OpeningMain : MonoBehaviour
	{
		[SerializeField]
		private Animator animator_;


		private bool is_end_ = false;

		public bool is_end { get { return is_end_; } }

		void Start()
		{
			if (animator_ == null) animator_ = GetComponent<Animator>();
			if (animator_ == null) animator_ = gameObject.AddComponent<Animator>();
			StartCoroutine(BootCoroutine());
		}

		private IEnumerator BootCoroutine()
		{
			yield return StartCoroutine(Step(ScriptableObject.CreateInstance<BootStartStateMecanim>()));
			yield return StartCoroutine(Step(ScriptableObject.CreateInstance<BootInitStateMecanim>()));
			yield return StartCoroutine(Step(ScriptableObject.CreateInstance<BootNextStateMecanim>()));
			yield return StartCoroutine(Step(ScriptableObject.CreateInstance<BootWaitStateMecanim>()));
			// The end step changes the scene itself once the fade has finished.
			StateMachineBehaviour end = ScriptableObject.CreateInstance<BootEndStateMecanim>();
			end.OnStateEnter(animator_, default(AnimatorStateInfo), 0);
			is_end_ = true;
		}

		/// <summary>
		/// Enters a step, lets it run until it has set its trigger (its coroutine takes a frame),
		/// and leaves it.
		/// </summary>
		private IEnumerator Step(StateMachineBehaviour step)
		{
			step.OnStateEnter(animator_, default(AnimatorStateInfo), 0);
			yield return null;
			yield return null;
			step.OnStateUpdate(animator_, default(AnimatorStateInfo), 0);
			step.OnStateExit(animator_, default(AnimatorStateInfo), 0);
		}
	}
}
