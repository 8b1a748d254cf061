// Plain stand-ins for the hosts, only the members used: the game's MenuManager, BepInEx 5, HarmonyX's
// PatchAll(Type) (Lib.Harmony lacks it) and the Unity engine with its UI and TextMeshPro.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public GameObject menuNotification;
    public TextMeshProUGUI menuNotificationText, menuNotificationButtonText;

    // Builds the notification as the game's scene holds it.
    void Awake()
    {
        menuNotification = new GameObject();
        menuNotificationText = menuNotification.AddComponent<TextMeshProUGUI>();
        var button = new GameObject();
        button.transform.SetParent(menuNotification.transform);
        button.AddComponent<Button>();
        menuNotificationButtonText = button.AddComponent<TextMeshProUGUI>();
    }

    public void Start()
    {
        menuNotification.SetActive(false);
    }
}

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
        }
    }

    public class BaseUnityPlugin : MonoBehaviour;

    public class PluginInfo;
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        // Loaded plugins by GUID, filled by the host.
        public static Dictionary<string, PluginInfo> PluginInfos = new();
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new(sourceName);
    }

    public class ManualLogSource(string sourceName)
    {
        public void LogInfo(object data) => Console.WriteLine($"[Info:{sourceName}] {data}");
    }
}

namespace HarmonyLib
{
    public static class HarmonyExtensions
    {
        // Applies the patch methods declared in one class.
        public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
    }
}

namespace UnityEngine
{
    public class Object
    {
        // Newest last, for FindObjectOfType.
        internal static readonly List<Object> live = new();

        public Object() => live.Add(this);

        public static T FindObjectOfType<T>() where T : Object => live.OfType<T>().LastOrDefault();

        // Copies the components alone; the plugin places the copy.
        public static GameObject Instantiate(GameObject original)
        {
            // Unlike Unity, the copy gets a fresh transform and no children, and no Awake runs on
            // its components.
            var copy = new GameObject();
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public readonly Transform transform = new();
        /// <summary>
        /// A new object starts inactive here, while Unity's starts active; SetActive only sets this
        /// flag and calls no OnEnable.
        /// </summary>
        public bool activeSelf;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // As the engine does.
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are included here, whereas Unity skips them unless includeInactive is
        /// true.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(live.OfType<GameObject>().Where(child => child.transform.parent == transform).SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component;

    public class Transform
    {
        internal Transform parent;
        public Vector3 position, localScale;

        public void SetParent(Transform parent) => this.parent = parent;
    }

    public struct Vector3(float x, float y, float z)
    {
        public float x = x, y = y, z = z;
    }

    public static class Application
    {
        // Recorded for the example and the tests.
        public static bool quitAsked;
        public static string openedURL;

        public static void Quit() => quitAsked = true;

        public static void OpenURL(string url) => openedURL = url;
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick;

        // A struct: a copied button keeps its listeners, then goes its own way.
        public struct ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;

        public void SetText(string value) => text = value;
    }
}
