using System;
using UnityEngine;

/// <summary>
/// Right-hand touch pad of the city's first-person view, beside LeftJoystick (" Look Up, Down &
/// Rotate "): while a touch that began inside it is held, a push right or left of the pad's centre
/// turns the LookAt object about the vertical, and a push above or below it tilts LookAt up or down,
/// within maxTilt degrees. As on LeftJoystick2, one axis must beat the other by varianceInAxes
/// pixels to act.
/// </summary>
[Serializable]
[RequireComponent(typeof(GUITexture))]
public class RightJoystick : MonoBehaviour
{
	public GameObject movingGO;
	public BoundaryRight guiBoundary = new BoundaryRight();
	public Vector2 guiTouchOffset;
	public Vector2 guiCenter;
	public bool goIsTurning;
	public float rotationSpeed = 35f;
	public float tiltSpeed = 35f;
	public float maxTilt = 60f;
	public float varianceInAxes = 30f;
	private GUITexture gui;
	private Rect defaultRect;
	private int lastFingerId = -1;

	//***Start Start***//
	public virtual void Start()
	{
		movingGO = GameObject.Find("LookAt");
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		// As on LeftJoystick: the viewport position is folded into the inset, which from then on
		// is in screen pixels.
		defaultRect = gui.pixelInset;
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		transform.position = Vector3.zero;
		gui.pixelInset = defaultRect;
		guiTouchOffset = new Vector2(defaultRect.width * 0.5f, defaultRect.height * 0.5f);
		guiCenter = new Vector2(defaultRect.x + guiTouchOffset.x, defaultRect.y + guiTouchOffset.y);
		guiBoundary.min = new Vector2(defaultRect.x - guiTouchOffset.x, defaultRect.y - guiTouchOffset.y);
		guiBoundary.max = new Vector2(defaultRect.x + guiTouchOffset.x, defaultRect.y + guiTouchOffset.y);
	}
	//***Start End***//

	//***ResetJoystick Start***//
	public virtual void ResetJoystick()
	{
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
		goIsTurning = false;
	}
	//***ResetJoystick End***//

	//***Update Start***//
	public virtual void Update()
	{
		if (Input.touchCount == 0)
		{
			ResetJoystick();
			return;
		}
		for (int index = 0; index < Input.touchCount; index++)
		{
			Touch touch = Input.GetTouch(index);
			// A touch strictly inside the pad's rest rectangle latches its finger.
			if (!goIsTurning && touch.position.x > defaultRect.x && touch.position.x < defaultRect.x + defaultRect.width
				&& touch.position.y > defaultRect.y && touch.position.y < defaultRect.y + defaultRect.height)
			{
				goIsTurning = true;
				lastFingerId = touch.fingerId;
			}
			if (!goIsTurning || touch.fingerId != lastFingerId)
				continue;
			Vector2 touchPoint = touch.position;
			float deltax = Mathf.Abs(guiCenter.x - touchPoint.x);
			float deltay = Mathf.Abs(guiCenter.y - touchPoint.y);
			Vector3 angles = movingGO.transform.eulerAngles;
			// Unity's pitch is positive looking down; kept here between -180 and 180.
			float pitch = angles.x > 180f ? angles.x - 360f : angles.x;
			if (deltax > deltay + varianceInAxes)
				angles.y += Mathf.Sign(touchPoint.x - guiCenter.x) * rotationSpeed * Time.deltaTime;
			else if (deltay > deltax + varianceInAxes)
				pitch = Mathf.Clamp(pitch - Mathf.Sign(touchPoint.y - guiCenter.y) * tiltSpeed * Time.deltaTime, -maxTilt, maxTilt);
			movingGO.transform.eulerAngles = new Vector3(pitch, angles.y, 0f);
			// The knob follows the finger within the boundary.
			Rect inset = gui.pixelInset;
			inset.x = Mathf.Clamp(touchPoint.x - guiTouchOffset.x, guiBoundary.min.x, guiBoundary.max.x);
			inset.y = Mathf.Clamp(touchPoint.y - guiTouchOffset.y, guiBoundary.min.y, guiBoundary.max.y);
			gui.pixelInset = inset;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				ResetJoystick();
		}
	}
	//***Update End***//
}
