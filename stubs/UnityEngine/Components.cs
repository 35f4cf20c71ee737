// Stand-in for Unity's UnityEngine components and assets: they keep their settings and play or draw nothing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animation : Behaviour
    {
        // Not Unity API: the clip last played and not stopped, for a host to show.
        public string Playing { get; private set; }
        public void Play(string animation) => Playing = animation;
        public void Stop() => Playing = null;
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
