/*
 * Follows a target at the offset it had at start and zooms with the scroll wheel. LateUpdate eases
 * the position toward the target and keeps the starting rotation. Update shifts the wanted field
 * of view by the wheel, clamps it to 40–60 and eases the camera toward it.
 */
using UnityEngine;

/*
 * Behaviour of the camera
 */

public class IsometricCamera : MonoBehaviour {

    public GameObject target;
	public float damping = 10.0f;
    Vector3 offset;
	Quaternion orgrotation;
	
	float zoomSensitivity = 50;
	float zoomDamping = 5.0f;
	float minFOV = 40;
	float maxFOV = 60;
	float targetFOV = 60;

	void Start () {
		// Starts at the current field of view.
		targetFOV = camera.fieldOfView;
        offset = transform.position - target.transform.position;
        orgrotation = transform.rotation;
	}

    void LateUpdate () {
		if (target == null) return;
        Vector3 newPosition = target.transform.position + offset;
		Vector3 pos = Vector3.Lerp(transform.position, newPosition, Time.deltaTime * damping);
        transform.position = pos;
        transform.LookAt (target.transform.position);
        transform.rotation = orgrotation;		
	}
	
	void Update() {
		targetFOV -= Input.GetAxis("Mouse ScrollWheel")*zoomSensitivity;
		targetFOV = Mathf.Clamp(targetFOV, minFOV, maxFOV);
		camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, targetFOV, Time.deltaTime * zoomDamping);
	}
}
