// The start example. It does Unity's part and no more: creates the Boot object as the game's first
// scene holds it, runs frames on the engine stand-in, prints what the game logs, and turns typed
// lines into input:
//   esc       presses Escape
//   confirm   clicks Confirm in the open message box
//   cancel    clicks Cancel in the open message box
// It ends when the game quits or input ends.
using System;
using UnityEngine;

Host.onLog = line => Console.WriteLine("log: " + line);
BuildMsgBoxPrefab();
new GameObject("Boot").AddComponent<Boot>();
Run();

string input;
while (!Host.HasQuit && (input = Console.ReadLine()) != null)
{
    string command = input.Trim().ToLowerInvariant();
    if (command == "esc")
    {
        Host.PressKey(KeyCode.Escape);
    }
    else if (command == "confirm" || command == "cancel")
    {
        GameObject button = GameObject.Find(command == "confirm" ? "Confirm" : "Cancel");
        if (button != null) UICamera.Notify(button, "OnClick");
    }
    Run();
}
Console.WriteLine(Host.HasQuit ? "the game quit" : "input ended");

// Runs a few frames at 45 a second, then shows the level and the open message box, if any.
static void Run()
{
    Host.Frame(1f / 45, 10);
    Console.WriteLine("level: " + Application.loadedLevelName);
    GameObject title = GameObject.Find("TitleLabel");
    if (title != null)
        Console.WriteLine("box: " + title.GetComponent<UILabel>().text + " - " + GameObject.Find("MessageLabel").GetComponent<UILabel>().text);
}

// The message box prefab, as the engine would load it: two labels and two buttons.
static void BuildMsgBoxPrefab()
{
    GameObject prefab = Host.Prefab("Prefabs/UI/UIMsgBox");
    UIMsgBox box = prefab.AddComponent<UIMsgBox>();
    box.titleLabel = Part(prefab, "TitleLabel").AddComponent<UILabel>();
    box.messageLabel = Part(prefab, "MessageLabel").AddComponent<UILabel>();
    box.confirmBtn = Part(prefab, "Confirm");
    box.cancelBtn = Part(prefab, "Cancel");
}

static GameObject Part(GameObject parent, string name)
{
    GameObject go = new GameObject(name);
    go.transform.parent = parent.transform;
    return go;
}
