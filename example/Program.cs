// The kiosk's start: does the engine's part through the stand-in in stubs/ (the screens, the frame
// loop with game time following the clock, and a person's clicks) and runs a whole session to the
// saved exam, printing after each step what the screen's enabled Texts show. Escape typed on the
// console (then Enter) presses Escape for GeneralScript.
//   dotnet run --project example -- [nom] [prénom] [âge] [catégorie] [width] [--plate ip:port]
//   dotnet run --project example -- --mat | --terminal "ligne" | --server "ligne"
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Runs one of three sessions picked from the command line: the Bluetooth mat, the Bluetooth
// terminal as client or server, or the full kiosk session from the welcome screen to the saved
// exam. Scenes.Register must run before any LoadScene. Jouer is the only place frames run, so
// every scene load, fade and device read happens inside a Jouer call. The session calls each
// screen's handlers as a click would, then prints the screen's texts. A background thread turns
// Escape read from the console into a key press for the next frame.
List<string> entrees = new List<string>();
string mode = "session", ligne = "";
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--plate":
            // The value after "--plate" must be "ip:port". A missing value or a missing colon
            // throws here. Turning DemoMode off makes the capture step connect to the plate.
            string[] adresse = args[++i].Split(':');
            Scenes.plateIp = adresse[0];
            Scenes.platePort = int.Parse(adresse[1]);
            SaveData.DemoMode = false;
            break;
        case "--mat": mode = "mat"; break;
        case "--terminal": mode = "terminal"; ligne = args[++i]; break;
        case "--server": mode = "server"; ligne = args[++i]; break;
        default: entrees.Add(args[i]); break;
    }
}
// Arguments not taken by a flag fill the name, first name, age, category and width in that order.
// For example, a single "Martin" changes only the name and keeps the defaults for ranks 1 to 4.
string Entree(int rang, string defaut) => rang < entrees.Count ? entrees[rang] : defaut;

Stopwatch horloge = Stopwatch.StartNew();
double derniere = 0;
// Runs frames about every 15 ms until that many seconds of clock time have passed. Each frame's
// deltaTime is the time since the previous frame. Because derniere outlives the call, the first
// frame of a later call also counts the time spent between calls.
void Jouer(double secondes)
{
    double fin = horloge.Elapsed.TotalSeconds + secondes;
    while (horloge.Elapsed.TotalSeconds < fin)
    {
        Thread.Sleep(15);
        double maintenant = horloge.Elapsed.TotalSeconds;
        Engine.Frame((float)(maintenant - derniere));
        derniere = maintenant;
    }
}
void Afficher(string etape)
{
    System.Console.WriteLine("== " + etape);
    // Lists only enabled, non-empty Texts on active objects of the loaded scene.
    foreach (Text texte in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != ""))
    {
        System.Console.WriteLine("   " + texte.gameObject.name + " : " + texte.text);
    }
}
// GameObject.Find returns null when no active object has that name, so a wrong name throws
// NullReferenceException here.
T Trouver<T>(string nom) where T : Component => GameObject.Find(nom).GetComponent<T>();
void Aller(string scene)
{
    Trouver<Transition_scene>("Transition").FadeTo(scene);
    Jouer(0.3);
}

new Thread(() =>
{
    int touche;
    // Read returns -1 at the end of input, which ends the loop. Console input arrives only after
    // Enter. The code 27 matches KeyCode.Escape.
    while ((touche = System.Console.In.Read()) >= 0)
    {
        if (touche == 27) Engine.PressKey(KeyCode.Escape);
    }
}) { IsBackground = true }.Start();
Scenes.Register();

if (mode == "mat")
{
    SceneManager.LoadScene("Tapis");
    // LoadScene takes effect at the end of a frame, so a frame must run before Trouver can see the
    // scene's objects.
    Jouer(0.1);
    BluetoothConnect tapis = Trouver<BluetoothConnect>("BluetoothConnect");
    for (int i = 0; i < 6; i++)
    {
        Jouer(0.5);
        System.Console.WriteLine(tapis.StatusText.text);
    }
    foreach (string etape in new[] { "stop", "start" })
    {
        tapis.StartStopSwitch(tapis.TextBoutonStart);
        Jouer(1);
        Afficher(etape);
    }
    tapis.disconnect();
    Jouer(0.1);
    Afficher("déconnecté");
    return;
}

if (mode != "session")
{
    SceneManager.LoadScene("Terminal");
    Jouer(0.1);
    ServerClient terminal = Trouver<ServerClient>("ServerClient");
    if (mode == "server")
    {
        terminal.initServer();
        while (!terminal.DataCanvas.activeSelf) Jouer(0.1);
    }
    else
    {
        terminal.showDevices();
        terminal.connect();
        Jouer(0.1);
    }
    Afficher("connecté : " + terminal.DataCanvas.activeSelf);
    terminal.dataToSend.text = ligne;
    terminal.send();
    Jouer(3);
    terminal.disconnect();
    Jouer(0.1);
    Afficher("reçu : " + string.Join(" | ", terminal.readDataText.lines) + ", connecté : " + terminal.DataCanvas.activeSelf);
    return;
}

SceneManager.LoadScene("Accueil");
Jouer(1.2);
Afficher("accueil, vidéo : " + Trouver<preload_video>("Video").video.isPlaying + ", musique : " + Trouver<AudioSource>("Music").isPlaying);
Page_Quitter quitter = Trouver<Page_Quitter>("Quitter");
quitter.QuitterOn();
Afficher("page quitter ouverte");
quitter.QuitterOff();
Afficher("page quitter fermée");
Trouver<Transition_scene>("Transition").FadeTo2(1);
Jouer(1.5);

Trouver<Recup_Accord>("Oui").OnMouse();
Trouver<Page_RGPD>("RGPD").OnMouseDownOff();
string[] champs = { "ChoixNom", "Prenom", "Age" };
for (int i = 0; i < champs.Length; i++)
{
    // Without arguments the fields get Dupont, Marie and 42.
    Trouver<Text>(champs[i]).text = Entree(i, new[] { "Dupont", "Marie", "42" }[i]);
    Trouver<Recup_coord>(champs[i]).onClic();
}
Afficher("consentement " + SaveData.accord + ", coordonnées saisies");
Aller("Categorie");
Afficher("coordonnées reprises");

// The category argument must name one of the buttons built for Categorie, such as Homme, Femme or
// Enfant.
Trouver<RecuperationBouton>(Entree(3, "Femme")).OnMouseDown();
Afficher("catégorie choisie");
Aller("Profil");
Recuperation_Taille taille = Trouver<Recuperation_Taille>("Recuperation_Taille");
// The height goes up twice and down once, and the weight up once and down twice, for a net of +1
// and −1 steps.
taille.IncrementTaille();
taille.IncrementTaille();
taille.DecrementTaille();
taille.IncrementPoids();
taille.DecrementPoids();
taille.DecrementPoids();
Trouver<Recup_Width>(Entree(4, "Regular")).OnMouseDown();
Afficher("profil réglé");

Aller("Capture");
TCPconnect plaque = Trouver<TCPconnect>("connecteur");
if (!SaveData.DemoMode)
{
    plaque.connecterbut();
    plaque.connecterbut();
}
// Six seconds of frames let the plate or the demo data deliver frames before the counters are
// printed.
Jouer(6);
Afficher("capture : trame " + plaque.nombreTramerecu + ", max " + plaque.DernTrame_val_max + ", centre " + plaque.CopX + ";" + plaque.CopY
    + ", carte 2D " + Trouver<Affichage2D>("Affichage2D").limage.material.mainTexture?.width + " px");
Trouver<TerrainDynamic>("TerrainDynamic").showbalance();
Jouer(0.5);
System.Console.WriteLine("   balance : " + Trouver<TextMesh>("baltextG").text + " / " + Trouver<TextMesh>("baltextD").text);
Trouver<Affichage2D>("Affichage2D").SaveLastMAtrixInterpo();

Aller("Resultat");
Afficher("résultat : " + SaveData.TypePied2 + ", cube " + Trouver<Renderer>("Cube").material.mainTexture.width + " px");
Aller("Resume");
SaveTablette sauvegarde = Trouver<SaveTablette>("SaveTablette");
sauvegarde.Save();
Afficher("examen enregistré");
System.Console.WriteLine(sauvegarde.adresse2.text + ".txt :");
// The file is read at the path shown in adresse2, with ".txt" added.
System.Console.WriteLine(File.ReadAllText(sauvegarde.adresse2.text + ".txt"));
