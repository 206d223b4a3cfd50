using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: loads the menu and runs the frame loop, taking a player's clicks and keys as commands.
Scenes.Register();
SceneManager.LoadScene(1);
// The first frame loads the menu, the second wakes and starts it.
Engine.Run(2f / 60);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.Length > 0 ? words[0] : "")
        {
            case "click": Click(words[1], words[2]); break;
            case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            default: Console.WriteLine("commands: click OBJECT METHOD, key R, wait SECONDS, show"); break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine((e.InnerException ?? e).Message);
    }
}

// As a UI button's click: the public method of the object's component that has it.
static void Click(string objectName, string method)
{
    foreach (Component c in GameObject.Find(objectName).GetComponents<Component>())
    {
        MethodInfo m = c.GetType().GetMethod(method, Type.EmptyTypes);
        if (m != null)
        {
            m.Invoke(c, null);
            return;
        }
    }
    Console.WriteLine($"{objectName} has no {method}");
}

static void Show()
{
    Console.WriteLine(FormattableString.Invariant($"scene {SceneManager.GetActiveScene().buildIndex}, volume {AudioListener.volume}"));
    foreach (GameObject o in Engine.objects)
    {
        string shown = $"{o.name} at {o.transform.position} turned {o.transform.eulerAngles}";
        if (o.transform.parent != null) shown += " under " + o.transform.parent.gameObject.name;
        foreach (Component c in o.GetComponents<Component>())
        {
            shown += c switch
            {
                Text t => $", text \"{t.text}\"",
                Canvas canvas => canvas.enabled ? ", canvas enabled" : ", canvas disabled",
                Button b => b.interactable ? ", button interactable" : ", button locked",
                Image i => ", sprite " + i.sprite?.name,
                AudioSource a => a.isPlaying ? ", playing" : ", silent",
                _ => "",
            };
        }
        Console.WriteLine(shown);
    }
}
