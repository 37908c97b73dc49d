using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ConsentementTests
{
    [Fact]
    public void La_page_de_consentement_laisse_place_aux_champs_de_contact()
    {
        Moteur.Ecran(Scenes.Consentement);
        Page_RGPD page = Moteur.Trouver<Page_RGPD>("RGPD");
        // The consent widgets are every public widget except the Choix* fields and Continuer: 13
        // of them, plus 8 contact fields.
        Behaviour[] consentement = Moteur.Widgets(page, nom => !nom.StartsWith("Choix") && nom != "Continuer");
        Behaviour[] champs = Moteur.Widgets(page, nom => nom.StartsWith("Choix"));
        Assert.Equal(13, consentement.Length);
        Assert.Equal(8, champs.Length);
        Assert.All(consentement, w => Assert.True(w.enabled));
        Assert.All(champs, w => Assert.False(w.enabled));

        page.OnMouseDownOn();
        Assert.All(consentement, w => Assert.False(w.enabled));
        Assert.All(champs, w => Assert.False(w.enabled));

        // Continuer is disabled first, so the assertion shows that OnMouseDownOff enables it.
        page.Continuer.enabled = false;
        page.OnMouseDownOff();
        Assert.All(consentement, w => Assert.False(w.enabled));
        Assert.All(champs, w => Assert.True(w.enabled));
        Assert.True(page.Continuer.enabled);
    }

    [Fact]
    public void Oui_et_Non_donnent_l_accord_et_un_autre_nom_ne_change_rien()
    {
        Moteur.Ecran(Scenes.Consentement);
        Moteur.Trouver<Recup_Accord>("Non").OnMouse();
        Assert.Equal("non", SaveData.accord);
        Moteur.Trouver<Recup_Accord>("Oui").OnMouse();
        Assert.Equal("oui", SaveData.accord);
        // A name other than Oui or Non leaves the previous answer in place.
        Scenes.Objet<Recup_Accord>("Peut-etre").OnMouse();
        Assert.Equal("oui", SaveData.accord);
    }

    [Fact]
    public void Les_champs_saisis_vont_dans_SaveData()
    {
        Moteur.Ecran(Scenes.Consentement);
        string[] champs = { "ChoixNom", "Prenom", "Age" };
        foreach (string champ in champs)
        {
            Moteur.Trouver<Text>(champ).text = "saisi " + champ;
            Moteur.Trouver<Recup_coord>(champ).onClic();
        }
        Assert.Equal(new[] { "saisi ChoixNom", "saisi Prenom", "saisi Age" }, new[] { SaveData.nom, SaveData.prenom, SaveData.age });
    }

    [Fact]
    public void Les_coordonnees_reviennent_sur_les_ecrans_suivants()
    {
        // All eight fields are set so that both screens must show the same eight values in field
        // order.
        SaveData.nom = "Dupont";
        SaveData.prenom = "Marie";
        SaveData.age = "42";
        SaveData.sexe2 = "Femme";
        SaveData.adresse_mail = "marie@example.org";
        SaveData.adresse_postale = "1 rue Haute";
        SaveData.code_postal = "75001";
        SaveData.commune = "Paris";
        string[] attendu = { "Dupont", "Marie", "42", "Femme", "marie@example.org", "1 rue Haute", "75001", "Paris" };
        Moteur.Ecran(Scenes.Categorie);
        Assert.Equal(attendu, Textes(Moteur.Trouver<Recuperation_coordonnees>("Recuperation_coordonnees")));
        Moteur.Ecran(Scenes.Resume);
        Assert.Equal(attendu, Textes(Moteur.Trouver<validCoord>("validCoord")));
    }

    static string[] Textes(object script)
    {
        // Every public widget of the script is cast to Text, so any other widget type throws.
        return System.Array.ConvertAll(Moteur.Widgets(script, nom => true), w => ((Text)w).text);
    }
}
