using UnityEngine;

/// <summary>
/// The boss's movement. HitDetect only disables it when the boss dies.
/// </summary>
public class EnemyAI : MonoBehaviour
{
}
