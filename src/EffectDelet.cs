/*
 * Removes its own GameObject when destroying is called.
 */
using UnityEngine;

public class EffectDelet : MonoBehaviour
{
    public void destroying()
    {
        Destroy(gameObject);
    }
}
