// The example host: it plays the engine's part for the game's scripts. It loads the level
// "mountain_lion", then reads a player's commands from standard input, one a line:
//   wait SECONDS               run frames for that long, then print the status line
//   send OBJECT METHOD [OTHER] SendMessage to OBJECT; OTHER is the other party of a contact
//   axis NAME VALUE            set the joystick's input axis
//   show OBJECT COMPONENT MEMBER   print a field or property of a component
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        MountainLionLevel.Register();
        MountainLionLevel.Load(args.Length > 0 ? int.Parse(args[0]) : 0);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string reply = Execute(line);
            if (reply != null)
            {
                Console.WriteLine(reply);
            }
        }
    }

    /// <summary>
    /// Carries out one command line; returns what it prints, or null.
    /// </summary>
    public static string Execute(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return null;
        }

        float number;
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            EngineHost.Run(number);
            return Status();
        }
        if (words[0] == "axis" && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            EngineHost.SetAxis(words[1], number);
            return null;
        }
        if (words[0] == "send" && (words.Length == 3 || words.Length == 4))
        {
            return Send(words);
        }
        if (words[0] == "show" && words.Length == 4)
        {
            return Show(words[1], words[2], words[3]);
        }
        return "wrong command: " + line.Trim();
    }

    static string Send(string[] words)
    {
        // As in the engine, a loaded level has started before input or a contact reaches it.
        EngineHost.StartPending();
        GameObject target = GameObject.Find(words[1]);
        if (target == null)
        {
            return "no object named " + words[1];
        }
        if (words.Length == 3)
        {
            target.SendMessage(words[2]);
            return null;
        }

        GameObject other = GameObject.Find(words[3]);
        if (other == null)
        {
            return "no object named " + words[3];
        }
        if (words[2] == "OnCollisionEnter")
        {
            target.SendMessage(words[2], new Collision(other));
        }
        else if (words[2] == "OnTriggerEnter" || words[2] == "OnTriggerStay" || words[2] == "OnTriggerExit")
        {
            target.SendMessage(words[2], other.GetComponent<Collider>());
        }
        else
        {
            return "only a contact takes another object: " + words[2];
        }
        return null;
    }

    static string Show(string objectName, string componentName, string memberName)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            return "no object named " + objectName;
        }
        foreach (Component component in target.transform.GetComponents<Component>())
        {
            if (component.GetType().Name != componentName)
            {
                continue;
            }
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo field = type.GetField(memberName, flags);
                if (field != null)
                {
                    return Format(field.GetValue(component));
                }
                PropertyInfo property = type.GetProperty(memberName, flags);
                if (property != null)
                {
                    return Format(property.GetValue(component));
                }
            }
            return componentName + " has no member " + memberName;
        }
        return objectName + " has no component " + componentName;
    }

    static string Format(object value)
    {
        if (value is IFormattable)
        {
            return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
        }
        return value == null ? "null" : value.ToString();
    }

    /// <summary>
    /// The game state, the time, the prey count and timer labels, the run and health bars, the
    /// player's coins, score and gems, and the player's position. What the HUD hides shows as "-".
    /// </summary>
    public static string Status()
    {
        return string.Format(CultureInfo.InvariantCulture,
            "state={0} time={1:0.00} prey={2} timer={3} run={4} health={5} coins={6} score={7} gems={8} position={9}",
            SingeltonBase<GameManager>.Instance.GetCurrentGameState(), Time.time, Label("lbl_PreyCount"),
            Label("lbl_TimeHUD"), Fill("bar_RunFill"), Fill("bar_HealthFill1"),
            UserPrefs.totalCoins, UserPrefs.totalScore, UserPrefs.totalGems, GameObject.FindWithTag("Player").transform.position);
    }

    static string Label(string name)
    {
        GameObject label = GameObject.Find(name);
        string text = label == null ? string.Empty : label.GetComponent<Text>().text;
        return text.Length == 0 ? "-" : text;
    }

    static string Fill(string name)
    {
        GameObject bar = GameObject.Find(name);
        return bar == null ? "-" : bar.GetComponent<Image>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
