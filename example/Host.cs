using UnityEngine;

/// <summary>
/// The host's part of the engine: blank objects for a layout, and the mouse moves of a player.
/// </summary>
public static class Host
{
    /// <summary>A blank object at a world spot, under a parent if given.</summary>
    public static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.position = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    /// <summary>An object with a collider, as a target, a pointer or a button.</summary>
    public static GameObject Box(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true)
    {
        var go = Make(name, parent, x, y, active);
        go.AddComponent<BoxCollider>();
        return go;
    }

    public static GameObject Sprite(string name, GameObject parent = null, float x = 0f, float y = 0f, float alpha = 1f, bool active = true)
    {
        var go = Box(name, parent, x, y, active);
        go.AddComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, alpha);
        return go;
    }

    /// <summary>A hidden progress bar whose child 0 starts at height 0.</summary>
    public static GameObject Bar(string name)
    {
        var bar = Make(name, active: false);
        Make("Fill", bar).transform.localScale = new Vector3(1f, 0f, 1f);
        return bar;
    }

    /// <summary>What a display shows: the text of its child 0.</summary>
    public static string Text(GameObject display) => display.transform.GetChild(0).GetComponent<tk2dTextMesh>().text;

    /// <summary>A tool on the rack: collider, mesh, sound and the idle pulse.</summary>
    public static T Tool<T>(string name, float x, float y, bool active = true) where T : MonoBehaviour, new()
    {
        var go = Box(name, null, x, y, active);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<AudioSource>().enabled = false;
        var pulse = go.AddComponent<ScaleTo>();
        pulse.ScaleUp = 1f;
        pulse.ScaleDown = 0.9f;
        pulse.Speed = 0.005f;
        return go.AddComponent<T>();
    }

    /// <summary>Presses on the tool, drags it to a world spot over ten frames, holds it there for
    /// the frames given, then lets go unless told to keep holding.</summary>
    public static void Drag(GameObject tool, float x, float y, int hold = 0, bool release = true)
    {
        Vector3 from = tool.transform.position;
        Input.mousePosition = Camera.main.WorldToScreenPoint(from);
        Engine.mouseHeld = true;
        Engine.Frame();
        for (int i = 1; i <= 10 + hold; i++)
        {
            float t = i < 10 ? i / 10f : 1f;
            Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(from.x + (x - from.x) * t, from.y + (y - from.y) * t, 0f));
            Engine.Frame();
        }
        Engine.mouseHeld = !release;
        Engine.Frame();
    }

    /// <summary>A tap on whatever collider is under a world spot.</summary>
    public static void Click(float x, float y)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
        Engine.mouseHeld = true;
        Engine.Frame();
        Engine.mouseHeld = false;
        Engine.Frame();
    }
}
