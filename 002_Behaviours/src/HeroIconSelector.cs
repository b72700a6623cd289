public class HeroIconSelector : UnityEngine.MonoBehaviour
{
}
