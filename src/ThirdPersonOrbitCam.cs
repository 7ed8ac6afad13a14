using UnityEngine;
using ControlFreak2;

/// <summary>
/// Orbit camera that follows the player, is turned by look input, and pulls in toward the player
/// when geometry blocks the view.
/// </summary>
public class ThirdPersonOrbitCam : MonoBehaviour {

	public Transform player;									// Player's reference.
	public Vector3 pivotOffset = new Vector3(0.0f, 1.0f,  0.0f);	// Offset to repoint the camera.
	public Vector3 camOffset   = new Vector3(0.0f, 0.7f, -3.0f);	// Offset to relocate the camera related to the player position.
	public float smooth = 10f;										// Speed of camera responsiveness.
	public float horizontalAimingSpeed = 400f;					// Horizontal turn speed.
	public float verticalAimingSpeed = 400f;						// Vertical turn speed.
	public float maxVerticalAngle = 30f;							// Camera max clamp angle.
	public float minVerticalAngle = -60f;							// Camera min clamp angle.

	private float angleH = 0;										// Float to store camera horizontal angle related to mouse movement.
	private float angleV = 0;										// Float to store camera vertical angle related to mouse movement.
	private Transform cam;											// This transform.
	private Vector3 relCameraPos;									// Current camera position relative to the player.
	private float relCameraPosMag;									// Current camera distance to the player.
	private Vector3 smoothPivotOffset;								// Camera current pivot offset on interpolation.
	private Vector3 smoothCamOffset;								// Camera current offset on interpolation.
	private Vector3 targetPivotOffset;								// Camera pivot offset target to iterpolate.
	private Vector3 targetCamOffset;								// Camera offset target to interpolate.
	private float defaultFOV;										// Default camera Field of View.
	private float targetFOV;										// Target camera Field of View.
	private float targetMaxVerticalAngle;							// Custom camera max vertical clamp angle.


	void Awake()
	  {
		  // Set camera default position
		  cam = transform;
		  // Multiplying by identity changes nothing. With the defaults the camera starts at player
		  // + (0, 1.7, -3).
		  cam.position = player.position + Quaternion.identity * pivotOffset + Quaternion.identity * camOffset;
		  cam.rotation = Quaternion.identity;

		// Get camera position relative to player position
		relCameraPos = transform.position - player.position;
		// This is the ray length for ViewingPosCheck, computed once. With the defaults, √(1.7² +
		// 3²) ≈ 3.45, minus 0.5 gives ≈ 2.95.
		relCameraPosMag = relCameraPos.magnitude - 0.5f;

		// Set up references and default values
		smoothPivotOffset = pivotOffset;
		smoothCamOffset = camOffset;
		defaultFOV = GetComponent<Camera>().fieldOfView;

		ResetTargetOffsets ();
		ResetFOV ();
		ResetMaxVerticalAngle ();
      }

	/// <summary>
	/// Runs after movement so the camera uses the player's final position for the frame.
	/// </summary>
	void LateUpdate () {
		// Read inputs <mouse axis only for test>
		angleH += Mathf.Clamp (CF2Input.GetAxis ("Mouse X"), -1, 1) * horizontalAimingSpeed * Time.deltaTime;
		// Input is clamped to ±1, so 400 is the top turn speed in degrees per second.
		angleV += Mathf.Clamp (CF2Input.GetAxis ("Mouse Y"), -1, 1) * verticalAimingSpeed * Time.deltaTime;

		// Set vertical movement limit
		angleV = Mathf.Clamp (angleV, minVerticalAngle, targetMaxVerticalAngle);

		// Set camera orientation
		Quaternion camYRotation = Quaternion.Euler(0, angleH, 0);
		// Pitch is negated so positive Mouse Y looks up. The pivot uses yaw only, so it does not
		// tilt with pitch.
		Quaternion aimRotation = Quaternion.Euler(-angleV, angleH, 0);
		cam.rotation = aimRotation;

		// Set FOV
		GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, targetFOV, Time.deltaTime);

		// Test for collision with the environment based on current camera position
		Vector3 baseTempPosition = player.position + camYRotation * targetPivotOffset;
		Vector3 noCollisionOffset = targetCamOffset;
		// Steps z from the target offset toward 0 in 0.5 increments until a position is clear,
		// e.g. -3, -2.5, … 0. If z is off the 0.5 grid, 0 is never tried: -0.8 tries -0.8 and
		// -0.3, then exits holding -0.3. A positive z skips the loop.
		for (float zOffset = targetCamOffset.z; zOffset <= 0; zOffset += 0.5f) {
			noCollisionOffset.z = zOffset;
			if(DoubleViewingPosCheck(baseTempPosition + aimRotation * noCollisionOffset, Mathf.Abs(zOffset)) || zOffset == 0)
				break;
		}
	
		

		// Repostion the camera
		smoothPivotOffset = Vector3.Lerp(smoothPivotOffset, targetPivotOffset, smooth * Time.deltaTime);
		// With smooth 10 at 60 fps, each frame closes about a sixth of the gap.
		smoothCamOffset = Vector3.Lerp(smoothCamOffset, noCollisionOffset, smooth * Time.deltaTime);

		cam.position = player.position + camYRotation * smoothPivotOffset + aimRotation * smoothCamOffset;
	}

	// Set camera offsets to custom values
	public void SetTargetOffsets(Vector3 newPivotOffset, Vector3 newCamOffset)
	  {
		  targetPivotOffset = newPivotOffset;
		  targetCamOffset = newCamOffset;
      }

	// Reset camera offsets to default values
	public void ResetTargetOffsets() {
		targetPivotOffset = pivotOffset;
		targetCamOffset = camOffset;
	}

	// Reset camera dynamic Y offset to values
	public void SetYCamOffset(float y)
	{
		targetCamOffset.y = y;
	}

	// Set camera Field of View
	public void SetFOV(float customFOV)
	{
		this.targetFOV = customFOV;
	}
	
	// Reset camera Field of View to default
	public void ResetFOV()
	{
		this.targetFOV = defaultFOV;
	}

	// Set camera vertical movement max clamp angle
	public void SetMaxVerticalAngle(float angle)
	{
		this.targetMaxVerticalAngle = angle;
	}
	
	// Reset camera vertical movement max clamp angle to default
	public void ResetMaxVerticalAngle()
	{
		this.targetMaxVerticalAngle = maxVerticalAngle;
	}

	// Double check for collisions: concave objects doesn't detect hit from outside, so cast in both directions.
	bool DoubleViewingPosCheck (Vector3 checkPos, float offset)
	{
		// Rays aim at half the capsule height above the player position, so the player must have a
		// CapsuleCollider.
		float playerFocusHeight =  player.GetComponent<CapsuleCollider>().height * 0.5f;
		return ViewingPosCheck (checkPos, playerFocusHeight) && ReverseViewingPosCheck (checkPos, playerFocusHeight, offset);
	}

	// Check for collision from camera to player.
	bool ViewingPosCheck (Vector3 checkPos, float deltaPlayerHeight)
	{
		// The ray length is relCameraPosMag, not the distance to checkPos. Trigger colliders do
		// not count as blocking.
		RaycastHit hit;

		// If a raycast from the check position to the player hits something...
		if(Physics.Raycast(checkPos, player.position + (Vector3.up * deltaPlayerHeight) - checkPos, out hit, relCameraPosMag))
			// ... if it is not the player...
			if(hit.transform != player && !hit.transform.GetComponent<Collider>().isTrigger)
			// This position isn't appropriate.
			return false;
		// If we haven't hit anything or we've hit the player, this is an appropriate position.
		return true;
	}

	// Check for collision from player to camera.
	bool ReverseViewingPosCheck (Vector3 checkPos, float deltaPlayerHeight, float maxDistance)
	{
		RaycastHit hit;

		// The camera's own collider is ignored so it cannot block itself.
		if(Physics.Raycast(player.position + (Vector3.up * deltaPlayerHeight), checkPos - player.position, out hit, maxDistance))
			// ... if it is not the player...
			if(hit.transform != player && hit.transform != transform && !hit.transform.GetComponent<Collider>().isTrigger)
			// This position isn't appropriate.
			return false;
		// If we haven't hit anything or we've hit the player, this is an appropriate position.
		return true;
	}

	/// <summary>
	/// Distance between a given pivot and the current smoothed pivot. AimBehaviour uses it to tell
	/// when the camera has nearly settled.
	/// </summary>
	public float getCurrentPivotMagnitude(Vector3 finalPivotOffset){
		return Mathf.Abs ((finalPivotOffset - smoothPivotOffset).magnitude);
	}
}
