// The start: the host's part of the game, in place of the Unity player. It adds the scenes
// (Scenes.cs), loads "Menu", then reads typed lines until its input ends:
//   click NAME                  a click on the named button
//   tap X Y, tapui X Y          a tap at a screen point (tapui: over a UI object)
//   swipe X1 Y1 X2 Y2           a swipe from one screen point to another
//   wait SECONDS                runs the frames for that long
//   call TYPE METHOD [ARG ...]  what another script would call on the scene's TYPE
// The first argument names the PlayerPrefs file (PlayerPrefs.txt).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        Scenes.Add();
        SceneManager.LoadSceneAsync("Menu");
        Player.Run(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Vector2 At(int i) => new Vector2(float.Parse(w[i], CultureInfo.InvariantCulture), float.Parse(w[i + 1], CultureInfo.InvariantCulture));
        switch (w.FirstOrDefault())
        {
            case "click":
                if (!Scenes.Buttons.TryGetValue(w[1], out var button) || !button.Click())
                    Console.WriteLine(w[1] + " takes no click");
                break;
            case "tap":
            case "tapui":
                EventSystem.current.pointerOverUI = w[0] == "tapui";
                LeanTouch.Press(At(1), At(1));
                EventSystem.current.pointerOverUI = false;
                break;
            case "swipe":
                LeanTouch.Press(At(1), At(3));
                break;
            case "wait":
                Player.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "call":
                var target = UnityEngine.Object.FindObjectOfType(typeof(GameManager).Assembly.GetType(w[1]));
                var method = target.GetType().GetMethod(w[2]);
                var values = method.GetParameters().Select((p, i) => i + 3 >= w.Length ? p.DefaultValue
                    : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, w[i + 3])
                    : Convert.ChangeType(w[i + 3], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                var result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
                if (method.ReturnType != typeof(void))
                    Console.WriteLine(w[2] + " gives " + result);
                break;
            case null:
                break;
            default:
                Console.WriteLine("click NAME | tap X Y | tapui X Y | swipe X1 Y1 X2 Y2 | wait SECONDS | call TYPE METHOD [ARG ...]");
                break;
        }
    }
}
