using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public GameObject playerObj;
}
