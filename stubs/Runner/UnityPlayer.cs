/*
 * Stand-in for the Unity player: sets the streaming assets and persistent data folders, builds the
 * root objects of each scene that the game loads by name (there are no scene files) and the children
 * that page prefabs hold, runs the frame loop of the engine stand-in and reads commands from
 * standard input, one a line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VeltaVan;

public static partial class UnityPlayer
{
    public const string StartScene = "GameMain/Scenes/TempMenu";

    public static int Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "PlayerData");
        bool quit = false;
        Application.QuitRequested += () => { Console.WriteLine("Application.Quit: the game ends"); quit = true; };
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim()))
            {
                break;
            }
        }
        return 0;
    }

    /// <summary>
    /// Points the engine at the data folders, loads the start scene and runs frames until the
    /// loading bar and the start animation are done.
    /// </summary>
    public static void Start(string dataFolder)
    {
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        SceneManager.BuildScene = BuildScene;
        Resources.BuildPrefab = BuildPrefab;
        Spine.Unity.SkeletonDataAsset.BuildData = BuildSkeleton;
        SceneManager.LoadScene(StartScene);
        Frames(120);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Step();
        }
    }

    /// <summary>
    /// The commands that do a caller's part, each taking the rest of the line.
    /// </summary>
    private static readonly Dictionary<string, Action<string>> s_Commands = new Dictionary<string, Action<string>>
    {
        { "open", OpenPage },
        { "talk", Talk },
        { "slide", Slide },
        { "screen", PrintScreen },
        { "hold", HoldKey },
    };

    /// <summary>
    /// Runs one command; false ends the run.
    /// </summary>
    public static bool Run(string line)
    {
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return true;
        }
        string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "quit":
                return false;
            case "wait":
                Frames(int.Parse(arg));
                return true;
            case "key":
                Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Frames(2);
                return true;
            case "scroll":
                Input.SetAxis("Mouse ScrollWheel", float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                Frames(2);
                return true;
            case "show":
                Console.Write(Show());
                return true;
        }
        if (s_Commands.TryGetValue(parts[0], out Action<string> command))
        {
            command(arg);
            Frames(2);
            return true;
        }
        GameObject target = Find(arg);
        if (target == null)
        {
            Console.WriteLine("no object: " + arg);
            return true;
        }
        // The engine's raycaster passes over a Graphic whose raycastTarget is off.
        if (target.GetComponent<Graphic>() is Graphic graphic && !graphic.raycastTarget)
        {
            Console.WriteLine("not a raycast target: " + arg);
            return true;
        }
        var data = new PointerEventData(null);
        switch (parts[0])
        {
            case "click":
                // Unlike Unity's event system, only the target's own enabled components get the
                // events: nothing bubbles up to a parent that handles them, and the OnMouse
                // methods run without the collider Unity needs for them.
                Pointer<IPointerEnterHandler>(target, h => h.OnPointerEnter(data), "OnMouseEnter");
                Pointer<IPointerDownHandler>(target, h => h.OnPointerDown(data), "OnMouseDown");
                Pointer<IPointerUpHandler>(target, h => h.OnPointerUp(data), "OnMouseUp");
                Pointer<IPointerClickHandler>(target, h => h.OnPointerClick(data), null);
                Pointer<IPointerExitHandler>(target, h => h.OnPointerExit(data), "OnMouseExit");
                break;
            case "hover":
                Pointer<IPointerEnterHandler>(target, h => h.OnPointerEnter(data), "OnMouseEnter");
                Message(target, "OnMouseOver");
                break;
            case "press":
                Pointer<IPointerDownHandler>(target, h => h.OnPointerDown(data), "OnMouseDown");
                break;
            case "release":
                Pointer<IPointerUpHandler>(target, h => h.OnPointerUp(data), "OnMouseUp");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return true;
        }
        Frames(2);
        return true;
    }

    private static void Pointer<T>(GameObject target, Action<T> send, string mouseMessage) where T : class
    {
        foreach (var component in target.GetComponents<Component>())
        {
            if (component is T handler && Enabled(component))
            {
                send(handler);
            }
        }
        if (mouseMessage != null)
        {
            Message(target, mouseMessage);
        }
    }

    private static bool Enabled(Component component)
    {
        return !(component is Behaviour behaviour) || behaviour.enabled;
    }

    private static void Message(GameObject target, string name)
    {
        foreach (var component in target.GetComponents<MonoBehaviour>())
        {
            // Unlike Unity's messages, only a method of that name taking no arguments is called on
            // each MonoBehaviour.
            component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
        }
    }

    public static string PathOf(Transform transform)
    {
        return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }

    /// <summary>
    /// The active object at that full path, or else the first active one whose path ends with it;
    /// "path#n" takes the n-th such object.
    /// </summary>
    public static GameObject Find(string path)
    {
        GameObject match = null;
        int hash = path.LastIndexOf('#');
        // Unlike GameObject.Find, the path may be the tail of a full path and may end in "#n" or a
        // cell tag. For example, "Button#2" skips the first active match and returns the second.
        int skip = hash > 0 ? int.Parse(path.Substring(hash + 1)) - 1 : 0;
        path = hash > 0 ? path.Substring(0, hash) : path;
        foreach (var root in EngineLoop.Roots.ToList())
        {
            Walk(root.transform, t =>
            {
                string full = PathOf(t);
                // The cell tag lets "Land@1,0" match a cell named Land whose grid point is 1,0.
                // The skip counter only counts down on matches, so the n-th match in
                // root-then-depth-first order is chosen.
                if (match == null && t.gameObject.activeInHierarchy && (full == path || full.EndsWith("/" + path) || (full + CellTag(t)).EndsWith("/" + path)) && skip-- == 0)
                {
                    match = t.gameObject;
                }
            });
        }
        return match;
    }

    private static void Walk(Transform transform, Action<Transform> visit)
    {
        visit(transform);
        for (int i = 0; i < transform.childCount; i++)
        {
            Walk(transform.GetChild(i), visit);
        }
    }

    /// <summary>
    /// The scene's name, then the active objects, one a line and indented by depth, with what each shows.
    /// </summary>
    public static string Show()
    {
        var text = new System.Text.StringBuilder();
        text.Append("scene: ").AppendLine(SceneManager.GetActiveScene().name);
        foreach (var root in EngineLoop.Roots.ToList())
        {
            ShowTree(root.transform, 0, text);
        }
        return text.ToString();
    }

    private static void ShowTree(Transform transform, int depth, System.Text.StringBuilder text)
    {
        // Unlike Show's summary, this tests activeSelf, so an inactive object and its whole
        // subtree are left out.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        text.Append(new string(' ', depth * 2)).Append(transform.name).Append(GridOf(transform));
        foreach (var component in transform.GetComponents<Component>())
        {
            switch (component)
            {
                case Text label when label.text != null && label.text != "":
                    text.Append(" [text: ").Append(label.text.Replace("\n", " ")).Append(']');
                    break;
                case GuideHighlightMask mask when mask.arrow != null:
                    text.Append(" [hole over: ").Append(mask.arrow.name).Append(']');
                    break;
                case Toggle toggle:
                    text.Append(" [toggle: ").Append(toggle.isOn).Append(']');
                    break;
                case Slider slider:
                    text.Append(" [slider: ").Append(slider.value.ToString("0.##")).Append(']');
                    break;
                case Image image when !image.enabled:
                    text.Append(" [hidden]");
                    break;
                case Image image when image.fillAmount < 1:
                    text.Append(" [fill: ").Append(image.fillAmount.ToString("0.##")).Append(']');
                    break;
                case CanvasGroup group:
                    text.Append(" [alpha: ").Append(group.alpha.ToString("0.##")).Append(']');
                    break;
                case SpriteRenderer renderer when !renderer.enabled:
                    text.Append(" [hidden]");
                    break;
                case SpriteRenderer renderer when renderer.sprite != null:
                    text.Append(" [sprite: ").Append(renderer.sprite.name).Append(']');
                    break;
                case AudioSource source when source.isPlaying && source.clip != null:
                    text.Append(" [playing: ").Append(source.clip.name).Append(source.loop ? " loop" : "").Append(" volume ").Append(source.volume.ToString("0.##")).Append(']');
                    break;
            }
        }
        foreach (Image image in transform.GetComponents<Image>())
        {
            if (image.enabled && image.sprite != null)
            {
                text.Append(" [sprite: ").Append(image.sprite.name).Append(']');
            }
        }
        // This cast assumes every shown object has a RectTransform.
        var rect = (RectTransform)transform;
        if (transform.root.name == "UIRoot" && rect.anchoredPosition != Vector2.zero)
        {
            text.Append(" [at: ").Append(rect.anchoredPosition.x.ToString("0.##")).Append(',').Append(rect.anchoredPosition.y.ToString("0.##")).Append(']');
        }
        if (transform.root.name == "UIRoot" && transform.localScale != Vector3.one)
        {
            text.Append(" [scale: ").Append(transform.localScale.x.ToString("0.##")).Append(']');
        }
        text.AppendLine();
        for (int i = 0; i < transform.childCount; i++)
        {
            ShowTree(transform.GetChild(i), depth + 1, text);
        }
    }

    /// <summary>
    /// The scene table: what each scene's root objects are, as the scene files would hold them.
    /// </summary>
    private static void BuildScene(string name)
    {
        if (name == StartScene)
        {
            MainCamera();
            var uiRoot = SceneObject("UIRoot");
            uiRoot.transform.Find("UIWidgetPoolManager").GetComponent<UIWidgetPoolManager>().WidgetPoolRoot.gameObject.SetActive(false);
            var main = new GameObject("GameMain");
            main.SetActive(false);
            main.AddComponent<GameMain>().UIRoot = uiRoot;
            main.SetActive(true);
            new GameObject("SceenManager").AddComponent<SceenManager>();
        }
        else if (name == AssetUtil.GetSceneAsset("Loading", false))
        {
            SceneObject("Loading").AddComponent<AsyncLoadScene>();
        }
        else if (name == AssetUtil.GetSceneAsset("SpecialGame"))
        {
            BuildSpecialGame();
        }
        else if (LevelRow(name) is SGScene row)
        {
            BuildLevel(row);
        }
    }

    private static GameObject MainCamera()
    {
        var camera = SceneObject("Main Camera");
        camera.tag = "MainCamera";
        camera.GetComponent<Camera>();
        camera.transform.Find("CameraTempPosition");
        return camera;
    }

    /// <summary>
    /// A scene object: its children and components are made blank on first ask.
    /// </summary>
    private static GameObject SceneObject(string name)
    {
        return GameObject.CreateBlank(name);
    }
}
