using UnityEngine;

/// <summary>
/// The player's effects. GamePlay and HitDetect only enable and disable it.
/// </summary>
public class EffectController : MonoBehaviour {
}
