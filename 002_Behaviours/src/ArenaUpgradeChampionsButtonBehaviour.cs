public class ArenaUpgradeChampionsButtonBehaviour : UnityEngine.MonoBehaviour
{
}
