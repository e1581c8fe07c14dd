// The host's part of the plain Unity stand-in: makes a GameObject with the named start component,
// runs the frame loop at about 60 fps and feeds Input from lines read on standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;

static class Player
{
    static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.WriteLine("usage: Player <start component> [seconds]");
            return 2;
        }
        double seconds = args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 10;
        Type start = null;
        foreach (Type t in Assembly.Load("Program").GetTypes())
            if ((t.Name == args[0] || t.FullName == args[0]) && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract)
                start = t;
        if (start == null)
        {
            Console.WriteLine("Start component '" + args[0] + "' was not found in the Program assembly (is its file compiled?).");
            return 1;
        }
        Thread reader = new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) lines.Enqueue(l);
        });
        reader.IsBackground = true;
        reader.Start();

        new GameObject(start.Name).AddComponent(start);
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        bool release = false;
        KeyCode releaseKey = KeyCode.None;
        Vector3 mouse = Vector3.zero;
        bool down = false, quit = false;
        while (clock.Elapsed.TotalSeconds < seconds && !Application.quitRequested)
        {
            bool released = release || releaseKey != KeyCode.None;
            if (release) { Input.SetMouse(mouse.x, mouse.y, false); down = false; release = false; }
            if (releaseKey != KeyCode.None) { Input.SetKey(releaseKey, false); releaseKey = KeyCode.None; }
            string line;
            bool typed = false;
            // A key or click is released at the top of the next pass, so it stays pressed for just
            // one frame; at most one text, key or click command is taken each frame.
            while (!released && !typed && clock.Elapsed.TotalSeconds >= waitUntil && !release && releaseKey == KeyCode.None && lines.TryDequeue(out line))
            {
                string[] p = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0) continue;
                string rest = p.Length > 1 ? p[1] : "";
                string[] xy = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (p[0])
                    {
                        case "click": mouse = new Vector3(F(xy[0]), F(xy[1])); down = true; release = true; break;
                        case "down": mouse = new Vector3(F(xy[0]), F(xy[1])); down = true; break;
                        case "up": mouse = new Vector3(F(xy[0]), F(xy[1])); down = false; break;
                        case "move": mouse = new Vector3(F(xy[0]), F(xy[1])); break;
                        case "key": releaseKey = (KeyCode)Enum.Parse(typeof(KeyCode), rest.Trim(), true); Input.SetKey(releaseKey, true); break;
                        case "text": Input.AddText(rest); typed = true; break;
                        case "wait": waitUntil = clock.Elapsed.TotalSeconds + F(rest); break;
                        case "quit": quit = true; break;
                        default: Console.WriteLine("player: unknown command '" + line + "'"); break;
                    }
                }
                catch (Exception e) { Console.WriteLine("player: bad command '" + line + "': " + e.Message); }
                Input.SetMouse(mouse.x, mouse.y, down);
                if (quit) break;
            }
            double now = clock.Elapsed.TotalSeconds;
            Engine.Step((float)Math.Max(now - last, 1e-4));
            last = now;
            if (quit) break;
            // Frames are paced at a fixed 1/60 second, and Application.targetFrameRate is never
            // read, whereas in Unity that setting changes the frame pacing.
            double sleep = 1.0 / 60 - (clock.Elapsed.TotalSeconds - now);
            if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
        }
        Engine.Quit();
        return 0;
    }
}
