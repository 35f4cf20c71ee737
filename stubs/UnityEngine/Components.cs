// Stand-in for Unity's UnityEngine components and assets: they keep their settings and play or draw nothing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animation : Behaviour
    {
        public void Play(string animation) { }
        public void Stop() { }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class Collider2D : Behaviour { }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public static class Input
    {
        // Set by the host to stand for the pointer.
        public static Vector3 mousePosition { get; set; }
    }

    public static class RectTransformUtility
    {
        // No camera projection: the local point is the screen point less the rectangle's position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            var p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }
}
