// Stand-in for the TexturePacker animation plug-in's TexturePackerFrameEvent: while enabled, sends a message to its object's
// scripts when the object's TexturePackerAnimation shows a given frame; with no sheet no frame is shown, so it sends none.
using UnityEngine;

public class TexturePackerFrameEvent : MonoBehaviour
{
}
