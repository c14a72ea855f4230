// The host's prefab builder: it makes the objects that a prefab or scene would hold, with their inspector fields.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class Prefabs
    {
        /// <summary>
        /// An object holding T, with a new child for each null component or GameObject field of T (and of the
        /// game's scripts those children hold), named as the field, as the prefab would have them.
        /// </summary>
        public static GameObject Build<T>(string name = null, Transform parent = null) where T : Component
        {
            return Build(typeof(T), name, parent).gameObject;
        }

        public static Component Build(Type type, string name, Transform parent, int depth = 0)
        {
            var go = new GameObject(name ?? type.Name);
            if (parent != null) go.transform.SetParent(parent, false);
            var c = go.AddComponent(type);
            Fill(c, depth);
            return c;
        }

        public static void Fill(Component c, int depth = 0)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (f.GetValue(c) is UnityEngine.Object o && o) continue;
                    if (f.FieldType == typeof(GameObject))
                        f.SetValue(c, Child(c.transform, f.Name));
                    else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                    {
                        if (f.FieldType == typeof(Transform) || f.FieldType == typeof(RectTransform))
                            f.SetValue(c, Child(c.transform, f.Name).transform);
                        else if (depth < 3)
                            f.SetValue(c, Build(f.FieldType, f.Name, c.transform, depth + 1));
                    }
                }
            }
        }

        /// <summary>Fills the fields deeper than Build goes: every script under root, until no new one appears.</summary>
        public static void FillAll(GameObject root)
        {
            for (int count = 0; count != root.GetComponentsInChildren<MonoBehaviour>(true).Length;)
            {
                var all = root.GetComponentsInChildren<MonoBehaviour>(true);
                count = all.Length;
                foreach (var c in all) Fill(c);
            }
        }

        public static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>The button wiring a prefab has: the button at the path calls the handler.</summary>
        public static Button Wire(GameObject root, string path, UnityAction handler)
        {
            var t = path.Length == 0 ? root.transform : root.transform.Find(path);
            if (t == null) throw new ArgumentException("no object " + path + " under " + root.name);
            var b = t.GetComponent<Button>() ?? t.gameObject.AddComponent<Button>();
            b.onClick.AddListener(handler);
            return b;
        }

        /// <summary>Sets a text, for the labels a prefab holds.</summary>
        public static void Label(GameObject root, string path, string text)
        {
            var t = root.transform.Find(path);
            (t.GetComponent<Text>() ?? t.gameObject.AddComponent<Text>()).text = text;
        }
    }
}
