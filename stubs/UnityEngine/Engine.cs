// Stands in for the Unity engine: the frame loop, messages, coroutines, input, rays, the GUI and
// level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the loaded scene frame by frame; the host loads scenes and passes on clicks and
    /// contacts through its calls.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<KeyValuePair<IEnumerator, double>> coroutines = new List<KeyValuePair<IEnumerator, double>>();
        private static readonly List<Tuple<GameObject, GameObject, string>> contacts = new List<Tuple<GameObject, GameObject, string>>();
        private static GameObject hovered;

        /// <summary>
        /// The host's part: makes the objects of the scene with that name, or none.
        /// </summary>
        public static Action<string> BuildScene;

        /// <summary>
        /// The objects go, the scene is built, then each of its behaviours gets Awake.
        /// </summary>
        public static void LoadScene(string name)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            coroutines.Clear();
            hovered = null;
            BuildScene?.Invoke(name);
            objects.ToList().ForEach(o => Send(o, "Awake"));
        }

        /// <summary>
        /// One frame of 0.02 s: Start, contacts, Update, coroutines, bodies, mouse-over, OnGUI
        /// (a pass with the click, then the pass that is drawn) and a pending level load.
        /// </summary>
        public static void Frame()
        {
            Time.now += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Invoke(behaviour, "Start");
            }
            foreach (Tuple<GameObject, GameObject, string> contact in contacts)
            {
                Send(contact.Item1, contact.Item3, Other(contact.Item2, contact.Item3));
                Send(contact.Item2, contact.Item3, Other(contact.Item1, contact.Item3));
            }
            contacts.Clear();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Invoke(behaviour, "Update");
            }
            foreach (KeyValuePair<IEnumerator, double> routine in coroutines.Where(r => r.Value <= Time.now + 1e-4).ToList())
            {
                coroutines.Remove(routine);
                Advance(routine.Key);
            }
            foreach (Rigidbody body in objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            CheckMouseOver();
            if (Input.clicked)
            {
                DrawGui(true);
            }
            DrawGui(false);
            Input.clicked = false;
            string level = Application.levelToLoad;
            Application.levelToLoad = null;
            if (level != null)
            {
                LoadScene(level);
            }
        }

        /// <summary>
        /// Turns the main camera to the target and rests the mouse at the centre of the screen.
        /// </summary>
        public static void Look(GameObject target)
        {
            Camera camera = Camera.main ?? throw new InvalidOperationException("no camera tagged MainCamera");
            camera.transform.LookAt(target.transform);
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }

        public static void Click(GameObject target)
        {
            Look(target);
            Input.clicked = true;
            Frame();
        }

        /// <summary>
        /// Clicks the middle of the button that the last frame drew with that text or texture
        /// name, for one frame; false when there is none.
        /// </summary>
        public static bool ClickGui(string label)
        {
            Tuple<string, string, Rect> button = GUI.drawn.Find(d => d.Item1 == "button" && d.Item2 == label);
            if (button == null)
            {
                return false;
            }
            Rect rect = button.Item3;
            Input.mousePosition = new Vector3(rect.x + rect.width / 2f, Screen.height - (rect.y + rect.height / 2f), 0f);
            Input.clicked = true;
            Frame();
            return true;
        }

        /// <summary>
        /// A contact for one frame; message is OnTriggerEnter, OnCollisionStay and the like, and
        /// each object is given the other.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, string message)
        {
            contacts.Add(Tuple.Create(a, b, message));
            Frame();
        }

        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Invoke(behaviour, message, args);
            }
        }

        private static MonoBehaviour[] Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        private static object Other(GameObject other, string message)
        {
            return message.StartsWith("OnTrigger") ? (object)other.GetComponent<Collider>() : new Collision(other);
        }

        private static void Invoke(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            try
            {
                if (method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args) is IEnumerator routine)
                {
                    Advance(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + " in " + behaviour.GetType().Name + "." + message + ": " + e.InnerException.Message);
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield; a WaitForSeconds resumes it once that much frame
        /// time has passed.
        /// </summary>
        private static void Advance(IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    double wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0.0;
                    coroutines.Add(new KeyValuePair<IEnumerator, double>(routine, Time.now + wait));
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + " in a coroutine: " + e.Message);
            }
        }

        /// <summary>
        /// OnMouseExit goes to the object that was under the mouse and OnMouseEnter to the new one.
        /// </summary>
        private static void CheckMouseOver()
        {
            Camera camera = Camera.main;
            GameObject over = null;
            if (camera && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.PositiveInfinity))
            {
                over = hit.transform.gameObject;
            }
            if (over != hovered)
            {
                if (hovered)
                {
                    Send(hovered, "OnMouseExit");
                }
                if (over)
                {
                    Send(over, "OnMouseEnter");
                }
                hovered = over;
            }
        }

        private static void DrawGui(bool withClick)
        {
            GUI.drawn.Clear();
            GUI.clicked = withClick;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Invoke(behaviour, "OnGUI");
            }
            GUI.clicked = false;
        }
    }

    /// <summary>
    /// Level loading and quitting.
    /// </summary>
    public static class Application
    {
        internal static string levelToLoad;
        internal static bool quit;

        /// <summary>
        /// Loads the scene at the end of the frame; static fields stay.
        /// </summary>
        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        public static void Quit()
        {
            Console.WriteLine("Application quits");
            quit = true;
        }
    }

    /// <summary>
    /// Frame time: each frame is 0.02 s.
    /// </summary>
    public static class Time
    {
        internal static double now;

        public static float deltaTime => 0.02f;
    }

    /// <summary>
    /// The screen, 1280 x 720 pixels.
    /// </summary>
    public static class Screen
    {
        public static int width => 1280;

        public static int height => 720;
    }

    /// <summary>
    /// The mouse: where it rests, from the bottom left, and whether this frame has a click.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool clicked;

        public static bool GetButtonDown(string buttonName)
        {
            return clicked && buttonName == "Fire1";
        }
    }

    /// <summary>
    /// Rays against the colliders of the scene.
    /// </summary>
    public static class Physics
    {
        /// <summary>
        /// The nearest collider that the ray meets within maxDistance, leaving out one that the
        /// ray starts inside.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float nearest = maxDistance;
            foreach (GameObject o in Engine.objects.Where(o => o.GetComponent<Collider>() != null))
            {
                Vector3 scale = o.transform.localScale;
                float radius = Math.Max(scale.x, Math.Max(scale.y, scale.z)) / 2f;
                Vector3 toCentre = o.transform.position - ray.origin;
                float centreSquared = Vector3.Dot(toCentre, toCentre);
                float along = Vector3.Dot(toCentre, ray.direction);
                float apart = centreSquared - along * along;
                if (centreSquared <= radius * radius || apart > radius * radius)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(radius * radius - apart);
                if (distance >= 0f && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.transform = o.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    /// <summary>
    /// Logging; errors are printed.
    /// </summary>
    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Immediate-mode GUI; what each pass draws is recorded, and a button is true when the
    /// pass's click falls inside it.
    /// </summary>
    public static class GUI
    {
        public static GUISkin skin;
        internal static readonly List<Tuple<string, string, Rect>> drawn = new List<Tuple<string, string, Rect>>();
        internal static bool clicked;

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0f)
        {
            drawn.Add(Tuple.Create("texture", Object.NameOf(image), position));
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add(Tuple.Create("button", text, position));
            return clicked && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        }

        public static bool Button(Rect position, Texture image)
        {
            return Button(position, Object.NameOf(image));
        }
    }

    /// <summary>
    /// Yielded by a coroutine to wait that many seconds of frame time.
    /// </summary>
    [Serializable]
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
