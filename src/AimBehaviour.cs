using UnityEngine;
using ControlFreak2;

/// <summary>
/// Aiming mode: while "Aim" is held it takes over from the manager, moves the camera to shoulder
/// offsets and turns the player to the camera's heading.
/// </summary>
public class AimBehaviour : GenericBehaviour {

	public Texture2D             crosshair;						// Crosshair texture.
	public float                 aimTurnSmoothing  = 15f;		// Speed of turn response when player is aiming.
	public Vector3               aimPivotOffset    = new Vector3(0f, 1.7f, -0.3f);		// Offset to repoint the camera when aiming.
	public Vector3               aimCamOffset      = new Vector3(0.8f, 0f, -1f);		// Offset to relocate the camera when aiming.
	private int                  aimBool;						// Animator variable related to aiming.
	private bool                 aim;							// Boolean to determine whether or not the player is aiming.

	// Add your crosshair texture in Unity3D's inspector.
	// Use the public variables above to set rotation speed,
	// camera position offset (shoulder) and related settings.
	// Use same constructions as shown below.
	// For the char model setup in Unity, please read the document
	// "Unity3D Control Freak 2 model setup" in the folder Read_Manuals_first.
	// This file is located at the same level as the Assets folder.

	void Start () {
		// Setting up the references.
		aimBool = Animator.StringToHash("Aim");
		behaviourManager.SubscribeBehaviour (this);
	}

	void Update () {
		// Activate or deatvivate aiming.
		aim = CF2Input.GetButton ("Aim");
		// Registers every frame while held. On release, offsets are reset only if aiming was the
		// active behaviour.
		if (aim) {
			behaviourManager.RegisterBehaviour(behaviourCode);
		} 
		else if(behaviourManager.IsCurrentBehaviour(this.behaviourCode)) {
			camScript.ResetTargetOffsets();
			camScript.ResetMaxVerticalAngle();
			behaviourManager.UnregisterBehaviour(behaviourCode);
		}
		// Deactivate sprinting when aiming.
		canSprint = !aim;

		// Switch the aim shoulder when Y key is pressed.
		if (aim && CF2Input.GetButtonDown("Fire3")) {
			// The shoulder flip persists after aiming ends.
			aimCamOffset.x = aimCamOffset.x * -1;
		}
		// Set aiming on the animator.
		anim.SetBool(aimBool, aim);
	}

	/// <summary>
	/// Sets the aim offsets on each call; the reset in Update restores the defaults on release.
	/// </summary>
	public override void LocalFixedUpdate () {
		// Set camera position and FOV.
		camScript.SetTargetOffsets(aimPivotOffset, aimCamOffset);

		AimManagement();
	}

	void AimManagement() {
		// Player rotation on aiming.
		Rotating();
	}

	void Rotating() {
		// Obtain camera "look" direction on the horizontal plane.
		Vector3 forward = behaviourManager.playerCamera.TransformDirection(Vector3.forward);
		// Flattened so the player only yaws. With the default -60..30 pitch clamp, this never
		// becomes a zero vector.
		forward.y = 0;
		forward = forward.normalized;

		// Obtain the Quaternion that represents player's rotation on the coming movement.
		Quaternion aimRotation = Quaternion.LookRotation(forward);
		// At 15 with a 0.02 s step, each call closes 30% of the remaining angle.
		Quaternion targetRotation = Quaternion.Slerp(rbody.rotation, aimRotation, aimTurnSmoothing * Time.deltaTime);

		// Rotate player.
		rbody.MoveRotation(targetRotation);

		// Set last direction as the player's recent position.
		behaviourManager.SetLastDirection(forward);
	}

	void OnGUI() {
		// The crosshair appears only once the smoothed pivot is within 0.05 of the aim pivot,
		// meaning the camera has nearly finished moving in. A crosshair texture must be assigned.
		float pivotDistance = camScript.getCurrentPivotMagnitude(aimPivotOffset);
		if (pivotDistance < 0.05f) {
			// Show crosshair if zoomed in.
			GUI.DrawTexture (new Rect (Screen.width / 2 - crosshair.width * 0.5f, Screen.height / 2 - crosshair.height * 0.5f, crosshair.width, crosshair.height), crosshair);
		}
	}
}
