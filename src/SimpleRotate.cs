/*
 * Swings this object 90° about the up axis and back in a continuous ping-pong loop.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
    [HideInInspector]
    public GameObject Panel;
    public float time = 2f;
    public LeanTweenType easeType = LeanTweenType.easeOutElastic;


    void OnEnable()
    {
        Panel = gameObject;
        // Clears earlier tweens so re-enabling does not stack rotations.
        LeanTween.cancel(Panel);

        LeanTween.rotateAround(Panel, Vector3.up, 90, time).setEase(easeType).setLoopPingPong();

    }

}
