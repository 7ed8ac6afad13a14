using UnityEngine;

/// <summary>
/// Base of the player's behaviours. Each one subscribes to the BasicBehaviour manager, and while it
/// is the registered behaviour the manager's FixedUpdate runs its LocalFixedUpdate.
/// </summary>
public abstract class GenericBehaviour : MonoBehaviour {

	protected BasicBehaviour      behaviourManager;				// The player's behaviour manager.
	public int                    behaviourCode;				// Identifies this behaviour to the manager.
	protected ThirdPersonOrbitCam camScript;					// Orbit camera on the manager's player camera.
	protected bool                canSprint;					// Whether the player may sprint now.
	protected Animator            anim;							// The player's animator.
	protected Rigidbody           rbody;						// The player's rigidbody.

	void Awake () {
		// Setting up the references.
		behaviourManager = GetComponent<BasicBehaviour> ();
		behaviourCode = GetType ().GetHashCode ();
		camScript = behaviourManager.playerCamera.GetComponent<ThirdPersonOrbitCam> ();
		anim = GetComponent<Animator> ();
		rbody = GetComponent<Rigidbody> ();
		canSprint = true;
	}

	// Runs from the manager's FixedUpdate while this behaviour is the registered one.
	public virtual void LocalFixedUpdate () {
	}
}
