using UnityEngine;

public enum TouchPhaseEnum
{
	BEGAN = 0,
	MOVED,
	STATIONARY,
	ENDED,
	CANCELED,
}

/// <summary>
/// Reads the engine's touches by finger: true with the phase while that finger is on the screen
/// (BEGAN on its first frame, ENDED on the frame it lifts), false when it is not.
/// </summary>
public static class TouchManager
{
	public static bool GetTouchPhase(int finger, out TouchPhaseEnum phase)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.fingerId == finger)
			{
				phase = (TouchPhaseEnum)touch.phase;
				return true;
			}
		}
		phase = TouchPhaseEnum.CANCELED;
		return false;
	}
}
