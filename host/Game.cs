// The start: plays the Unity player's part. It builds the Init scene, runs frames on simulated
// time, builds Main when Init asks for it, takes taps and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Host
{
    public class Game
    {
        /// <summary>Starts the player and lets the first game second run.</summary>
        public static Game Start()
        {
            Engine.sceneLoader = name =>
            {
                if (name == "Main")
                    Scenes.MainScene();
            };
            Scenes.InitScene();
            while (GameObject.Find("UI") == null)
                Engine.Frame();
            Game game = new Game();
            game.Wait(1);
            return game;
        }

        /// <summary>What NGUI's camera does on a tap: OnClick to the tapped object, then a frame.</summary>
        public bool Tap(string name)
        {
            GameObject target = Engine.Find(name);
            if (target == null)
                return false;
            target.SendMessage("OnClick");
            Engine.Frame();
            return true;
        }

        public void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds * Engine.FPS); i > 0; i--)
                Engine.Frame();
        }

        /// <summary>Each active object under the UI with its text, sprite or picture; workers summed.</summary>
        public string Look()
        {
            StringBuilder screen = new StringBuilder();
            int workers = 0;
            Stack<Transform> todo = new Stack<Transform>();
            todo.Push(GameObject.Find("UI").transform);
            while (todo.Count > 0)
            {
                GameObject go = todo.Pop().gameObject;
                if (!go.activeInHierarchy)
                    continue;
                if (go.GetComponent<Man>() != null)
                {
                    workers++;
                    continue;
                }
                List<Transform> children = new List<Transform>();
                foreach (Transform child in go.transform)
                    children.Insert(0, child);
                children.ForEach(todo.Push);
                UIWidget widget = go.GetComponent<UIWidget>();
                if (widget != null && !widget.enabled)
                    continue;
                string text = null;
                if (widget is UILabel && ((UILabel)widget).text != string.Empty)
                    text = ((UILabel)widget).text.Replace("\n", " / ");
                else if (widget is UISprite && ((UISprite)widget).spriteName != string.Empty)
                    text = ((UISprite)widget).spriteName;
                else if (widget is UITexture && ((UITexture)widget).mainTexture != null)
                    text = string.Format("picture {0}x{1}", widget.width, widget.height);
                else if (go.GetComponent<UIInput>() != null)
                    text = go.GetComponent<UIInput>().value;
                bool tap = go.GetComponent<Button>() != null;
                if (text == null && !tap)
                    continue;
                string path = Engine.Path(go).Replace("UI/scroll/", string.Empty).Replace("UI/", string.Empty);
                screen.AppendLine(path + (tap ? " [tap]" : string.Empty) + (text != null ? ": " + text : string.Empty));
            }
            screen.AppendLine("workers: " + workers);
            List<string> sounds = new List<string>();
            foreach (Transform t in GameObject.Find("SoundPlay").transform)
                if (t.GetComponent<AudioSource>().isPlaying)
                    sounds.Add(t.gameObject.name);
            screen.AppendLine("sounds: " + string.Join(", ", sounds));
            return screen.ToString();
        }

        /// <summary>Android pauses the app before it goes.</summary>
        public void Quit()
        {
            Engine.Pause(true);
        }
    }
}
