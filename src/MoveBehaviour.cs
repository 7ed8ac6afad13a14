/// <summary>
/// The player's ground movement. GamePlay and HitDetect only enable and disable it.
/// </summary>
public class MoveBehaviour : GenericBehaviour {
}
