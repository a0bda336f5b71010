using UnityEngine;

/// <summary>
/// The on-screen aiming pad. position is the offset of the touch that started on the pad from
/// the pad's centre, scaled to -1..1 on each axis; zero while no touch is on it.
/// </summary>
public class cJoystick : MonoBehaviour
{
	public Vector2 m_Center = new Vector2(240, 200);
	public float m_Radius = 100;

	[HideInInspector]
	public Vector2 position = Vector2.zero;

	int m_FingerID = -1;

	void Update()
	{
		position = Vector2.zero;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Vector2 offset = (touch.position - m_Center) * (1.0f / m_Radius);

			if (touch.phase == TouchPhase.Began && offset.magnitude <= 1.0f)
				m_FingerID = touch.fingerId;

			if (touch.fingerId != m_FingerID)
				continue;

			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				m_FingerID = -1;
				continue;
			}
			position = new Vector2(Mathf.Clamp(offset.x, -1.0f, 1.0f), Mathf.Clamp(offset.y, -1.0f, 1.0f));
		}
	}
}
