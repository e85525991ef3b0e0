// What Unity's scene files hold, written as code: objects, components with their serialized fields
// (set by reflection, as Unity's loader sets them), and the UI pieces the scenes are made of.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Make
{
    // A scene object (or, under a prefab, a part of that template).
    public static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent);
        if (tag != null) o.tag = tag;
        return o;
    }

    // Adds a component and fills its serialized fields: pairs of field name and value.
    public static T Add<T>(GameObject o, params object[] fields) where T : Component
    {
        T c = o.AddComponent<T>();
        Set(c, fields);
        return c;
    }

    public static void Set(object component, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            Host.SetSerialized(component, (string)fields[i], fields[i + 1]);
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    // A button with a label; each listener is a public method of a scene component, as Unity wires them.
    public static Button Button(string name, Transform parent, string label, params UnityAction[] onClick)
    {
        GameObject o = Obj(name, parent);
        o.AddComponent<Image>();
        Button b = o.AddComponent<Button>();
        if (label != null) Text("ラベル", o.transform, label);
        foreach (UnityAction a in onClick) b.onClick.AddListener(a);
        return b;
    }

    // A button that plays the click sound (SEObject) first, then runs its listeners.
    public static Button SoundButton(string name, Transform parent, string label, params UnityAction[] onClick)
    {
        Button b = Button(name, parent, label);
        b.onClick.AddListener(Add<SEObject>(b.gameObject, "type", SystemSE.SE_TYPE.TAPPED_SMALL).play);
        foreach (UnityAction a in onClick) b.onClick.AddListener(a);
        return b;
    }
}
