/*
 * Base for skill-area markers: subclasses draw in Show, and Hide destroys the whole object after a
 * delay given in seconds.
 */
using UnityEngine;

public abstract class ScopeVisualizer : MonoBehaviour 
{
    public abstract void Show();

    public void Hide(float delay)
    {
        Object.Destroy(this.gameObject, delay);
    }
}
