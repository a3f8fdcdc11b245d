using UnityEngine;

public class SimpleFade : MonoBehaviour
{

    [HideInInspector]
    public RectTransform Panel;      //the panel we want to animate
    public float alphaSizeFrom;              //the alpha size we want to go from
    public float alphaSizeTo = 1f;           //the alpha size we want to go to
    public float time = 2f;           //time for fade animation
    public LeanTweenType easeType;    //ease type for animation

    void Awake()
    {
    }

    /// <summary>
    /// The fade restarts from alphaSizeFrom every time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        Panel = gameObject.GetComponent<RectTransform>();

        LeanTween.alpha(Panel, alphaSizeTo, time).setFrom(alphaSizeFrom).setDelay(0).setEase(easeType);
    }
}
