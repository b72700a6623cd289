public class MiniGameAnimTriggerByWave : UnityEngine.MonoBehaviour
{
}
