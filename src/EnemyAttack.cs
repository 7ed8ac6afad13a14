using UnityEngine;

/// <summary>
/// The boss's attack. HitDetect only disables it when the boss dies.
/// </summary>
public class EnemyAttack : MonoBehaviour
{
}
