using UnityEngine;

/// <summary>
/// Attaching this script to a UI Widget (such as a sprite or a label) will let you drag the panel that contains it.
/// </summary>

public class MenuDragScrollView : MonoBehaviour
{
	/// <summary>
	/// Scroll view this widget drives; found in parents when not assigned.
	/// </summary>
	public UIScrollView scrollView;

	/// <summary>
	/// Set iff DragScrollView, DragPanel or UIDragPanelContents are siblings. Set the panel you'd like to scroll.
	/// </summary>
	[HideInInspector][SerializeField]
	UIScrollView draggablePanel;
	Transform mTrans;
	UIScrollView mScroll;
	bool mAutoFind = false;
	bool mStarted = false;
	public ButtonState state_ = ButtonState.Normal;

	void OnEnable()
	{
		mTrans = transform;

		// Moves a value from the older draggablePanel field into scrollView once, then clears it.
		if (scrollView == null && draggablePanel != null)
		{
			scrollView = draggablePanel;
			draggablePanel = null;
		}

		// Before Start runs, lookup is left to Start so mTrans and parents are ready.
		if (mStarted && (mAutoFind || mScroll == null))
			FindScrollView();
	}

	void Start()
	{
		mStarted = true;
		FindScrollView();
	}

	void FindScrollView ()
	{
		// Automatically find the scroll view
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(mTrans);

		// mAutoFind records that scrollView came from the parent search, so it may be replaced
		// later.
		if (scrollView == null || (mAutoFind && sv != scrollView))
		{
			scrollView = sv;
			mAutoFind = true;
		}
		else if (scrollView == sv)
		{
			mAutoFind = true;
		}

		mScroll = scrollView;
	}

	void OnPress (bool pressed)
	{
		// If the scroll view has been assigned manually, disable auto-find functionality
		if (mAutoFind && mScroll != scrollView)
		{
			mScroll = scrollView;
			mAutoFind = false;
		}

		if (scrollView && enabled && NGUITools.GetActive(gameObject))
		{
			scrollView.Press(pressed);

			// Searching again on release picks up a new parent scroll view after the widget was
			// moved.
			if (!pressed && mAutoFind)
			{
				scrollView = NGUITools.FindInParents<UIScrollView>(mTrans);
				mScroll = scrollView;
			}
		}
	}

	void OnDrag (Vector2 delta)
	{
		// Drags are ignored unless the button system is in this widget's state_, e.g. Normal.
		if(!GameSystem.instance.button_system.isButtonState(this.state_)) return;

		if (scrollView && NGUITools.GetActive(this))
		{
			scrollView.Drag();
		}
	}

	void OnScroll (float delta)
	{	
		if (scrollView && NGUITools.GetActive(this))
			scrollView.Scroll(delta);
	}

	/// <summary>
	/// Support panning the scroll view.
	/// </summary>

	public void OnPan (Vector2 delta)
	{
		if (scrollView && NGUITools.GetActive(this)) scrollView.OnPan(delta);
	}
}
