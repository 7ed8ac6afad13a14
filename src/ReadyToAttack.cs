using UnityEngine;

/// <summary>
/// The boss's wind-up before an attack. HitDetect only disables it when the boss dies.
/// </summary>
public class ReadyToAttack : MonoBehaviour
{
}
