public class EPDropParticlesBehaviour : UnityEngine.MonoBehaviour
{
}
