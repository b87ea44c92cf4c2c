// Builds the objects the Unity scenes and prefabs would hold: named nodes, UI texts and buttons wired as the inspector wires them.
using System;
using System.Reflection;
using Google2u;
using UnityEngine;
using UnityEngine.UI;

static class Make
{
    /// <summary>
    /// Creates the object with all listed component types at once. Without a parent it stays at the
    /// scene root.
    /// </summary>
    public static GameObject Node(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Node gets a RectTransform, so transform returns that RectTransform and the cast holds. Size
    /// defaults to 100 by 100.
    /// </summary>
    public static GameObject UI(string name, Transform parent, float width = 100, float height = 100)
    {
        var go = Node(name, parent, typeof(RectTransform));
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Returns the added component, not its GameObject. The node always carries a RectTransform.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Node(name, parent, typeof(RectTransform)).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The label text stays empty. The string table row id is stored on a StaticTextStringTable
    /// added beside the Text.
    /// </summary>
    public static Text Title(string name, Transform parent, StringTable.rowIds id)
    {
        var label = Label(name, parent);
        label.gameObject.AddComponent<StaticTextStringTable>().stringTableIndex = id;
        return label;
    }

    /// <summary>
    /// Builds a 100 by 100 UI node with a Button, then hands it to Wire.
    /// </summary>
    public static Button Button(string name, Transform parent, UnityEngine.Object target = null, string method = null)
    {
        return Wire(UI(name, parent).AddComponent<Button>(), target, method);
    }

    /// <summary>
    /// Every button gets an Image. A persistent listener is added only when target is non-null;
    /// method is passed as a name string and is not checked here.
    /// </summary>
    public static T Wire<T>(T button, UnityEngine.Object target, string method) where T : Button
    {
        button.gameObject.AddComponent<Image>();
        if (target != null) button.onClick.AddPersistentListener(target, method);
        return button;
    }

    public static Sprite Sprite(string name) { return new Sprite { name = name }; }

    public static Texture2D Texture(string name)
    {
        var texture = new Texture2D(64, 64);
        texture.name = name;
        return texture;
    }

    public static GameObject Prefab(GameObject root) { return HostPlayer.Prefab(root); }

    /// <summary>
    /// Finds a public or non-public instance field by name. If no field has that name, GetField
    /// returns null and the SetValue call throws.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
