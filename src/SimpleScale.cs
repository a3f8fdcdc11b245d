using UnityEngine;

public class SimpleScale : MonoBehaviour
{

    [HideInInspector]
    public RectTransform Panel;              //the panel we want to animate
    public Vector3 finalSize;                //the size we want to animate to
    public float time;                       //time for scaling animation
    public LeanTweenType easeType;           //ease type for animation

    /// <summary>
    /// Scales toward finalSize and back in an endless ping-pong loop, starting again on each
    /// enable.
    /// </summary>
    void OnEnable()
    {
        Panel = gameObject.GetComponent<RectTransform>();
        LeanTween.cancel(gameObject);


        LeanTween.scale(Panel, finalSize, time).setEase(easeType).setLoopPingPong();
    }
}
