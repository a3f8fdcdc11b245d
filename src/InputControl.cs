using UnityEngine;

/// <summary>
/// The player's controls; game over turns it off.
/// </summary>
public class InputControl : MonoBehaviour
{
}
