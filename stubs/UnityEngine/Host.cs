// The host's side of the engine stand-in (what Unity itself would do): register and load scenes,
// step frames, press keys, move and use the pointer, start clean. The game's code never calls it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandIn
{
    public static class Host
    {
        /// <summary>Every Debug message, URL opened, quit, ad and analytics call, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Exceptions thrown by scripts the engine called (Unity logs them and goes on).</summary>
        public static readonly List<string> Errors = new List<string>();

        internal static void Write(string message, bool error = false)
        {
            Log.Add(message);
            if (error) Errors.Add(message);
            Console.WriteLine(message);
        }

        /// <summary>How many logged lines contain the text.</summary>
        public static int Logged(string text) => Log.Count(line => line.Contains(text));

        /// <summary>Destroys everything, forgets the scene list and starts time, input, logs and ads
        /// afresh; saved data goes to dataFolder (a new empty folder when none is given).</summary>
        public static void Reset(string dataFolder = null)
        {
            Engine.Reset();
            UnityEngine.Input.Reset();
            AudioListener.volume = 1;
            Log.Clear();
            Errors.Clear();
            Application.dataPath = dataFolder ?? Path.Combine(Path.GetTempPath(), "unity-standin", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.dataPath);
            PlayerPrefs.Unload();
            ConsoliAds.Reset();
        }

        /// <summary>Adds a scene to the build list; build creates its objects and sets their fields.</summary>
        public static void RegisterScene(string name, Action build) => Engine.scenes.Add((name, build));

        /// <summary>Loads a registered scene now, as the player does at launch.</summary>
        public static void LoadScene(string name) => Engine.LoadNow(Engine.SceneIndex(name));

        /// <summary>Builds objects as a scene load does: Awake and OnEnable run after build returns.</summary>
        public static void Build(Action build) => Engine.Build(build);

        public static void Frame(float deltaTime = 0.02f) => Engine.Frame(deltaTime);

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / deltaTime)); i > 0; i--) Engine.Frame(deltaTime);
        }

        public static void Press(KeyCode key)
        {
            if (UnityEngine.Input.held.Add(key)) UnityEngine.Input.pressed.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (UnityEngine.Input.held.Remove(key)) UnityEngine.Input.released.Add(key);
        }

        public static void SetPointer(Vector3 position) => UnityEngine.Input.mousePosition = position;

        /// <summary>The camera has rendered: its scripts get OnRenderImage(source, destination).</summary>
        public static void Render(Camera camera, RenderTexture source, RenderTexture destination)
        {
            foreach (var mb in camera.go.components.OfType<MonoBehaviour>().ToArray())
                if (mb.live) Engine.CallWith(mb, "OnRenderImage", source, destination);
        }

        /// <summary>Delivers a pointer event to an active object's enabled handlers for it.</summary>
        public static void Pointer(GameObject target, EventTriggerType type, PointerEventData data)
        {
            if (!target.activeInHierarchy) return;
            foreach (var c in target.components.ToArray())
            {
                if (c.destroyed || c is Behaviour b && !b.enabled) continue;
                switch (type)
                {
                    case EventTriggerType.PointerEnter: (c as IPointerEnterHandler)?.OnPointerEnter(data); break;
                    case EventTriggerType.PointerExit: (c as IPointerExitHandler)?.OnPointerExit(data); break;
                    case EventTriggerType.PointerDown: (c as IPointerDownHandler)?.OnPointerDown(data); break;
                    case EventTriggerType.PointerClick: (c as IPointerClickHandler)?.OnPointerClick(data); break;
                    case EventTriggerType.BeginDrag: (c as IBeginDragHandler)?.OnBeginDrag(data); break;
                    case EventTriggerType.Drag: (c as IDragHandler)?.OnDrag(data); break;
                    case EventTriggerType.EndDrag: (c as IEndDragHandler)?.OnEndDrag(data); break;
                    case EventTriggerType.Drop: (c as IDropHandler)?.OnDrop(data); break;
                }
            }
        }
    }
}
