/*
 * Drag-drop icon whose empty OnClone skips the base class copying release_call_back_ from the
 * original.
 */
using UnityEngine;

public class DragDropEpuipUnit : DragDropUnitBase
{

	protected override void OnClone( GameObject original )
	{}
}
