using UnityEngine;

/// <summary>
/// Tilts this object to follow the camera's pitch.
/// </summary>
public class GuangControl : MonoBehaviour {
	private Camera mCamera;
	// Use this for initialization
	void Start () {
		mCamera=GameObject.FindGameObjectWithTag(GameObjectTagName.CameraControl.ToString()).camera;
	}
	
	// Update is called once per frame
	void Update () {
		float rotX=mCamera.transform.rotation.eulerAngles.x;
		// Doubles the pitch offset from 10 degrees; e.g. a pitch of 15 gives a 10-degree roll.
		float aimRotX=(rotX-10)*2f;
		transform.rotation=Quaternion.Euler(new Vector3(0,90,90+aimRotX));
	}
}
