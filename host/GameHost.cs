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

        var loaded = Loaded.Concat(StartLoaded).Concat(MenusLoaded).Concat(RolesLoaded).Concat(ShopLoaded).Concat(SocialLoaded).Concat(RunLoaded).Concat(BossesLoaded).Concat(StageLoaded).ToArray();
        foreach (var prefab in loaded.Where(p => !((string)p[0]).Contains(":")))
            Resources.RegisterPrefab((string)prefab[0], prefab.Skip(1).Cast<System.Type>().ToArray());
        // "prefab:child/path": a child inside a prefab, carrying the components given
        foreach (var prefab in loaded.Where(p => ((string)p[0]).Contains(":")))
            foreach (var t in prefab.Skip(1).Cast<System.Type>()) At((string)prefab[0]).AddComponent(t);
        foreach (var value in Inspector.Concat(StartInspector).Concat(MenusInspector).Concat(RolesInspector).Concat(ShopInspector).Concat(SocialInspector).Concat(RunInspector).Concat(BossesInspector).Concat(StageInspector))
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
        // what Loading preloads by name: the zombies (LoadPfb/Zombie/<name>) and the pieces directly under LoadPfb/
        var names = loaded.Select(p => (string)p[0]).Where(p => p.StartsWith("LoadPfb/") && !p.Contains(":")).Select(p => p.Substring(8)).ToArray();
        loading.PreLoadObj = names.Where(n => n.StartsWith("Zombie/")).Select(n => n.Substring(7)).ToArray();
        loading.PreLoadObj2 = names.Where(n => !n.Contains("/")).ToArray();
        scene.SetActive(true);
        for (int i = 0; i < 600 && !Loading.LoadedShowFinished; i++) Engine.Step(Engine.FrameTime);
        Engine.Step(1f);
    }

    // A prefab of the table by its path, or a child inside it by "path:child/grandchild" (made where missing).
    static GameObject At(string address)
    {
        var parts = address.Split(':');
        var go = (GameObject)Resources.Load(parts[0]);
        foreach (var name in parts.Length > 1 ? parts[1].Split('/') : new string[0])
        {
            var child = go.transform.Find(name);
            if (child == null) { child = new GameObject(name).transform; child.parent = go.transform; }
            go = child.gameObject;
        }
        return go;
    }

    static void SetInspector(string prefab, System.Type type, string name, object value, bool active)
    {
        // the component on the addressed object or its nearest parent, added to the object where there is none
        var at = At(prefab);
        var owner = type == typeof(GameObject) ? at : (object)at.GetComponentInParent(type) ?? at.AddComponent(type);
        Func<object, string, MemberInfo> memberOf = (o, n) => (MemberInfo)o.GetType().GetField(n, Members) ?? o.GetType().GetProperty(n, Members);
        var names = name.Split('.'); // "field.member": a member of what the field holds
        for (int i = 0; i < names.Length - 1; i++) owner = Get(owner, memberOf(owner, names[i]));
        var member = memberOf(owner, names[names.Length - 1]);
        var fieldType = MemberType(member);
        bool isList = fieldType.IsArray || typeof(IList).IsAssignableFrom(fieldType);
        if (value is string && typeof(Object).IsAssignableFrom(fieldType))
        {
            var asset = At((string)value);
            Set(owner, member, fieldType == typeof(GameObject) ? asset : (object)asset.GetComponent(fieldType));
            return;
        }
        var types = value as System.Type[];
        var addresses = value as string[];
        if (types == null && addresses == null && !(isList && value is int))
        {
            Set(owner, member, value); // a plain value: a number, an enum, a name, a position
            return;
        }
        if (types != null && !isList)
        {
            // One child carrying the components given.
            var carrier = new GameObject(name);
            carrier.transform.parent = at.transform;
            carrier.SetActive(active);
            foreach (var t in types) carrier.AddComponent(t);
            Set(owner, member, fieldType == typeof(GameObject) ? carrier : (object)carrier.GetComponent(fieldType));
            return;
        }
        // A list: that many blank entries, one entry for each of the component types given, or the prefabs/children named.
        int count = types != null ? types.Length : addresses != null ? addresses.Length : (int)value;
        var element = fieldType.IsArray ? fieldType.GetElementType() : fieldType.GetGenericArguments()[0];
        var list = fieldType.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(fieldType);
        for (int i = 0; i < count; i++)
        {
            var child = addresses != null ? At(addresses[i]) : new GameObject(name + i);
            if (addresses == null) child.transform.parent = at.transform;
            if (types != null) child.AddComponent(types[i]);
            object entry = element == typeof(GameObject) ? child : !typeof(Component).IsAssignableFrom(element) ? Part(element, child) : child.GetComponent(element) ?? (object)child.AddComponent(element);
            if (fieldType.IsArray) list[i] = entry; else list.Add(entry);
        }
        Set(owner, member, list);
    }

    // A list entry that is no component: blank art (a texture ...), or a plain serializable part whose references are blank children.
    static object Part(System.Type type, GameObject child)
    {
        var part = Activator.CreateInstance(type, true);
        foreach (var f in type.GetFields())
            if (typeof(Component).IsAssignableFrom(f.FieldType))
            {
                var holder = new GameObject(f.Name);
                holder.transform.parent = child.transform;
                f.SetValue(part, holder.AddComponent(f.FieldType));
            }
        return part;
    }

    // One command a line: run SECONDS | click Type.Method [arg] | type Type.member TEXT | hit Type | key NAME | show Type.member
    // (Type#n: the n-th live one of a list's items; click Type.button taps a button it holds)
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
            case "key":
                // a key held for one frame, as the phone's back key is pressed
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                Input.SetKey(key, true);
                Engine.Step(Engine.FrameTime);
                Input.SetKey(key, false);
                Engine.Step(Engine.FrameTime);
                return "pressed " + words[1];
            default:
                return "unknown command: " + words[0];
        }
    }

    // The phone's answers to the SIM query and to carrier billing: no button is wired to them.
    static readonly string[] PhoneAnswers = { "SetSIMInfo", "BillingSucceedCallBack", "BillingFailedCallBack", "Handler_PaySucceed", "Handler_PayFailed", "Handler_PayFailed_2", "BillingSucceed", "BillingFailed" };

    // What the billing success paths (YDMMMgr.Handler_PaySucceed, PayResultCallBack.BillingSucceedCallBack, NoSDKMgr) call to grant a product: only a paid bill does.
    static readonly string[] Grants =
    {
        "Gift.PurchanseNewerGiftSuccessHander", "Gift.PurchansePlayGiftSuccessHander", "Gift.PurchanseToolsGiftSuccessHander",
        "RoleUpgradePetDataMgr.RoleBuySureSucceed", "RoleUpgradePetDataMgr.PetBuySureSucceed", "ShopMgr.JewelBuyOneSucceed", "ShopMgr.JewelBuyTwoSucceed",
        "ReviveMgr.PuechaseReviveSucceed", "VIPMgr.GetVIPAwardSucceed", "PurchanseHeart.PurchaseSucceed", "JieLiMgr.PurchaseSucces", "MapSelectMgr.UnlockLevelSucceed",
    };

    static string Click(string target, string arg)
    {
        string error;
        var owner = Live(target, out error);
        if (owner == null) return error;
        var name = target.Substring(target.LastIndexOf('.') + 1);
        // a button the component holds (a list item's): tapped, as NGUI sends it OnClick
        var field = arg == null ? owner.GetType().GetField(name, Members) : null;
        var button = field != null ? field.GetValue(owner) as UIButton : null;
        if (button != null)
        {
            button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Engine.Step(Engine.FrameTime);
            return "clicked " + target;
        }
        if (PhoneAnswers.Contains(name)) return target + ": only the phone answers that";
        // a button's handler takes nothing, or the GameObject that NGUI's message hands in
        var method = owner.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == name && (arg == null ? m.GetParameters().Length == 0
            : m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(GameObject)));
        if (method == null) return target + ": no such handler";
        if (Grants.Contains(method.DeclaringType.Name + "." + name)) return target + ": only a paid bill grants that";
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
        var input = Get(owner, member) as UIInput;
        if (input == null) return target + ": not an input";
        input.value = text;
        return "typed " + target;
    }

    static string Show(string target)
    {
        MonoBehaviour owner;
        MemberInfo member;
        var error = Find(target, out owner, out member);
        if (error != null) return error;
        // each live one of the type (the items of a list in order), the one Type#n names, or a static member's one value
        var shown = owner == null || target.Contains('#') ? new Object[] { owner } : Object.FindObjectsOfType(owner.GetType());
        return target + " = " + string.Join(" | ", shown.Select(o => Text(Get(o, member))));
    }

    static object Text(object value)
    {
        if (value is IList) return "[" + string.Join(", ", ((IList)value).Cast<object>().Select(Text)) + "]";
        if (value is UILabel) value = ((UILabel)value).text;
        else if (value is UIInput) value = ((UIInput)value).value;
        else if (value is UISprite) value = ((UISprite)value).spriteName;
        else if (value is UIProgressBar) value = ((UIProgressBar)value).value;
        else if (value is Component) value = ((Component)value).gameObject.activeInHierarchy ? "shown" : "hidden";
        else if (value is GameObject) value = ((GameObject)value).activeInHierarchy ? "shown" : "hidden";
        return value;
    }

    // A collision: the live trigger of that type nearest the player meets the player's collider (one the player carries meets the nearest obstacle's).
    static string Hit(string typeName)
    {
        string error;
        var trigger = Live(typeName + ".", out error);
        if (trigger == null) return error;
        var player = PlayerManager.Instance != null ? PlayerManager.Instance.CurrentPlayerinfo.transform : null;
        var collider = player != null ? player.GetComponent<Collider>() : null;
        if (collider == null) return "no player on the road";
        trigger = Object.FindObjectsOfType(trigger.GetType()).Cast<MonoBehaviour>().OrderBy(t => Vector3.Distance(t.transform.position, player.position)).First();
        // a trigger the player carries: the other side is the nearest live obstacle
        if (trigger.transform.IsChildOf(player))
        {
            var obstacle = Object.FindObjectsOfType<ObsBase>().OrderBy(o => Vector3.Distance(o.transform.position, player.position)).FirstOrDefault();
            if (obstacle == null) return "no obstacle on the road";
            collider = obstacle.GetComponent<Collider>();
        }
        trigger.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
        Engine.Step(Engine.FrameTime);
        return "hit " + typeName;
    }

    // The live component of the type named before the last dot (a namespace's dots are part of the name).
    static MonoBehaviour Live(string target, out string error)
    {
        var typeName = TypeName(target).Split('#')[0];
        var type = GameType(target);
        error = null;
        if (type == null) { error = typeName + ": no such type"; return null; }
        // Type#n: the n-th live one, as show lists them (a list's item)
        int n = TypeName(target).Contains('#') ? int.Parse(TypeName(target).Split('#')[1]) : 1;
        var live = Object.FindObjectsOfType(type).Skip(n - 1).FirstOrDefault() as MonoBehaviour;
        if (live == null) error = typeName + ": nothing live";
        return live;
    }

    static string TypeName(string target) { return target.Substring(0, Math.Max(0, target.LastIndexOf('.'))); }

    // The game's type that the target names (without its #n).
    static System.Type GameType(string target) { return typeof(Loading).Assembly.GetType(TypeName(target).Split('#')[0]); }

    // The live component and its field or property that Type.member names (a static one also where nothing is live); an error where there is none.
    static string Find(string target, out MonoBehaviour owner, out MemberInfo member)
    {
        string error;
        owner = Live(target, out error);
        var type = owner != null ? owner.GetType() : GameType(target);
        var name = target.Substring(target.LastIndexOf('.') + 1);
        member = type == null ? null : (MemberInfo)type.GetField(name, Members) ?? type.GetProperty(name, Members);
        if (owner == null && !(member is FieldInfo && ((FieldInfo)member).IsStatic || member is PropertyInfo && ((PropertyInfo)member).GetMethod.IsStatic)) return error;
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
