using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in and SaveData are shared by every test: each test builds its screens afresh.
static class Moteur
{
    static Moteur() { Scenes.Register(); }

    /// <summary>Unloads what came before, builds the screen as the example does and runs its first frame.</summary>
    public static void Ecran(Action construire)
    {
        Engine.Unload();
        construire();
        Engine.Frame(0.02f);
    }

    public static void Jouer(float secondes)
    {
        for (float t = 0; t < secondes; t += 0.1f) Engine.Frame(0.1f);
    }

    /// <summary>Runs frames until the condition holds, for what arrives over the network.</summary>
    public static void Attendre(Func<bool> condition)
    {
        for (int i = 0; i < 250 && !condition(); i++)
        {
            Thread.Sleep(20);
            Engine.Frame(0.02f);
        }
        Assert.True(condition());
    }

    /// <summary>Runs a save with persistentDataPath on a new empty folder, and gives that folder.</summary>
    public static string Sauver(Action sauvegarde)
    {
        string dossier = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dossier);
        sauvegarde();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        return dossier;
    }

    public static T Trouver<T>(string nom) where T : Component
    {
        return GameObject.Find(nom).GetComponent<T>();
    }

    /// <summary>The public widgets of a script whose field names pass the filter.</summary>
    public static Behaviour[] Widgets(object script, Func<string, bool> filtre)
    {
        return script.GetType().GetFields().Where(f => filtre(f.Name)).Select(f => f.GetValue(script)).OfType<Behaviour>().ToArray();
    }

    /// <summary>A 0x0F frame: the block's origin row and column, its size, a byte a cell, then 0xFF.</summary>
    public static byte[] Trame(int ligne, int colonne, byte[,] bloc)
    {
        List<byte> trame = new List<byte> { 0x0F, 0, 0, (byte)ligne, (byte)colonne, (byte)bloc.GetLength(0), (byte)bloc.GetLength(1) };
        trame.AddRange(bloc.Cast<byte>());
        trame.Add(0xFF);
        return trame.ToArray();
    }

    /// <summary>A 40 by 40 matrix whose cells the function gives from their row and column.</summary>
    public static byte[,] Matrice(Func<int, int, int> valeur)
    {
        byte[,] matrice = new byte[40, 40];
        for (int l = 0; l < 40; l++)
            for (int c = 0; c < 40; c++) matrice[l, c] = (byte)valeur(l, c);
        return matrice;
    }
}
