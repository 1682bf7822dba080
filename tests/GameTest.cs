using System.Reflection;
using Assets.Plugins.Common;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine. The helpers build prefabs and scene objects as the game's
/// scenes would hold them, and touch them as NGUI would.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        SingletonManager.Clear();
        Host.Reset();
    }

    protected static void Frames(int count, float deltaTime = 0.1f)
    {
        Host.Frame(deltaTime, count);
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Sets each unset public field that holds a GameObject or an engine or NGUI component to a new
    /// child named after the field. Fields of the game's own types are left to the test.
    /// </summary>
    protected static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            System.Type type = f.FieldType;
            bool engine = type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly);
            if (!engine || f.GetValue(c) != null) continue;
            GameObject go = Child(c.gameObject, f.Name);
            object value = go;
            if (type == typeof(Transform)) value = go.transform;
            else if (type != typeof(GameObject)) value = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
            f.SetValue(c, value);
        }
        return c;
    }

    /// <summary>A prefab that Resources.Load finds under path, holding a filled T.</summary>
    protected static T Prefab<T>(string path) where T : Component
    {
        return Fill(Host.Prefab(path).AddComponent<T>());
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static void Touch(GameObject go, string funcName, object arg = null)
    {
        UICamera.Notify(go, funcName, arg);
    }

    protected static void Click(GameObject go)
    {
        Touch(go, "OnClick");
    }

    protected static void DragDrop(GameObject item, GameObject surface)
    {
        Touch(item, "OnDragStart");
        Touch(item, "OnDrag", new Vector2(10, 10));
        UICamera.hoveredObject = surface;
        Touch(surface, "OnDrop", item);
        Touch(item, "OnDragEnd");
    }

    protected static void MsgBoxPrefab()
    {
        Prefab<UIMsgBox>("Prefabs/UI/UIMsgBox");
    }

    /// <summary>The open message box, if any.</summary>
    protected static UIMsgBox MsgBox()
    {
        GameObject go = GameObject.Find("UIMsgBox");
        return go == null ? null : go.GetComponent<UIMsgBox>();
    }
}
