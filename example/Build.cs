using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What a scene file would hold, made in code: objects under their parents, the UI pieces, blank
/// placeholder art and the fields an inspector would serialize.
/// </summary>
public static class Build
{
    public static GameObject Node(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.SetParent(parent?.transform);
        obj.SetActive(active);
        return obj;
    }

    public static Text Label(string name, GameObject parent, string text)
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Picture(string name, GameObject parent, bool active = true)
    {
        Image image = Node(name, parent, active).AddComponent<Image>();
        image.sprite = Blank();
        return image;
    }

    /// <summary>A button with an image and a "Text" label, wired as the inspector would.</summary>
    public static GameObject Clickable(string name, GameObject parent, string label, params UnityAction[] onClick)
    {
        GameObject button = Picture(name, parent).gameObject;
        Button.ButtonClickedEvent click = button.AddComponent<Button>().onClick;
        foreach (UnityAction call in onClick)
        {
            click.AddListener(call);
        }
        Label("Text", button, label);
        return button;
    }

    /// <summary>The inspector's GameObject.SetActive call on a button.</summary>
    public static UnityAction Shows(GameObject obj, bool active) => () => obj.SetActive(active);

    public static Sprite Blank() => new Sprite { name = "Blank" };

    /// <summary>Sets a serialized field, private or not.</summary>
    public static T Set<T>(this T component, string field, object value)
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }
}
