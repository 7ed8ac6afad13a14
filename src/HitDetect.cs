/*
 * Tracks an enemy's health and handles hits. Health starts from the stored EnemyHealth, and each
 * collision with an object named LeftHand, RightHand or RightLeg costs one point and updates the
 * boss bar. At zero, the enemy plays its death and disables its own scripts, the player's controls
 * are switched off, citizens are frozen, the next level is unlocked and the complete panel is
 * shown. Update enables the two assigned capsule colliders only while the Punch state plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitDetect : MonoBehaviour {


    public float Health;

    public Animator anim;

    public CapsuleCollider Left;
    public CapsuleCollider Right;


    public AudioClip clip;

    public Image HealthBar;
    
   void Start()
    {
        // The starting value is also the divisor for the bar fill later, so both come from the
        // same stored EnemyHealth.
        Health = PlayerPrefs.GetFloat("EnemyHealth");
        anim = GetComponent<Animator>();
        HealthBar = GameObject.FindGameObjectWithTag("Boss").GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
	
            // Checked on animator layer 0 each frame, so the colliders are on only while Punch is
            // the current state.
            if(anim.GetCurrentAnimatorStateInfo(0).IsName("Punch"))
            {
                Left.enabled = true;
                Right.enabled = true;
            }
            else
            {
                Left.enabled = false;
                Right.enabled = false;   
            }
	}


    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.name == "LeftHand" || col.gameObject.name == "RightHand" || col.gameObject.name == "RightLeg")
        {
            GetComponent<Animator>().SetTrigger("Attack");
            GetComponent<AudioSource>().PlayOneShot(clip);
            Health--;
            // For EnemyHealth 8, a third hit leaves 5 and a fill of 5/8 = 0.625.
            HealthBar.fillAmount = Health/(PlayerPrefs.GetFloat("EnemyHealth"));
        }

        // This is checked after every collision, so the death steps follow at once on the hit that
        // takes Health to zero.
        if(Health <= 0)
        {
            GetComponent<Animator>().SetTrigger("Die");
            GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<EnemyAttack>().enabled = false;
            GetComponent<EnemyAI>().enabled = false;
            GetComponent<HitDetect>().enabled = false;
            GetComponent<ReadyToAttack>().enabled = false;
            Destroy(gameObject, 10);

            GameObject.FindGameObjectWithTag("Player").GetComponent<FlyBehaviour>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<BasicBehaviour>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<MoveBehaviour>().enabled = false;

            GameObject.FindGameObjectWithTag("Player").GetComponent<EffectController>().enabled = false;

            StopAllCoroutines();

            foreach(GameObject civ in GameObject.FindGameObjectsWithTag("Citizen"))
            {
                civ.GetComponent<Animator>().enabled = false;
                civ.transform.FindChild("Blood").gameObject.SetActive(false);
            }

            if (GameObject.FindGameObjectWithTag("UI"))
            {
                GameObject.FindGameObjectWithTag("UI").SetActive(false);
            }

            // Writes to the key "Level" followed by the next number, so at level 3 the key is
            // "Level4" with the value "unlocked". This key is separate from the "Level" key that
            // GamePlay reads.
            PlayerPrefs.SetString("Level" + (int.Parse(PlayerPrefs.GetString("Level")) + 1), "unlocked");

            GameObject.FindGameObjectWithTag("Finish").transform.FindChild("Complete").gameObject.SetActive(true);
        }
    }
}
