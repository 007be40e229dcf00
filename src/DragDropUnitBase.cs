/*
 * Drag-drop icon that draws above other icons while dragged. On release over a drop container, it
 * passes the dragged object and that container to release_call_back_ before the NGUI base release
 * runs.
 */
using UnityEngine;

// ドラッグアンドドロップのアイコンベース
public class DragDropUnitBase : UIDragDropItem
{

	public DropReleaseCallBack release_call_back_ = null;

	protected override void OnDragDropStart( )
	{
		//アドミン設定のないパネル（他のアイコンより前面力出力のため）
		UIPanel admin = gameObject.AddComponent<UIPanel>( );
		admin.depth = 100;

		base.OnDragDropStart( );
	}

	protected override void OnClone( GameObject original )
	{
		// The clone takes the original's callback, so a dragged copy still reports its drop.
		release_call_back_ = original.GetComponent<DragDropUnitBase>( ).release_call_back_;

	}

	protected override void OnDragDropMove( Vector2 delta )
	{
		base.OnDragDropMove( delta );
	}

	protected override void OnDragDropRelease( GameObject surface )
	{

		// Walks up from the hit surface to the nearest UIDragDropContainer; a null surface gives
		// no container and no callback.
		UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>( surface) : null;


		if (container != null 
		    && release_call_back_ != null	
		    )
		{
			release_call_back_(gameObject, container.gameObject);
		}

		base.OnDragDropRelease(surface);
	}

	
}
