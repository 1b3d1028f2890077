/*
 * Broadcasts how far the camera moved on x since its last change, computed as old minus new.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxCamera : MonoBehaviour
{
    public delegate void ParallaxCameraDelegate(float deltaMovement);
    public ParallaxCameraDelegate onCameraTranslate;

    float oldPosition;
    void Start()
    {
        oldPosition = transform.position.x;
    }
    void Update()
    {
        if (transform.position.x != oldPosition)
        {
            if (onCameraTranslate != null)
            {
                // Moving from x 10 to x 12 gives a delta of -2.
                float delta = oldPosition - transform.position.x;
                onCameraTranslate(delta);
            }

            // This is updated even when there are no subscribers.
            oldPosition = transform.position.x;
        }
    }
}
