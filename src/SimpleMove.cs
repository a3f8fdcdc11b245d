/*
 * Tweens this RectTransform to finalPosition whenever it is enabled. On disable it returns to the
 * position recorded in Awake, so each enable replays the move.
 */
using UnityEngine;

public class SimpleMove : LeanTween
{

    [HideInInspector]
    public RectTransform Panel;
    public Vector3 finalPosition;
    public float time;
    public LeanTweenType easeType;

    private Vector3 startPosition;

    void Awake()
    {
        Panel = gameObject.GetComponent<RectTransform>();
        startPosition = transform.position;
    }

    void OnEnable()
    {
        // The delay equals the duration: with time 0.5 the move starts at 0.5 s and ends at 1 s.
        LeanTween.move(Panel, finalPosition, time).setEase(easeType).setDelay(time);
    }

    void OnDisable()
    {
        transform.position = startPosition;
    }
}
