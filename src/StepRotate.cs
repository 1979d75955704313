/*
 * Rotates clockwise by step degrees every rate seconds while enabled, so it ticks rather than
 * turning smoothly.
 */
using UnityEngine;

public class StepRotate : MonoBehaviour
{

    public float rate = .1f;
    public float step = 30;

    void OnEnable()
    {
        InvokeRepeating("RotateStep", 0, rate);
    }

    void OnDisable()
    {
        CancelInvoke("RotateStep");
    }

    private void RotateStep()
    {
        transform.Rotate(0, 0, -step);
    }
}
