/*
 * Trigger zone that, on the player's first entry, passes its message to the ControlsTutorial on
 * its parent and starts the fade in. On exit it starts the fade out and destroys itself.
 */
using UnityEngine;

public class HintManagement : MonoBehaviour
{
	public string message = string.Empty;

	private GameObject player;
	private bool used;
	private ControlsTutorial manager;
	
	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		manager = transform.parent.GetComponent<ControlsTutorial>();
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == player && !used)
		{
			manager.setShowMsg(true);
			manager.setMessage(message);
			used = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject == player)
		{
			manager.setShowMsg(false);
			Destroy(gameObject);
		}
	}
}
