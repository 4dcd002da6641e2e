// The host program in Unity's place: builds the scene, then reads commands on standard input, one a
// line, and runs frames of 1/60 s. At the end of input the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Parses with the invariant culture, so 0.5 reads the same on any machine; anything else gives
    /// false and sends the line to the error branch.
    /// </summary>
    static bool Number(string s, out float value)
    {
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    public static void Main()
    {
        Scene scene = Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Only two- and three-word lines name an object, in w[1], as in "show Cart" or "look
            // Cart 2"; named is null for other lengths or when no active object has that name.
            GameObject named = w.Length == 2 || w.Length == 3 ? GameObject.Find(w[1]) : null;
            float x, y, z, seconds;
            if (w.Length == 5 && w[0] == "look" && Number(w[1], out x) && Number(w[2], out y) && Number(w[3], out z) && Number(w[4], out seconds))
            {
                // Look calls the target every frame, and this one returns the same point each
                // time.
                scene.Look(() => new Vector3(x, y, z), seconds);
            }
            else if (w.Length == 3 && w[0] == "look" && Number(w[2], out seconds) && named != null)
            {
                // Reads the position on each call, so a moving object is followed.
                scene.Look(() => named.transform.position, seconds);
            }
            else if (w.Length == 2 && w[0] == "show" && named != null)
            {
                Scene.Show(named.transform, "");
            }
            else
            {
                // A known command with an unknown name, such as "show Nobody", is told apart from
                // a line that matches nothing.
                Console.WriteLine(named == null && (w.Length == 2 || w.Length == 3) && (w[0] == "look" || w[0] == "show")
                    ? "no active object is named " + w[1] : "can't read: " + line);
                // A line that ran no command prints no status.
                continue;
            }
            Console.WriteLine(scene.Status());
        }
        Host.Quit();
    }
}
