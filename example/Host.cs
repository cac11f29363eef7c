// The host's part: runs the engine stand-in's frames, plays a player's typed commands into the
// game and prints what the player would see and hear that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Cinemachine;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.InputSystem.Switch;
using UnityEngine.InputSystem.XInput;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class Host
{
    public const float FrameTime = 1f / 60;
    public static readonly Vector3 PlayerStart = new Vector3(0, 0, -12);
    private static Host active;

    private readonly TextWriter output;
    private readonly List<(string label, Func<string> value)> views = new List<(string, Func<string>)>();
    private readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    private InputDevice device;
    private GameObject pointed;

    public readonly GameAssets Assets;
    public readonly List<string> Errors = new List<string>();
    public bool Closed { get; private set; }

    static Host()
    {
        AudioSource.started += (source, clip) => active?.Heard(source, clip);
        Application.quitting += () => active?.Close();
        Application.logMessageReceived += (message, stackTrace, type) =>
        {
            if (type == LogType.Exception || type == LogType.Error) active?.Errors.Add(message + "\n" + stackTrace);
        };
    }

    /// <summary>Starts the game at the main menu, printing to output.</summary>
    public Host(TextWriter output)
    {
        active = this;
        this.output = output;
        Engine.Reset();
        device = Keyboard.current;
        Assets = new GameAssets();
        Engine.Scenes[0] = () => Scenes.MainMenu(this);
        Engine.Scenes[1] = () => Scenes.Game(this);
        Engine.LoadScene(0);
        Engine.Frame(FrameTime);
        Show();
    }

    public static string FaceName(Vector3Int normal) =>
        normal == Vector3Int.up ? "up" : normal == Vector3Int.down ? "down" : normal == Vector3Int.left ? "left" :
        normal == Vector3Int.right ? "right" : normal == Vector3Int.forward ? "forward" : "back";

    private static Vector3Int Direction(string name) =>
        Scenes.Normals.Select(n => (Vector3Int?)n).FirstOrDefault(n => FaceName(n.Value) == name) ?? throw new ArgumentException("no direction " + name);

    /// <summary>Runs one line of commands; commands split by commas run one frame apart.</summary>
    public void Execute(string line)
    {
        line = line.Trim();
        if (line == "" || line.StartsWith("#")) return;
        try
        {
            foreach (var command in line.Split(',')) Run(command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            output.WriteLine("? " + e.Message);
        }
        Settle();
        Show();
    }

    private void Run(string[] words)
    {
        string Arg(int i) => i < words.Length ? words[i] : throw new ArgumentException($"'{words[0]}' needs more words");
        switch (words[0])
        {
            case var key when key.Length == 1 && "udlrfbxyz123456".Contains(char.ToLowerInvariant(key[0])):
                Tap(key[0]);
                break;
            case "undo":
            case "restart":
            case "pause":
            case "interact":
                var input = UnityEngine.Object.FindObjectOfType<PlayerInput>();
                var action = char.ToUpperInvariant(words[0][0]) + words[0].Substring(1);
                input.Send(action, true);
                Frames(1);
                input.Send(action, false);
                Frames(1);
                break;
            case "drag":
                Drag(Arg(1), Arg(2), Arg(3));
                break;
            case "walk":
                var player = GameObject.Find("Player") ?? throw new ArgumentException("no player here");
                player.transform.position = Arg(1) == "start" ? PlayerStart : (GameObject.Find(Arg(1)) ?? throw new ArgumentException("no zone " + Arg(1))).transform.position;
                Frames(1);
                break;
            case "point":
                Point(Find(Arg(1)));
                Frames(1);
                break;
            case "click":
                var target = Find(Arg(1));
                Point(target);
                ExecuteEvents.Execute<IPointerDownHandler>(target, h => h.OnPointerDown(new PointerEventData()));
                ExecuteEvents.Execute<IPointerUpHandler>(target, h => h.OnPointerUp(new PointerEventData()));
                ExecuteEvents.Execute<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData()));
                Frames(1);
                break;
            case "set":
                Change(Find(Arg(1)), Arg(2));
                Frames(1);
                break;
            case "device":
                device = Arg(1) switch
                {
                    "keyboard" => Keyboard.current,
                    "playstation" => new DualShockGamepad(),
                    "xbox" => new XInputController(),
                    "switch" => new SwitchProControllerHID(),
                    "gamepad" => new Gamepad(),
                    _ => throw new ArgumentException("no device " + Arg(1)),
                };
                foreach (var playerInput in UnityEngine.Object.FindObjectsOfType<PlayerInput>()) Pair(playerInput);
                Frames(1);
                break;
            case "wait":
                Frames((int)Math.Round(float.Parse(Arg(1), CultureInfo.InvariantCulture) / FrameTime));
                break;
            case "look":
                shown.Clear();
                break;
            case "quit":
                Close();
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    private static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("nothing called " + name + " is shown");

    public void Pair(PlayerInput input) => input.Pair(device);

    /// <summary>Presses a key for one frame; an upper-case letter holds Shift with it.</summary>
    private void Tap(char key)
    {
        var keyboard = Keyboard.current;
        var control = (KeyControl)typeof(Keyboard).GetField(char.IsDigit(key) ? $"digit{key}Key" : $"{char.ToLowerInvariant(key)}Key").GetValue(keyboard);
        if (char.IsUpper(key)) keyboard.shiftKey.Press();
        control.Press();
        Frames(1);
        control.Release();
        keyboard.shiftKey.Release();
    }

    /// <summary>
    /// Looks at the sticker at offset from the face's centre (such as up+left, or centre), holds
    /// interact and moves the view two grid steps' worth towards the direction, then lets go.
    /// </summary>
    private void Drag(string face, string offset, string direction)
    {
        var normal = Direction(face);
        var from = (Vector3)normal * 1.5f * Scenes.Grid;
        if (offset != "centre" && offset != "center")
            foreach (var part in offset.Split('+')) from += (Vector3)Direction(part) * Scenes.Grid;
        var view = (UnityEngine.Object.FindObjectOfType<MouseControl>() ?? throw new ArgumentException("nothing to drag here")).transform;
        view.position = from + (Vector3)normal * 6;
        view.rotation = Quaternion.LookRotation(-(Vector3)normal, normal.y != 0 ? Vector3.forward : Vector3.up);
        var input = UnityEngine.Object.FindObjectOfType<PlayerInput>();
        input.Send("Interact", true);
        Frames(1);
        for (int i = 0; i < 8; i++)
        {
            view.position += (Vector3)Direction(direction) * 0.25f;
            Frames(1);
        }
        input.Send("Interact", false);
        Frames(1);
    }

    private void Point(GameObject target)
    {
        if (pointed == target) return;
        if (pointed) ExecuteEvents.Execute<IPointerExitHandler>(pointed, h => h.OnPointerExit(new PointerEventData()));
        pointed = target;
        ExecuteEvents.Execute<IPointerEnterHandler>(target, h => h.OnPointerEnter(new PointerEventData()));
    }

    private static void Change(GameObject control, string value)
    {
        if (control.TryGetComponent(out Slider slider)) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (control.TryGetComponent(out Toggle toggle)) toggle.isOn = value == "on";
        else if (control.TryGetComponent(out TMP_Dropdown dropdown)) dropdown.value = (int)Enum.Parse<PostProcessingLevel>(value, true);
        else throw new ArgumentException(control.name + " is not a setting");
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count && !Closed; i++) Engine.Frame(FrameTime);
    }

    /// <summary>Runs frames until nothing is turning or moving, while time runs, for at most a minute, and one frame more.</summary>
    private void Settle()
    {
        Frames(1);
        for (int i = 0; i < 3600 && DOTween.TotalPlayingTweens() > 0 && Time.timeScale > 0 && !Closed; i++) Engine.Frame(FrameTime);
        // One more frame, so that the scripts see what the last tween left.
        Frames(1);
    }

    private void Close()
    {
        if (Closed) return;
        Closed = true;
        output.WriteLine("The game has closed.");
    }

    private void Heard(AudioSource source, AudioClip clip)
    {
        var kind = source.gameObject.name == "Voice" ? "voice" : "sound";
        output.WriteLine(source.pitch == 1 ? $"{kind}: {clip.name}" : $"{kind}: {clip.name} (pitch {source.pitch:0.00})");
    }

    public void LevelCompleted(int level) => output.WriteLine($"Level {level + 1} complete!");

    /// <summary>Prints each view whose text changed since it was last printed.</summary>
    private void Show()
    {
        foreach (var (label, value) in views)
        {
            var text = value() ?? "";
            if (shown.TryGetValue(label, out var before) ? before == text : text == "") continue;
            shown[label] = text;
            output.WriteLine(text == "" ? $"{label}: -" : text.Contains('\n') ? $"{label}:\n{text}" : $"{label}: {text}");
        }
    }

    private static string Active(params string[] names) => string.Join(", ", names.Where(n => GameObject.Find(n)));

    private static string Strip(string richText) => Regex.Replace(richText, "<[^>]*>", "");

    private void SharedViews()
    {
        views.Clear();
        shown.Clear();
        pointed = null;
        views.Add(("prompts", () => Active("KeyboardPrompt", "GamepadPrompt", "PlaystationPrompt", "XBoxPrompt", "SwitchPrompt")));
        views.Add(("pointer", () => pointed ? $"{pointed.name} (scale {pointed.transform.localScale.x:0.0})" : ""));
        views.Add(("settings", () => GameObject.Find("FOVSlider") is GameObject fov
            ? $"FOV {fov.GetComponent<Slider>().value}, quality {(PostProcessingLevel)Find("QualityDropdown").GetComponent<TMP_Dropdown>().value}, " +
              $"sensitivity {Find("SensitivitySlider").GetComponent<Slider>().value}, invert X {(Find("InvertXToggle").GetComponent<Toggle>().isOn ? "on" : "off")}, " +
              $"invert Y {(Find("InvertYToggle").GetComponent<Toggle>().isOn ? "on" : "off")}"
            : ""));
    }

    public void MainMenuBuilt()
    {
        SharedViews();
        views.Insert(0, ("scene", () => "main menu"));
        views.Add(("panel", () => Active("MainPanel", "LevelSelectPanel", "SettingsPanel")));
        views.Add(("settings hint", () => Active("SettingsHint")));
        views.Add(("settings button entered", () => SettingsButtonScript.entered ? "yes" : "no"));
        for (int i = 1; i <= Assets.Levels.Length; i++)
        {
            var name = "Level" + i;
            views.Add(($"level {i} button", () => GameObject.Find(name) is GameObject button ? LevelButton(button, name) : ""));
        }
    }

    private static string LevelButton(GameObject button, string name)
    {
        var label = Enumerable.Range(0, button.transform.childCount).Select(button.transform.GetChild).FirstOrDefault(c => c.name == "Text(Clone)")?.GetComponent<TMP_Text>();
        var text = label == null ? "(no label)" : label.fontStyle == FontStyles.Underline ? $"\"{label.text}\" underlined" : $"\"{label.text}\"";
        if (GameObject.Find(name + "Complete") is GameObject complete)
            return $"{text}, complete{(complete.transform.localScale.x < 0.99f ? " (revealing)" : "")}, best {Find(name + "Moves").GetComponent<TMP_Text>().text} moves in {Find(name + "Time").GetComponent<TMP_Text>().text}";
        if (GameObject.Find(name + "Attempted") is GameObject attempted)
            return $"{text}, attempted{(attempted.transform.localScale.x < 0.99f ? " (revealing)" : "")}";
        return text + ", not played";
    }

    public void GameBuilt(Cube cube, CinemachineVirtualCamera virtualCamera)
    {
        SharedViews();
        views.Insert(0, ("scene", () => "game"));
        views.Add(("level", () => Find("LevelText").GetComponent<TMP_Text>().text));
        views.Add(("moves", () => cube.Moves.ToString()));
        views.Add(("cube", () => "  " + Strip(cube.GetCubeState().ToString()).Replace("\n", "\n  ").Replace(" \t ", " ").Replace(":\t", ":")));
        views.Add(("pause menu", () => Active("PausePanel") == "" ? "closed" : "open"));
        views.Add(("time", () => Time.timeScale == 0 ? "stopped" : "running"));
        views.Add(("camera FOV", () => virtualCamera.m_Lens.FieldOfView.ToString(CultureInfo.InvariantCulture)));
        views.Add(("post-processing", () => Active("HighVolume", "LowVolume") is var v && v != "" ? v : "off"));
        views.Add(("cursor", () => Cursor.lockState.ToString()));
    }
}
