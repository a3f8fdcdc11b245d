using UnityEngine;

public class LevelsController : MonoBehaviour
{
    public static bool isGameOver;
}
