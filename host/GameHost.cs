// The start: plays Unity's part for the game. It registers the prefab table, builds the first scene
// (the Loading object with its inspector lists), steps the engine loop and carries out a player's commands.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class GameHost
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    // Builds the first scene and steps the loop until Loading has finished its work.
    public static void Boot()
    {
        foreach (var types in Managers) Resources.RegisterPrefab("LoadPfb/" + types[0].Name, types);
        foreach (var types in Screens)
        {
            // UI prefabs are saved inactive: Loading activates them one by one once all are loaded.
            Resources.RegisterPrefab("LoadPfb/UI/" + types[0].Name, types.Concat(new[] { typeof(UIInfo) }).ToArray());
            ((GameObject)Resources.Load("LoadPfb/UI/" + types[0].Name)).SetActive(false);
        }

        foreach (var prefab in Loaded.Concat(StartLoaded).Concat(MenusLoaded).Concat(RolesLoaded).Concat(ShopLoaded).Concat(SocialLoaded).Concat(RunLoaded))
            Resources.RegisterPrefab((string)prefab[0], prefab.Skip(1).Cast<System.Type>().ToArray());
        foreach (var value in Inspector.Concat(StartInspector).Concat(MenusInspector).Concat(RolesInspector).Concat(ShopInspector).Concat(SocialInspector).Concat(RunInspector))
            SetInspector((string)value[0], (Type)value[1], (string)value[2], value[3], value.Length < 5 || (bool)value[4]);

        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        var uiCamera = new GameObject("Camera", typeof(Camera));
        uiCamera.tag = "UICam";
        uiCamera.transform.parent = new GameObject("UIRoot(2D)").transform;
        var scene = new GameObject("Loading");
        scene.SetActive(false);
        var loading = scene.AddComponent<Loading>();
        loading.LoadFileName = Managers.Select(t => t[0].Name).ToArray();
        loading.LoadUIFileName = Screens.Select(t => t[0].Name).ToArray();
        scene.SetActive(true);
        for (int i = 0; i < 600 && !Loading.LoadedShowFinished; i++) Engine.Step(Engine.FrameTime);
        Engine.Step(1f);
    }

    static void SetInspector(string prefab, System.Type type, string name, object value, bool active)
    {
        var owner = ((GameObject)Resources.Load(prefab)).GetComponent(type);
        var field = type.GetField(name, Members);
        var fieldType = field.FieldType;
        if (value is string)
        {
            var asset = (GameObject)Resources.Load((string)value);
            field.SetValue(owner, fieldType == typeof(GameObject) ? asset : (object)asset.GetComponent(fieldType));
            return;
        }
        var types = value as System.Type[];
        if (types != null && !fieldType.IsArray && !typeof(IList).IsAssignableFrom(fieldType))
        {
            // One child carrying the components given.
            var carrier = new GameObject(name);
            carrier.transform.parent = owner.transform;
            carrier.SetActive(active);
            foreach (var t in types) carrier.AddComponent(t);
            field.SetValue(owner, fieldType == typeof(GameObject) ? carrier : (object)carrier.GetComponent(fieldType));
            return;
        }
        // A list: that many blank entries, or one entry for each of the component types given.
        int count = types != null ? types.Length : (int)value;
        var element = fieldType.IsArray ? fieldType.GetElementType() : fieldType.GetGenericArguments()[0];
        var list = fieldType.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(fieldType);
        for (int i = 0; i < count; i++)
        {
            var child = new GameObject(name + i);
            child.transform.parent = owner.transform;
            object entry = element == typeof(GameObject) ? child : element == typeof(Transform) ? child.transform : (object)child.AddComponent(types != null ? types[i] : element);
            if (fieldType.IsArray) list[i] = entry; else list.Add(entry);
        }
        field.SetValue(owner, list);
    }

    // One command a line: run SECONDS | click Type.Method [arg] | type Type.member TEXT | hit Type | show Type.member
    public static string Execute(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 2 ? words[2] : null;
        switch (words[0])
        {
            case "run":
                // frame by frame, giving the server's replies real time to arrive
                for (float t = 0; t < float.Parse(words[1]); t += Engine.FrameTime)
                {
                    System.Threading.Thread.Sleep(1);
                    Engine.Step(Engine.FrameTime);
                }
                return "time " + Time.time.ToString("0.0");
            case "click":
                return Click(words[1], arg);
            case "type":
                return Type(words[1], arg ?? "");
            case "show":
                return Show(words[1]);
            case "hit":
                return Hit(words[1]);
            default:
                return "unknown command: " + words[0];
        }
    }

    static string Click(string target, string arg)
    {
        string error;
        var owner = Live(target, out error);
        if (owner == null) return error;
        var name = target.Substring(target.IndexOf('.') + 1);
        var method = owner.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null) return target + ": no such handler";
        var args = arg == null ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
        var result = method.Invoke(method.IsStatic ? null : owner, args) as IEnumerator;
        if (result != null) owner.StartCoroutine(result);
        Engine.Step(Engine.FrameTime);
        return "clicked " + target;
    }

    static string Type(string target, string text)
    {
        MonoBehaviour owner;
        MemberInfo member;
        var error = Find(target, out owner, out member);
        if (error != null) return error;
        var value = Get(owner, member);
        if (value is UIInput) ((UIInput)value).value = text;
        else if (value is UILabel) ((UILabel)value).text = text;
        else Set(owner, member, Convert(text, MemberType(member)));
        return "typed " + target;
    }

    static string Show(string target)
    {
        MonoBehaviour owner;
        MemberInfo member;
        var error = Find(target, out owner, out member);
        if (error != null) return error;
        var value = Get(owner, member);
        if (value is UILabel) value = ((UILabel)value).text;
        else if (value is UIInput) value = ((UIInput)value).value;
        else if (value is UISprite) value = ((UISprite)value).spriteName;
        else if (value is UIProgressBar) value = ((UIProgressBar)value).value;
        else if (value is Component) value = ((Component)value).gameObject.activeInHierarchy ? "shown" : "hidden";
        else if (value is GameObject) value = ((GameObject)value).activeInHierarchy ? "shown" : "hidden";
        return target + " = " + value;
    }

    // A collision: the live trigger of that type meets the player's collider.
    static string Hit(string typeName)
    {
        string error;
        var trigger = Live(typeName + ".", out error);
        if (trigger == null) return error;
        var player = PlayerManager.Instance != null ? PlayerManager.Instance.CurrentPlayerinfo.transform : null;
        var collider = player != null ? player.GetComponent<Collider>() : null;
        if (collider == null) return "no player on the road";
        trigger.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
        Engine.Step(Engine.FrameTime);
        return "hit " + typeName;
    }

    // The live component of the type named before the dot.
    static MonoBehaviour Live(string target, out string error)
    {
        var typeName = target.Split('.')[0];
        var type = typeof(Loading).Assembly.GetType(typeName);
        error = null;
        if (type == null) { error = typeName + ": no such type"; return null; }
        var live = Object.FindObjectOfType(type) as MonoBehaviour;
        if (live == null) error = typeName + ": nothing live";
        return live;
    }

    // The live component and its field or property that Type.member names; an error where there is none.
    static string Find(string target, out MonoBehaviour owner, out MemberInfo member)
    {
        string error;
        member = null;
        owner = Live(target, out error);
        if (owner == null) return error;
        var name = target.Substring(target.IndexOf('.') + 1);
        member = (MemberInfo)owner.GetType().GetField(name, Members) ?? owner.GetType().GetProperty(name, Members);
        return member == null ? target + ": no such member" : null;
    }

    static object Get(object owner, MemberInfo member)
    {
        var field = member as FieldInfo;
        return field != null ? field.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
    }

    static void Set(object owner, MemberInfo member, object value)
    {
        var field = member as FieldInfo;
        if (field != null) field.SetValue(owner, value); else ((PropertyInfo)member).SetValue(owner, value);
    }

    static System.Type MemberType(MemberInfo member)
    {
        var field = member as FieldInfo;
        return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
    }

    static object Convert(string text, System.Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(GameObject)) return GameObject.Find(text);
        return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
