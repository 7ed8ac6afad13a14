using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's behaviour manager. Behaviours subscribe to it, and the one registered now takes
/// over: its LocalFixedUpdate runs from the manager's FixedUpdate.
/// </summary>
public class BasicBehaviour : MonoBehaviour {

	public Transform playerCamera;								// Camera that the behaviours read their heading from.
	private List<GenericBehaviour> behaviours = new List<GenericBehaviour>();	// Subscribed behaviours.
	private int currentBehaviour;							// Code of the registered behaviour, 0 for none.
	private Vector3 lastDirection;							// Last direction the player faced.

	void FixedUpdate () {
		foreach (GenericBehaviour behaviour in behaviours) {
			if (behaviour.enabled && behaviour.behaviourCode == currentBehaviour) {
				behaviour.LocalFixedUpdate ();
			}
		}
	}

	public void SubscribeBehaviour (GenericBehaviour behaviour) {
		behaviours.Add (behaviour);
	}

	public void RegisterBehaviour (int behaviourCode) {
		currentBehaviour = behaviourCode;
	}

	public void UnregisterBehaviour (int behaviourCode) {
		if (currentBehaviour == behaviourCode) {
			currentBehaviour = 0;
		}
	}

	public bool IsCurrentBehaviour (int behaviourCode) {
		return currentBehaviour == behaviourCode;
	}

	public void SetLastDirection (Vector3 direction) {
		lastDirection = direction;
	}
}
