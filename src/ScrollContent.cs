/*
 * With a gamepad, the left stick scrolls RT vertically at 300 units per second, clamped between 0
 * and its height.
 */
using UnityEngine;

public class ScrollContent : MonoBehaviour {

    public RectTransform RT;

    float Yval;

	void Update () {
        if (Globals.IsGamepad)
        {
            Yval = Mathf.Clamp(Yval - Globals.device.LeftStickY.Value * 300 * Time.deltaTime, 0, RT.sizeDelta.y);
            RT.localPosition = new Vector3(5, Yval, 0);
        }
	}
}
