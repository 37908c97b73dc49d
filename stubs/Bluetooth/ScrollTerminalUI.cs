// Replacement for the Bluetooth plugin's terminal view (outside code that can't be had here), written
// from its caller ServerClient.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Keeps the lines received and shows them on the console.</summary>
public class ScrollTerminalUI : MonoBehaviour
{
    public readonly List<string> lines = new List<string>();

    public void add(string deviceName, string[] text)
    {
        foreach (string ligne in text.Where(l => l != ""))
        {
            lines.Add(ligne);
            Debug.Log(deviceName + " : " + ligne);
        }
    }
}
