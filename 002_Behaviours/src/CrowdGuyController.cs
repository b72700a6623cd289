public class CrowdGuyController : UnityEngine.MonoBehaviour
{
}
