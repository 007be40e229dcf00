using UnityEngine;

/// <summary>
/// Holds the screen's anchor objects (Anchor positions) that UI parts are put under.
/// </summary>
public interface IAnchorHolder
{
	Transform GetAnchor(Anchor anchor);
}
