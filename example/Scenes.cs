// The host's part for the kiosk's screens: each builds the objects, the components and the references
// between them that a scene made in the editor holds, and Register gives them to the stand-in's
// SceneManager by name and build index.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // The plate's address (TCPconnect's inspector fields), from the example's command line.
    public static string plateIp = "127.0.0.1";
    public static int platePort = 5001;

    public static void Register()
    {
        SceneManager.Register("Accueil", Accueil);
        SceneManager.Register("Consentement", Consentement);
        SceneManager.Register("Categorie", Categorie);
        SceneManager.Register("Profil", Profil);
        SceneManager.Register("Capture", Capture);
        SceneManager.Register("Resultat", Resultat);
        SceneManager.Register("Resume", Resume);
        SceneManager.Register("Tapis", Tapis);
        SceneManager.Register("Terminal", Terminal);
    }

    public static T Objet<T>(string nom) where T : Component, new()
    {
        return new GameObject(nom).AddComponent<T>();
    }

    /// <summary>
    /// Gives each public widget or object field still empty an object of its own, named after the
    /// field, as the editor's references do.
    /// </summary>
    public static T Relier<T>(T composant) where T : Component
    {
        foreach (FieldInfo champ in composant.GetType().GetFields().Where(c => !c.IsStatic && c.GetValue(composant) == null))
        {
            if (typeof(Component).IsAssignableFrom(champ.FieldType)) champ.SetValue(composant, new GameObject(champ.Name).AddComponent(champ.FieldType));
            if (champ.FieldType == typeof(GameObject)) champ.SetValue(composant, new GameObject(champ.Name));
        }
        return composant;
    }

    // Every screen lets the operator leave and moves on through Transition_scene, whose curve goes
    // from 0 to 1 over one second.
    static void Commun()
    {
        Objet<GeneralScript>("GeneralScript");
        Relier(Objet<Transition_scene>("Transition")).curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    }

    public static void Accueil()
    {
        Commun();
        Relier(Objet<preload_video>("Video"));
        Objet<AudioSource>("Music").gameObject.AddComponent<Music>();
        Relier(Objet<Page_Quitter>("Quitter"));
    }

    // The consent buttons carry Recup_Accord and the three typed fields Recup_coord, on objects
    // named as those scripts expect.
    public static void Consentement()
    {
        Commun();
        Page_RGPD page = Objet<Page_RGPD>("RGPD");
        page.Oui = Objet<Button>("Oui");
        page.Non = Objet<Button>("Non");
        page.ChoixNom = Objet<Text>("ChoixNom");
        page.ChoixPrenom = Objet<Text>("Prenom");
        page.ChoixAge = Objet<Text>("Age");
        Relier(page);
        page.Oui.gameObject.AddComponent<Recup_Accord>();
        page.Non.gameObject.AddComponent<Recup_Accord>();
        foreach (Text champ in new[] { page.ChoixNom, page.ChoixPrenom, page.ChoixAge })
        {
            Recup_coord coord = champ.gameObject.AddComponent<Recup_coord>();
            coord.ChoixNom = page.ChoixNom;
            coord.ChoixPrenom = page.ChoixPrenom;
            coord.ChoixAge = page.ChoixAge;
        }
    }

    public static void Categorie()
    {
        Commun();
        Text choix = Objet<Text>("ChoixSexe");
        foreach (string nom in new[] { "Homme", "Bleu_Homme", "Femme", "Rouge_Femme", "Enfant", "Orange_Enfant" })
        {
            Objet<RecuperationBouton>(nom).ChoixSexe = choix;
        }
        Relier(Objet<Recuperation_coordonnees>("Recuperation_coordonnees"));
    }

    // The profile form sits on "Canvas", where Recuperation_Taille looks up the category.
    public static void Profil()
    {
        Commun();
        EnvoiInfosSexe profil = Objet<EnvoiInfosSexe>("Canvas");
        profil.Wide = Objet<Button>("Wide");
        profil.Regular = Objet<Button>("Regular");
        profil.Narrow = Objet<Button>("Narrow");
        Relier(profil);
        Recuperation_Taille taille = Objet<Recuperation_Taille>("Recuperation_Taille");
        taille.ChoixTaille = profil.ChoixTaille;
        taille.ChoixPoids = profil.ChoixPoids;
        Relier(taille);
        foreach (Button bouton in new[] { profil.Wide, profil.Regular, profil.Narrow })
        {
            Recup_Width width = bouton.gameObject.AddComponent<Recup_Width>();
            width.Suivant = profil.Suivant;
            width.Next = profil.Next;
            Relier(width);
        }
        Relier(Objet<validsexe>("validsexe"));
    }

    // The 2D map reads the plate on "connecteur"; the live relief reads it on "Canvas".
    public static void Capture()
    {
        Commun();
        Connecteur("connecteur");
        Objet<Button>("Button");
        Objet<Image>("target");
        Relier(Objet<Affichage2D>("Affichage2D"));
        Relier(Objet<validwidth>("validwidth"));
        Connecteur("Canvas");
        Relief();
    }

    public static void Resultat()
    {
        Commun();
        Objet<Type_pied>("Type_pied");
        Relier(Objet<Recup_TypePied>("TypePied"));
        Affichage_cube cube = Objet<Affichage_cube>("Affichage_cube");
        cube.Cube = Objet<Renderer>("Cube").gameObject;
        Relier(cube);
        Relief();
        Objet<retourcapteur>("Retour");
    }

    public static void Resume()
    {
        Commun();
        Relier(Objet<Recap>("Recap"));
        Relier(Objet<SaveTablette>("SaveTablette"));
        Relier(Objet<validCoord>("validCoord"));
    }

    public static void Tapis()
    {
        Commun();
        Relier(Objet<BluetoothConnect>("BluetoothConnect"));
    }

    public static void Terminal()
    {
        Commun();
        Relier(Objet<ServerClient>("ServerClient")).DataCanvas.SetActive(false);
    }

    // The plate's TCPconnect with the demo's LoadData beside it, each pointing at the other.
    public static void Connecteur(string nom)
    {
        TCPconnect plaque = Objet<TCPconnect>(nom);
        plaque.connecteur = plaque.gameObject;
        plaque.ip = plateIp;
        plaque.port = platePort;
        plaque.gameObject.AddComponent<LoadData>().TCPconnecteur = plaque.gameObject;
        Relier(plaque);
    }

    // A terrain with a 257-sample heightmap and one layer, and the balance's bars and texts.
    static void Relief()
    {
        Objet<Terrain>("Terrain").terrainData = new TerrainData { heightmapResolution = 257, terrainLayers = new[] { new TerrainLayer() } };
        foreach (string nom in new[] { "balanceFolder", "niveauCylindreG", "niveauCylindreD" }) new GameObject(nom);
        Objet<TextMesh>("baltextG");
        Objet<TextMesh>("baltextD");
        Relier(Objet<TerrainDynamic>("TerrainDynamic"));
    }
}
