/// <summary>
/// The player's flight. GamePlay and HitDetect only enable and disable it.
/// </summary>
public class FlyBehaviour : GenericBehaviour {
}
