// Stand-in for NGUI: widgets, buttons, toggle, slider, table, scroll view, event delegates, NGUITools
// and Localization, with the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class UIWidget : MonoBehaviour
{
    public int height;
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();

    /// <summary>
    /// The sprite's name, or null where the atlas has no sprite by that name.
    /// </summary>
    public string GetSprite(string spriteName) { return spriteNames.Find(s => s == spriteName); }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Color defaultColor = Color.white;
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    public bool isEnabled
    {
        get { var box = GetComponent<Collider>(); return enabled && box != null && box.enabled; }
        set { GetComponent<Collider>().enabled = value; }
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool _value;

    public bool value
    {
        get { return _value; }
        set
        {
            if (_value == value) return;
            _value = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float _value = 1f;

    public float value
    {
        get { return _value; }
        set
        {
            value = Math.Clamp(value, 0f, 1f);
            if (_value == value) return;
            _value = value;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();

    public Vector2 padding;
    public bool repositionNow;
    public OnReposition onReposition;

    public List<Transform> GetChildList() { return transform.children.Where(c => c.gameObject.activeSelf).ToList(); }

    /// <summary>
    /// Stacks the children top to bottom by their widget's height and the padding.
    /// </summary>
    void Update()
    {
        // Lays out only a single column in child order here; NGUI's table also lays out columns
        // and sorts children.
        if (!repositionNow) return;
        repositionNow = false;
        float y = 0;
        foreach (var child in GetChildList())
        {
            var widget = child.GetComponent<UIWidget>();
            child.localPosition = new Vector3(0, -y - padding.y, 0);
            y += (widget != null ? widget.height : 0) + 2 * padding.y;
        }
        if (onReposition != null) onReposition();
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Only zeroes the local position; NGUI's ResetPosition scrolls the content back to its start
    /// from its bounds.
    /// </summary>
    public void ResetPosition() { transform.localPosition = Vector3.zero; }
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public static void Add(List<EventDelegate> list, Callback call)
    {
        if (!list.Exists(d => d.callback == call)) list.Add(new EventDelegate(call));
    }

    public static void Set(List<EventDelegate> list, Callback call)
    {
        list.Clear();
        Add(list, call);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToList()) d.callback();
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // Only copies and parents here; NGUI's AddChild also resets the child's position, rotation
        // and scale and gives it the parent's layer.
        var go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }

    public static void Destroy(Object obj)
    {
        // Destroys the whole object for any component here; NGUI destroys a component other than a
        // Transform by itself.
        var go = obj as GameObject ?? ((Component)obj).gameObject;
        go.transform.parent = null;
        Object.Destroy(go);
    }
}

/// <summary>
/// Texts from Localization.csv beside the program: a KEY column, then one column a language.
/// </summary>
public static class Localization
{
    public static string language = "English";
    static string[][] rows;

    public static string Get(string key)
    {
        if (rows == null) rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv")).Select(l => l.Split(',')).ToArray();
        var column = Array.IndexOf(rows[0], language);
        var row = rows.FirstOrDefault(r => r[0] == key);
        return row != null && column > 0 && column < row.Length ? row[column] : key;
    }
}
