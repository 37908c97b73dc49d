using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccueilTests
{
    [Fact]
    public void La_page_quitter_s_ouvre_et_se_ferme()
    {
        Moteur.Ecran(Scenes.Accueil);
        Page_Quitter page = Moteur.Trouver<Page_Quitter>("Quitter");
        Behaviour[] widgets = Moteur.Widgets(page, nom => true);
        Assert.Equal(12, widgets.Length);
        page.QuitterOff();
        Assert.All(widgets, w => Assert.False(w.enabled));
        page.QuitterOn();
        Assert.All(widgets, w => Assert.True(w.enabled));
    }

    [Fact]
    public void Echap_termine_le_processus()
    {
        ProcessStartInfo depart = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // The child process saves into a new temporary folder, so it never writes to the default
        // persistent data path.
        depart.Environment["UNITY_PERSISTENT_DATA_PATH"] = Directory.CreateTempSubdirectory().FullName;
        using Process exemple = Process.Start(depart);
        // Reading the first line also waits until the child has built the home screen.
        Assert.StartsWith("== accueil", exemple.StandardOutput.ReadLine());
        exemple.StandardInput.Write("\u001b\n");
        exemple.StandardInput.Flush();
        Assert.True(exemple.WaitForExit(10000));
        Assert.Equal(137, exemple.ExitCode);
        Assert.DoesNotContain("examen enregistré", exemple.StandardOutput.ReadToEnd());
    }

    [Fact]
    public void La_musique_joue_et_une_autre_suit_quand_elle_finit()
    {
        Moteur.Ecran(Scenes.Accueil);
        AudioSource source = Moteur.Trouver<AudioSource>("Music");
        Assert.Equal("silence", source.clip.name);
        Assert.True(source.isPlaying);
        // The stub reports a clip as playing only until its length has passed, so still playing
        // 0.2 s later means a further clip was started.
        Moteur.Jouer(source.clip.length + 0.2f);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void La_video_preparee_s_affiche_et_joue()
    {
        Moteur.Ecran(Scenes.Accueil);
        preload_video lecteur = Moteur.Trouver<preload_video>("Video");
        Assert.True(lecteur.image.enabled);
        Assert.NotNull(lecteur.image.texture);
        Assert.Same(lecteur.video.texture, lecteur.image.texture);
        Assert.True(lecteur.video.isPlaying);
    }

    [Fact]
    public void FadeTo_charge_la_scene_nommee_a_la_frame_suivante()
    {
        Moteur.Ecran(Scenes.Accueil);
        Moteur.Trouver<Transition_scene>("Transition").FadeTo("Resume");
        // The load only takes effect on the next frame, so the old screen is still present here.
        Assert.NotNull(GameObject.Find("Quitter"));
        Engine.Frame(0.02f);
        Assert.Null(GameObject.Find("Quitter"));
        Assert.NotNull(GameObject.Find("Recap"));
    }

    [Fact]
    public void FadeTo2_assombrit_selon_la_courbe_puis_charge_la_scene_par_index()
    {
        Moteur.Ecran(Scenes.Accueil);
        Transition_scene transition = Moteur.Trouver<Transition_scene>("Transition");
        transition.FadeTo2(6);
        // The alpha must match to 3 decimals after each 0.25 s frame while the colour stays black
        // and the old screen remains; only the fifth frame loads scene 6.
        foreach (float alpha in new[] { 0.27f, 0.52f, 0.77f, 1f })
        {
            Engine.Frame(0.25f);
            Assert.Equal(alpha, transition.img.color.a, 3);
            Assert.Equal(0f, transition.img.color.r);
            Assert.NotNull(GameObject.Find("Quitter"));
        }
        Engine.Frame(0.25f);
        Assert.NotNull(GameObject.Find("Recap"));
    }
}
