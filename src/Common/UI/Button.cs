using UnityEngine;

namespace Common.UI
{
	/// <summary>
	/// Base of the game's buttons. A tap arrives as NGUI's OnPress/OnClick messages on the
	/// GameObject; push() accepts it when the button is usable in the current ButtonSystem state.
	/// Every button registers with the ButtonManager while it exists.
	/// </summary>
	public class Button : MonoBehaviour
	{
		/// <summary>
		/// Button group: the button works while ButtonSystem.isButtonState(state_) holds.
		/// Off never works.
		/// </summary>
		[SerializeField]
		public ButtonState state_ = ButtonState.Normal;

		//押下中
		protected bool is_pressed_ = false;

		private bool registered_ = false;

		public virtual ButtonState state
		{
			get { return state_; }
			set { state_ = value; }
		}

		public bool is_pressed
		{
			get { return is_pressed_; }
			set { is_pressed_ = value; }
		}

		/// <summary>
		/// True when a tap on the button would be accepted now.
		/// </summary>
		public virtual bool is_active
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				if (state_ == ButtonState.Off || state_ == ButtonState.None) return false;
				GameSystem game_system = GameSystem.instance;
				if (game_system == null) return true;
				return game_system.button_system.isButtonState(state_);
			}
		}

		public virtual void Awake()
		{
			Register();
		}

		public virtual void Start()
		{
		}

		public virtual void Update()
		{
		}

		protected virtual void OnDestroy()
		{
			if (!registered_) return;
			GameSystem game_system = GameSystem.instance;
			if (game_system != null && game_system.button_manager != null)
			{
				game_system.button_manager.RemoveButton(this);
			}
			registered_ = false;
		}

		/// <summary>
		/// Adds the button to the ButtonManager (again after AllRemoveButton).
		/// </summary>
		public void Register()
		{
			GameSystem game_system = GameSystem.instance;
			if (game_system == null || game_system.button_manager == null) return;
			game_system.button_manager.AddButton(this);
			registered_ = true;
		}

		/// <summary>
		/// Called by the ButtonManager when it drops the button.
		/// </summary>
		public virtual void OnRemoved()
		{
			registered_ = false;
			is_pressed_ = false;
		}

		/// <summary>
		/// NGUI press message: true on touch down, false on release (or cancel).
		/// </summary>
		public virtual void OnPress(bool isPressed)
		{
			is_pressed_ = isPressed && is_active;
		}

		/// <summary>
		/// NGUI click message: a tap on the button.
		/// </summary>
		public virtual void OnClick()
		{
			push();
		}

		/// <summary>
		/// Handles a tap; returns true when the button accepted it.
		/// </summary>
		public virtual bool push()
		{
			return is_active;
		}

		/// <summary>
		/// Forgets a press in progress.
		/// </summary>
		public virtual void ResetPressed()
		{
			is_pressed_ = false;
		}
	}
}
