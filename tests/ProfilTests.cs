using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfilTests
{
    [Theory]
    [InlineData("Homme", "Homme")]
    [InlineData("Bleu_Homme", "Homme")]
    [InlineData("Femme", "Femme")]
    [InlineData("Rouge_Femme", "Femme")]
    [InlineData("Enfant", "Enfant")]
    [InlineData("Orange_Enfant", "Enfant")]
    public void Le_bouton_clique_donne_la_categorie(string bouton, string categorie)
    {
        // Clearing the category keeps a value left by an earlier test from satisfying the
        // assertions.
        SaveData.sexe = "";
        Moteur.Ecran(Scenes.Categorie);
        Moteur.Trouver<RecuperationBouton>(bouton).OnMouseDown();
        Assert.Equal(categorie, SaveData.sexe);
        Assert.Equal(categorie, Moteur.Trouver<Text>("ChoixSexe").text);
        Moteur.Ecran(Scenes.Profil);
        Assert.Equal(categorie, Moteur.Trouver<validsexe>("validsexe").ChoixSexe.text);
    }

    [Theory]
    [InlineData("Enfant", "Enfant")]
    [InlineData("", "Homme")]
    public void Le_profil_montre_l_image_et_les_reglages_de_la_categorie(string choix, string montre)
    {
        SaveData.sexe = choix;
        Moteur.Ecran(Scenes.Profil);
        EnvoiInfosSexe profil = Moteur.Trouver<EnvoiInfosSexe>("Canvas");
        Assert.Equal(montre, profil.SexeChoisi);
        Assert.Equal(montre == "Homme", profil.Affichage_Homme.enabled);
        Assert.False(profil.Affichage_Femme.enabled);
        Assert.Equal(montre == "Enfant", profil.Affichage_Enfant.enabled);
        Behaviour[] reglages = { profil.Taille, profil.ChoixTaille, profil.Plus_Taille, profil.Moins_Taille, profil.Poids, profil.ChoixPoids,
            profil.Plus_Poids, profil.Moins_Poids, profil.Width, profil.Wide, profil.Regular, profil.Narrow, profil.Suivant, profil.PhraseChoix };
        Assert.All(reglages, w => Assert.True(w.enabled));
        Assert.False(profil.PhraseChoixErreur.enabled);
    }

    [Fact]
    public void Taille_et_poids_avancent_par_demi_unite_dans_les_limites_de_la_categorie()
    {
        SaveData.sexe = "Enfant";
        Moteur.Ecran(Scenes.Profil);
        Recuperation_Taille reglage = Moteur.Trouver<Recuperation_Taille>("Recuperation_Taille");
        reglage.IncrementTaille();
        // For Enfant, one half step up gives 23.5. Ten more are capped at 25, and one step down
        // gives 24.5.
        Assert.Equal("23.5Cm", reglage.ChoixTaille.text);
        for (int i = 0; i < 10; i++) reglage.IncrementTaille();
        Assert.Equal("25Cm", SaveData.taille);
        reglage.DecrementTaille();
        Assert.Equal("24.5Cm", SaveData.taille);

        // Weight starts at 50 and moves by 0.5. Going down stops at 20 and going up stops at 80.
        reglage.IncrementPoids();
        Assert.Equal("50.5Kg", reglage.ChoixPoids.text);
        for (int i = 0; i < 100; i++) reglage.DecrementPoids();
        Assert.Equal("20Kg", SaveData.poids);
        for (int i = 0; i < 200; i++) reglage.IncrementPoids();
        Assert.Equal("80Kg", SaveData.poids);
    }

    [Fact]
    public void La_largeur_choisie_active_Suivant_et_revient_a_la_capture()
    {
        SaveData.sexe = "Femme";
        Moteur.Ecran(Scenes.Profil);
        Button suivant = Moteur.Trouver<EnvoiInfosSexe>("Canvas").Suivant;
        // Suivant is disabled first, so the test shows that choosing a width enables it.
        suivant.enabled = false;
        Moteur.Trouver<Recup_Width>("Narrow").OnMouseDown();
        Assert.Equal("Narrow", SaveData.width);
        Assert.True(suivant.enabled);
        Moteur.Trouver<Recup_Width>("Wide").OnMouseDown();
        Assert.Equal("Wide", SaveData.width);
        // The chosen width reaches the capture screen through SaveData.
        Moteur.Ecran(Scenes.Capture);
        Assert.Equal("Wide", Moteur.Trouver<validwidth>("validwidth").TEST.text);
    }
}
