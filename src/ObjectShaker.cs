/*
 * Jitters a target's local position around a rest point. The jitter radius drops by ShakeDecay
 * each frame, and the rest point is restored when the radius reaches zero.
 */
using UnityEngine;

public class ObjectShaker : MonoBehaviour
{
	public Transform Target;
	public ShakeType shakeType;
	public float ShakeDecay;
	public float CoefShakeIntensity;
	
	private float ShakeIntensity;
	private Vector3 originPosition;

	public enum ShakeType
	{
		Vertical,
		Horizontaol,
		Random,
	}
	void Start ()
	{
		if (this.Target == null)
		{
			this.Target = this.transform;
		}
	}

	void LateUpdate ()
	{
		if (this.ShakeIntensity > 0)
		{
			// Vertical pins x, so y and z move; Horizontaol pins y; Random moves all three. y is
			// then held at 0.03 or above.
			var shake_position = this.originPosition + Random.insideUnitSphere * this.ShakeIntensity;
			switch( this.shakeType )
			{
			case ShakeType.Vertical:
				shake_position.x = this.originPosition.x;
				break;
			case ShakeType.Horizontaol:
				// For a horizontal shake y is pinned.
				shake_position.y = this.originPosition.y;
				break;
			case ShakeType.Random:
				break;
			}
			shake_position.y = Mathf.Clamp(shake_position.y,0.03f,float.PositiveInfinity);
			this.Target.localPosition = shake_position; 
			this.ShakeIntensity -= ShakeDecay;
			if (this.ShakeIntensity <= 0)
			{
				this.Target.localPosition = this.originPosition;
			}
		}
	}

    public void Shake()
    {
        if (this.ShakeIntensity <= 0)
        {
            // The rest point is captured only when no shake is running, so calling Shake mid-shake
            // restarts the intensity without moving the rest point.
            this.originPosition = (this.Target != null ? this.Target : this.transform).localPosition;
        }
        this.ShakeIntensity = CoefShakeIntensity;
    }
}
