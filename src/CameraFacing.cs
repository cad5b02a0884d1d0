/*
 * Turns its object every frame so its forward axis points back along the main camera's view
 * direction, or along it when reverseFace is set. Its up axis is the chosen axis rotated by the
 * camera.
 */
using UnityEngine;

public class CameraFacing : MonoBehaviour {

	private Camera referenceCamera;
	public bool reverseFace;
	public enum Axis {up, down, left, right, forward, back};
	public Axis axis;

	public Vector3 GetAxis (Axis refAxis) {
		switch (refAxis) {
		case Axis.down:
			return Vector3.down;
		case Axis.forward:
			return Vector3.forward;
		case Axis.back:
			return Vector3.back;
		case Axis.left:
			return Vector3.left;
		case Axis.right:
			return Vector3.right;
		}

		// Axis.up, and any value not matched above, falls through to Vector3.up.
		return Vector3.up;
	}

	void Awake () {
		if (referenceCamera == null)
			referenceCamera = Camera.main;
	}

	void Update () {
		Vector3 targetPos = transform.position + referenceCamera.transform.rotation * (reverseFace ? Vector3.forward : Vector3.back);
		Vector3 targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);
		transform.LookAt (targetPos, targetOrientation);
	}
}
