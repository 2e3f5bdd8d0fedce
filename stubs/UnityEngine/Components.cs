// Stands in for the Unity engine: assets, the built-in components and the camera.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An image asset, known by its name.
    /// </summary>
    [Serializable]
    public class Texture : Object
    {
    }

    /// <summary>
    /// A sound asset, known by its name.
    /// </summary>
    [Serializable]
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A GUI look asset, known by its name.
    /// </summary>
    [Serializable]
    public class GUISkin : Object
    {
    }

    /// <summary>
    /// Colour and texture of a surface.
    /// </summary>
    [Serializable]
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    /// <summary>
    /// Draws an object with its own material.
    /// </summary>
    [Serializable]
    public class Renderer : Component
    {
        private Material own;

        public Material material => this.own ?? (this.own = new Material());
    }

    /// <summary>
    /// A body that moves by its velocity each frame; no gravity, no collisions.
    /// </summary>
    [Serializable]
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            this.velocity += force * (Time.deltaTime / this.mass);
        }
    }

    /// <summary>
    /// What rays meet: a sphere of half the largest scale at the object's position.
    /// </summary>
    [Serializable]
    public class Collider : Component
    {
    }

    /// <summary>
    /// The other object of a collision contact.
    /// </summary>
    [Serializable]
    public class Collision
    {
        public GameObject gameObject;
        public Transform transform;

        internal Collision(GameObject other)
        {
            this.gameObject = other;
            this.transform = other.transform;
        }
    }

    /// <summary>
    /// Plays one clip at a time by name; clip is the default one.
    /// </summary>
    [Serializable]
    public class Animation : Component
    {
        public string clip;
        internal string playing;

        public void Play()
        {
            this.playing = this.clip;
        }

        public void Play(string animation)
        {
            this.playing = animation;
        }

        public void Stop()
        {
            this.playing = null;
        }

        public bool IsPlaying(string name)
        {
            return name != null && this.playing == name;
        }
    }

    /// <summary>
    /// Plays sounds; each is printed as a line naming the clip.
    /// </summary>
    [Serializable]
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine(this.name + " plays " + NameOf(clip));
        }

        public void Play()
        {
            Console.WriteLine(this.name + " plays " + NameOf(this.clip));
        }

        public void Stop()
        {
            Console.WriteLine(this.name + " stops " + NameOf(this.clip));
        }
    }

    /// <summary>
    /// A view with a 60 degree field of view onto the 1280 x 720 screen.
    /// </summary>
    [Serializable]
    public class Camera : Component
    {
        /// <summary>
        /// The camera of the object tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float perPixel = (float)Math.Tan(Math.PI / 6.0) / (Screen.height / 2f);
            Vector3 view = new Vector3((position.x - Screen.width / 2f) * perPixel, (position.y - Screen.height / 2f) * perPixel, 1f);
            return new Ray(this.transform.position, Quaternion.Rotate(this.transform.rotation, view));
        }
    }
}
