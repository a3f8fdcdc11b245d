// Stands in for the Unity engine: math, physics, camera, sound, UI, pointer events and scenes, plain,
// with only what the game's scripts, the other stand-ins and the example call.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal N.Vector3 n => new N.Vector3(x, y, z);
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => n.Length();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Quaternion
    {
        N.Quaternion q;
        public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle * MathF.PI / 180) };
        public static Quaternion Inverse(Quaternion r) => new Quaternion { q = N.Quaternion.Inverse(r.q) };
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            N.Vector3 t = N.Vector3.Transform(v.n, r.q);
            return new Vector3(t.X, t.Y, t.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public Vector3 velocity;
        /// <summary>
        /// Changes velocity at once and ignores both the mode and isKinematic. Unity applies a
        /// force at the next physics step and not to a kinematic body.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Camera : Component
    {
        public static Camera main =>
            Host.All().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => PlayOneShot(clip);
        /// <summary>
        /// Only logs "Sound: " and the clip's name, which the tests read, while Unity plays the
        /// audio.
        /// </summary>
        public void PlayOneShot(AudioClip sound) => Debug.Log("Sound: " + sound?.name);
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
        public GameObject[] GetRootGameObjects() => Host.objects.ToArray();
    }

    public static class SceneManager
    {
        /// <summary>The scenes in build order, which the host sets, as Unity's build settings do.</summary>
        public static string[] scenesInBuild = new string[0];
        public static event Action<Scene> sceneLoaded;
        static Scene current;

        public static Scene GetActiveScene() => current;
        /// <summary>
        /// Loads at once and returns nothing, unlike Unity, which loads over later frames and
        /// returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string name) => LoadScene(Array.IndexOf(scenesInBuild, name));

        /// <summary>Ends the scene's objects, then the host builds the new scene and it wakes.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject g in Host.objects.ToList()) Object.Destroy(g);
            current = new Scene { name = scenesInBuild[index], buildIndex = index };
            Host.loading = true;
            try { sceneLoaded?.Invoke(current); }
            finally { Host.loading = false; }
            foreach (GameObject g in Host.objects.ToList()) Host.Refresh(g);
        }
    }
}
