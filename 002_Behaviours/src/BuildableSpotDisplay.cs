public class BuildableSpotDisplay : UnityEngine.MonoBehaviour
{
}
