/*
 * Stores, each frame, the angle in degrees from 0 to 180 between this object's forward axis and
 * the direction to A.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    public GameObject A;
    public float angle;

    private void Start()
    {
        
    }

    private void Update()
    {
        Vector3 directionVector = A.transform.position - transform.position;
        angle = Vector3.Angle(transform.forward, directionVector);
    }
}
