// Stands in for the Unity engine: camera, sprites, 2D colliders, audio and Resources. Nothing is
// rendered and no sound is made.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Maps screen pixels 1:1 to world units, origin bottom-left; the host sets the screen size.
    public class Camera : Behaviour
    {
        public int pixelWidth, pixelHeight;

        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = position };
        }
    }

    public class Sprite : Object
    {
        internal float width, height;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;

        public Bounds bounds => new Bounds
        {
            size = sprite == null ? new Vector3() : new Vector3(sprite.width * transform.localScale.x, sprite.height * transform.localScale.y, 0)
        };
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    // No physics simulation: forces are not applied.
    public class Rigidbody2D : Component
    {
        public void AddForce(Vector2 force)
        {
        }
    }

    public static class Physics2D
    {
        // The first enabled circle of an active object that meets the given circle.
        public static Collider2D OverlapCircle(Vector2 point, float radius)
        {
            return Object.FindObjectsOfType<CircleCollider2D>().FirstOrDefault(collider =>
            {
                var transform = collider.transform;
                float reach = collider.radius * Math.Max(transform.localScale.x, transform.localScale.y) + radius;
                float dx = transform.position.x - point.x, dy = transform.position.y - point.y;
                return collider.enabled && dx * dx + dy * dy <= reach * reach;
            });
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    // No sound device: each clip that starts is written as one line to standard output.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        bool paused;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + clip?.name);
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = paused = false;
        }
    }

    // Reads the files of src/Resources, copied beside the build output. Null where there is none.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string extension = typeof(T) == typeof(Sprite) ? ".png" : typeof(T) == typeof(AudioClip) ? ".wav" : ".controller";
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
            if (!File.Exists(file))
            {
                return null;
            }
            byte[] data = File.ReadAllBytes(file);
            Object loaded;
            if (typeof(T) == typeof(Sprite))
            {
                // PNG header: width and height, big-endian, at bytes 16 and 20; 100 pixels a unit.
                loaded = new Sprite { width = BigEndian(data, 16) / 100f, height = BigEndian(data, 20) / 100f };
            }
            else if (typeof(T) == typeof(AudioClip))
            {
                // Canonical WAV header: bytes per second at 28, the data's size at 40.
                loaded = new AudioClip { length = BitConverter.ToInt32(data, 40) / (float)BitConverter.ToInt32(data, 28) };
            }
            else
            {
                // A blank controller holds one empty clip.
                loaded = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip() } };
            }
            loaded.name = path;
            return (T)loaded;
        }

        static int BigEndian(byte[] data, int offset)
        {
            return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
        }
    }
}
