// The audit mode's scene "GameScene", as the player makes it when the scene loads. Its objects, their
// components and their serialized fields come from Data/GameScene.json, which ships with the game:
// "assets" (ScriptableObjects by name), "prefabs" (objects outside the scene that the game clones)
// and "scene" (the root objects). An object is {"name" (a path under its parent), "active",
// "components": {type: {field: value}}, "children": [object or path]}. Field values are JSON as
// JsonUtility reads it; a value for a UnityEngine.Object field names it: a prefab, a scene path
// (or "./path" under the component's object), an asset, or the name of a blank Sprite or
// AudioClip. Every object made here is a placeholder: its art is not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class GameScene
{
    /// <summary>
    /// Instance fields of any visibility. Fill adds DeclaredOnly and walks base types itself,
    /// because GetField does not return private fields that a base class declares.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Top-level prefabs are keyed by their own name and every other object by its full path from
    /// its root. Resolve looks field values up here.
    /// </summary>
    static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// ScriptableObjects are keyed by name; blank Sprites and AudioClips are keyed as "Sprite:name"
    /// or "AudioClip:name".
    /// </summary>
    static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
    /// <summary>
    /// Field assignments wait here until every asset, prefab and scene object exists, so a value
    /// can name an object that is made later.
    /// </summary>
    static readonly List<KeyValuePair<object, JsonElement>> fills = new List<KeyValuePair<object, JsonElement>>();
    static string shown = string.Empty;

    public static void Build(Scene scene)
    {
        // The dictionaries are static, so they are cleared here to drop objects from an earlier
        // load of the scene.
        objects.Clear(); assets.Clear(); fills.Clear();
        string file = Path.Combine(AppContext.BaseDirectory, "Data", "GameScene.json");
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
        {
            JsonElement root = doc.RootElement;
            foreach (JsonElement a in root.GetProperty("assets").EnumerateArray())
            {
                ScriptableObject so = ScriptableObject.CreateInstance(FindType(a.GetProperty("type").GetString()));
                so.name = a.GetProperty("name").GetString();
                assets[so.name] = so;
                fills.Add(new KeyValuePair<object, JsonElement>(so, a.GetProperty("fields")));
            }
            foreach (JsonElement p in root.GetProperty("prefabs").EnumerateArray()) Make(p, null, true);
            foreach (JsonElement o in root.GetProperty("scene").EnumerateArray()) Make(o, null, false);
            // Owner is the component's object, or null for a ScriptableObject, so "./" paths work
            // only in component fields.
            foreach (var fill in fills) Fill(fill.Key, fill.Value, (fill.Key as Component)?.gameObject);
        }
    }

    static GameObject Make(JsonElement node, Transform parent, bool prefab)
    {
        string name = node.GetProperty("name").GetString();
        // A nested node does not create its object. It looks the object up under its parent by
        // path, so that object must already exist there.
        GameObject go = parent != null ? parent.Find(name).gameObject
            : prefab ? StandIn.MakeAsset(name) : StandIn.MakePlaceholder(name);
        // For example, a scene child "UI" under root "AuditGameManager" is registered as
        // "AuditGameManager/UI", while a prefab root is registered by its bare name.
        objects[prefab && parent == null ? name : PathOf(go.transform)] = go;
        if (node.TryGetProperty("components", out JsonElement components))
            foreach (JsonProperty c in components.EnumerateObject())
            {
                Type type = FindType(c.Name);
                // A component the object already has is reused; otherwise it is added. Either way
                // its fields are filled later.
                Component component = go.GetComponent(type) ?? go.AddComponent(type);
                fills.Add(new KeyValuePair<object, JsonElement>(component, c.Value));
            }
        if (node.TryGetProperty("children", out JsonElement children))
            foreach (JsonElement child in children.EnumerateArray())
            {
                if (child.ValueKind == JsonValueKind.String) go.transform.Find(child.GetString());
                else Make(child, go.transform, prefab);
            }
        // Missing "active" means active; only an explicit false deactivates, and only after
        // children and components are handled.
        if (node.TryGetProperty("active", out JsonElement active) && !active.GetBoolean()) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// For example, Btn under Panel under root UI gives "UI/Panel/Btn".
    /// </summary>
    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    static Type FindType(string name)
    {
        // The game's assembly is searched first, then UnityEngine's, by full name including the
        // namespace; an unknown name stops the build.
        Type type = typeof(AuditGame.AuditGameManager).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType(name);
        if (type == null) throw new InvalidDataException("GameScene.json: no type " + name);
        return type;
    }

    static void Fill(object target, JsonElement values, GameObject owner)
    {
        foreach (JsonProperty p in values.EnumerateObject())
        {
            FieldInfo field = null;
            // The most derived declaration of a name wins.
            for (Type t = target.GetType(); t != null && field == null; t = t.BaseType)
                field = t.GetField(p.Name, Fields | BindingFlags.DeclaredOnly);
            if (field == null) throw new InvalidDataException("GameScene.json: " + target.GetType().Name + " has no field " + p.Name);
            field.SetValue(target, Read(p.Value, field.FieldType, owner));
        }
    }

    static Type ElementType(Type t)
    {
        if (t.IsArray) return t.GetElementType();
        return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
    }

    static bool HoldsObjects(Type t)
    {
        // True when the type is a UnityEngine.Object, or when its elements or fields hold one at
        // any depth.
        if (typeof(Object).IsAssignableFrom(t)) return true;
        Type e = ElementType(t);
        if (e != null) return HoldsObjects(e);
        // UnityEngine's own value types, such as vectors, are not searched further.
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Assembly == typeof(Object).Assembly) return false;
        return t.GetFields(Fields).Any(f => HoldsObjects(f.FieldType));
    }

    static object Read(JsonElement value, Type type, GameObject owner)
    {
        if (typeof(Object).IsAssignableFrom(type)) return Resolve(value.GetString(), type, owner);
        // Values with no object references are handed to JsonUtility as their raw JSON text.
        if (!HoldsObjects(type)) return JsonUtility.FromJson(value.GetRawText(), type);
        Type e = ElementType(type);
        if (e != null)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
            // Each element goes through Read, so arrays of object names resolve one by one. An
            // array field is built as a List and then copied.
            foreach (JsonElement item in value.EnumerateArray()) list.Add(Read(item, e, owner));
            if (!type.IsArray) return list;
            Array array = Array.CreateInstance(e, list.Count);
            list.CopyTo(array, 0);
            return array;
        }
        // The constructor may be non-public. The fill keeps the same owner, so "./" paths stay
        // relative to the component's object.
        object made = Activator.CreateInstance(type, true);
        Fill(made, value, owner);
        return made;
    }

    static Object Resolve(string name, Type type, GameObject owner)
    {
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            // One blank asset per type and name is shared by every field that names it.
            if (!assets.TryGetValue(type.Name + ":" + name, out Object blank))
            {
                blank = (Object)Activator.CreateInstance(type);
                blank.name = name;
                assets[type.Name + ":" + name] = blank;
            }
            return blank;
        }
        // A ScriptableObject must be listed under "assets"; an unknown name throws
        // KeyNotFoundException.
        if (typeof(ScriptableObject).IsAssignableFrom(type)) return assets[name];
        GameObject go;
        if (name.StartsWith("./")) go = owner.transform.Find(name.Substring(2)).gameObject;
        else if (!objects.TryGetValue(name, out go))
        {
            string first = name.Split('/')[0];
            // For a path that was not registered, the first segment picks a registered root. For
            // example, "Item/Icon" with prefab "Item" becomes
            // objects["Item"].transform.Find("Icon").
            go = objects[first].transform.Find(name.Substring(first.Length + 1)).gameObject;
        }
        // A component field gets that type's component on the object, or null when it has none.
        return type == typeof(GameObject) ? go : go.GetComponent(type);
    }

    /// <summary>Prints the audit panels that are shown when they change.</summary>
    public static void Watch()
    {
        GameObject ui = GameObject.Find("AuditGameManager/UI");
        if (ui == null) return;
        string now = string.Join(", ", ui.GetComponentsInChildren<Transform>()
            .Where(t => t.parent != null && t.parent.parent == ui.transform).Select(t => t.name));
        if (now == shown) return;
        shown = now;
        // A line is printed only when the list changes, with "none" when no panel is shown.
        Console.WriteLine("[player] audit panels shown: " + (now.Length > 0 ? now : "none"));
    }
}
