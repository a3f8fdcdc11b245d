using UnityEngine;

public class BreakableObject : MonoBehaviour
{
    [SerializeField]
    private float health = 10;

    /// <summary>
    /// The glass breaks and is gone once no health is left.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        health -= damage;
        if (health <= 0)
        {
            Debug.Log(gameObject.name + " breaks");
            Destroy(gameObject);
        }
    }
}
