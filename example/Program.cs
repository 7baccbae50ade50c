using System;
using System.Collections.Generic;
using System.IO;
using MyTool.Tools;
using MyTool.UnityComponents;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyTool.Example
{
    /// <summary>
    /// Entity for the Items table, which LodMgr fills. Its fields are public and use the column
    /// names of that table.
    /// </summary>
    public class Item
    {
        public int id;
        public string name;
        public double price;

        public override string ToString()
        {
            return $"{id} {name} {price}";
        }
    }

    /// <summary>
    /// Plays Unity's part on the stand-in engine: a tiny scene, frames and pointer events.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Simulated clock in seconds. Only Run moves it forward, and the timer callbacks print it.
        /// </summary>
        static float now;

        /// <summary>
        /// Steps in frames of 0.25 s until now reaches its old value plus seconds. From 0, Run(4f)
        /// runs 16 frames. Run(0.3f) would run 2 frames and end at 0.5, because the loop only
        /// checks the clock between whole frames.
        /// </summary>
        static void Run(float seconds)
        {
            for (float end = now + seconds; now < end;)
            {
                now += 0.25f;
                Engine.Frame(0.25f);
            }
        }

        public static void Main()
        {
            // LodMgr reads Databases/ two levels above the data path.
            Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Game", "Assets");
            var dic = new Dictionary<int, Item>();
            LodMgr.LoadDataDic(dic, "id", "Items");
            foreach (var pair in dic) Console.WriteLine($"LoadDataDic [{pair.Key}] {pair.Value}");
            var list = new List<Item>();
            LodMgr.LoadDataList(list, "Items");
            foreach (Item item in list) Console.WriteLine($"LoadDataList {item}");
            // The argument is an assembly-qualified name, type then assembly. The program prints
            // the runtime type of the object that comes back.
            Console.WriteLine($"GetCsvEntityClass {LodMgr.GetCsvEntityClass("MyTool.Example.Item, example").GetType()}");

            var perSecond = new CallbackFloat();
            perSecond.AddListener(s => Console.WriteLine($"{now:F2}s Timer second {s}"));
            // MyToolsTests expects the per-second listener to get 1, 2 and 3 and then the end
            // callback, so this should print at 1, 2 and 3 s and then report done.
            MyTools.Timer(3f, perSecond, () => Console.WriteLine($"{now:F2}s Timer done"));
            int cycles = 0;
            // The callback refers to loop, so the variable is declared first and then given the
            // returned tween. When the callback runs, loop already holds that tween.
            DG.Tweening.Tween loop = null;
            loop = MyTools.TimerLoop(1f, () => { Console.WriteLine($"{now:F2}s TimerLoop cycle {++cycles}"); if (cycles == 3) loop.Kill(); });
            // 16 frames of 0.25 s. This covers the 3 s timer and the looping timer's cycles, and
            // the looping timer kills itself on its third cycle.
            Run(4f);
            Console.WriteLine($"Raycast hit: {new Ray(new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f)).Raycast(out _, 100f, 1)}");

            var go = new GameObject("Button");
            Image image = go.AddComponent<Image>();
            UI_Click button = go.AddComponent<UI_Click>();
            button.color = true;
            button.downColor = new Color(1f, 0f, 0f);
            button.effectEnter = button.effectExit = button.music = true;
            button.customAudioSource = go.AddComponent<AudioSource>();
            button.customAudioClip = new AudioClip { name = "click.wav" };
            button.SetOnClick(() => Console.WriteLine("  click listener"));
            button.SetOnDrag(() => Console.WriteLine("  drag listener"));
            // This first frame runs Start on the new components before any event is sent.
            Run(0.25f);
            var pointer = new PointerEventData();
            // Calls one handler and then advances a single 0.25 s frame, so each printed scale and
            // colour shows where the tweens are 0.25 s after that event.
            Action<string, Action> send = (name, handler) =>
            {
                handler();
                Run(0.25f);
                Console.WriteLine($"{name}: scale {go.transform.localScale} colour {image.color}");
            };
            send("enter", () => button.OnPointerEnter(pointer));
            send("down", () => button.OnPointerDown(pointer));
            send("up", () => button.OnPointerUp(pointer));
            send("click", () => button.OnPointerClick(pointer));
            send("drag", () => button.OnDrag(pointer));
            send("exit", () => button.OnPointerExit(pointer));
            button.SetInteractable(false);
            // While the button is not interactable, a press is expected to leave the scale and
            // colour where they were.
            send("down while not interactable", () => button.OnPointerDown(pointer));
            button.SetInteractable(true);
            button.ClearAllEvents();
            // Listeners are dropped by ClearAllEvents, so this click should print no "click
            // listener" line.
            send("click after ClearAllEvents", () => button.OnPointerClick(pointer));

            UI_Effect other = MakePanel("Other", null);
            // Panel lists Other in off_Other_Effect, so opening Panel hides Other. Other lists
            // nothing, so it never hides Panel.
            UI_Effect panel = MakePanel("Panel", other);
            Run(0.25f);
            Toggle("Other DoScale open", other, other.DoScale);
            Toggle("Panel DoScale open (closes Other)", panel, panel.DoScale);
            Toggle("Panel DoScale closed", panel, panel.DoScale);
            Toggle("Panel DoPosition open", panel, panel.DoPosition);
            Console.WriteLine($"Other: shown {other.targetObj.activeSelf}, scale {other.targetObj.transform.localScale}");
        }

        /// <summary>
        /// Puts the effect on its own GameObject and sets it to drive a separate target, named
        /// after the panel. The target starts hidden, so the first toggle opens it.
        /// </summary>
        static UI_Effect MakePanel(string name, UI_Effect other)
        {
            UI_Effect effect = new GameObject(name + "Effect").AddComponent<UI_Effect>();
            effect.targetObj = new GameObject(name);
            effect.targetObj.SetActive(false);
            effect.UES.targetScale = new Vector3(1.5f, 1.5f, 1f);
            effect.UEP.targetPosition = new Vector3(0f, 200f, 0f);
            // An empty array, not null, stands for no other panels.
            effect.off_Other_Effect = other == null ? new UI_Effect[0] : new[] { other };
            return effect;
        }

        /// <summary>
        /// Runs one toggle, advances one 0.25 s frame, and prints whether the target is shown and
        /// its scale and position.
        /// </summary>
        static void Toggle(string name, UI_Effect effect, Action toggle)
        {
            toggle();
            Run(0.25f);
            Transform target = effect.targetObj.transform;
            Console.WriteLine($"{name}: shown {effect.targetObj.activeSelf}, scale {target.localScale}, position {target.localPosition}");
        }
    }
}
