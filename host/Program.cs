// The start: does the engine's part. It builds each scene's objects when the scene loads, starts
// "Scenes/Intro", runs frames at a fixed step and turns the commands on standard input into taps.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GALDETRO.Host
{
    public static class Program
    {
        public const float Step = 1f / 30f;

        public static void Main()
        {
            Scenes.Register();
            UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.Intro);
            StandIn.Frame(Step);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line.Trim());
                if (words[0] == "quit")
                    break;
                try
                {
                    Run(words);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error: " + e.Message);
                }
            }
        }

        private static void Run(string[] words)
        {
            string argument = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "click":
                    Click(argument);
                    break;
                case "press":
                    StandIn.Touch(new Vector2(Number(words[1]), Number(words[2])));
                    break;
                case "release":
                    StandIn.Touch(null);
                    break;
                case "key":
                    StandIn.Key((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
                    StandIn.Frame(Step);
                    StandIn.Frame(Step);
                    break;
                case "wait":
                    StandIn.Run(Number(argument), Step);
                    break;
                case "focus":
                    StandIn.Focus(argument == "on");
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("Unknown command: " + words[0]);
                    break;
            }
        }

        private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>A tap on the active button or toggle of that name, then one frame. The tap reaches the
        /// object's EventTrigger (pointer down, up, click) even when the button is not interactable.</summary>
        public static void Click(string name)
        {
            var button = Active<Button>().FirstOrDefault(b => b.name == name);
            var toggle = Active<Toggle>().FirstOrDefault(t => t.name == name);
            var target = button != null ? button.gameObject : toggle?.gameObject;
            if (target != null)
                foreach (var type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick })
                    foreach (var trigger in target.GetComponents<EventTrigger>())
                        foreach (var entry in trigger.triggers.Where(e => e.eventID == type))
                            entry.callback.Invoke(new BaseEventData());
            if (button != null && button.interactable)
                button.onClick.Invoke();
            else if (toggle != null)
                toggle.isOn = !toggle.isOn;
            else
                Console.WriteLine(button != null ? name + " is not interactable" : "No active button or toggle " + name);
            StandIn.Frame(Step);
        }

        /// <summary>Prints the screen: the active texts, buttons and toggles of the loaded scenes.</summary>
        public static void Show()
        {
            Console.WriteLine("Scenes: " + string.Join(", ", StandIn.LoadedScenes.Select(s => s.name)));
            foreach (var text in Active<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
                Console.WriteLine("  text   " + text.name + ": " + text.text.Replace("\n", " "));
            foreach (var button in Active<Button>())
                Console.WriteLine("  button " + button.name + (button.interactable ? "" : " (not interactable)"));
            foreach (var toggle in Active<Toggle>())
                Console.WriteLine("  toggle " + toggle.name + ": " + (toggle.isOn ? "on" : "off"));
        }

        public static System.Collections.Generic.IEnumerable<T> Active<T>() where T : Behaviour =>
            StandIn.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).Where(c => c.enabled);
    }
}
