/*
 * Tests for the summary screen and for saving the patient record. Recap turns its full widgets on
 * or off according to SaveData.accord. SaveTablette writes the exam with the pressure grid to a
 * text file. SaveData.enregistrer and Reinitialiser copy or clear the identity fields.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResumeTests
{
    /// <summary>
    /// With "oui" all thirteen full widgets are on and the six Text_ widgets are off, and "non"
    /// reverses this. The sex widget stays off in both cases, and without consent the name text is
    /// left empty.
    /// </summary>
    [Theory]
    [InlineData("oui")]
    [InlineData("non")]
    public void Le_resume_est_complet_avec_l_accord_et_reduit_sans(string accord)
    {
        SaveData.accord = accord;
        SaveData.nom = "Dupont";
        SaveData.taille = "24Cm";
        Moteur.Ecran(Scenes.Resume);
        Recap recap = Moteur.Trouver<Recap>("Recap");
        Text[] complet = { recap.accord, recap.nom, recap.prenom, recap.age, recap.sexe2, recap.mail, recap.adresse, recap.commune, recap.postal,
            recap.taille, recap.poids, recap.width, recap.type_pied2 };
        Behaviour[] reduit = Moteur.Widgets(recap, nom => nom.StartsWith("Text_"));
        Assert.Equal(6, reduit.Length);
        Assert.All(complet, w => Assert.Equal(accord == "oui", w.enabled));
        Assert.All(reduit, w => Assert.Equal(accord != "oui", w.enabled));
        Assert.False(recap.sexe.enabled);
        Assert.Equal("24Cm", accord == "oui" ? recap.taille.text : recap.Text_taille.text);
        Assert.Equal(accord == "oui" ? "Dupont" : "", recap.nom.text);
    }

    [Fact]
    public void L_examen_est_enregistre_avec_chaque_entree_et_la_trame()
    {
        SaveData.accord = "oui";
        SaveData.nom = "Dupont";
        SaveData.width = "Wide";
        SaveData.TypePied2 = "tcFlat";
        SaveData.SaveMatrice = Moteur.Matrice((l, c) => l == 3 ? c : 0);
        Moteur.Ecran(Scenes.Resume);
        SaveTablette sauvegarde = Moteur.Trouver<SaveTablette>("SaveTablette");
        // Moteur.Sauver runs the save and returns the folder it wrote into.
        string dossier = Moteur.Sauver(sauvegarde.Save);

        Assert.Equal(Application.dataPath, sauvegarde.adresse.text);
        // The text file is written at adresse2 with ".txt" appended.
        Assert.StartsWith(Path.Combine(dossier, "cpt_"), sauvegarde.adresse2.text);
        string[] lignes = File.ReadAllLines(sauvegarde.adresse2.text + ".txt");
        Assert.Equal("Récupération des données : oui", lignes[2]);
        Assert.Equal("Nom : Dupont", lignes[3]);
        Assert.Equal("width : Wide", lignes[11]);
        Assert.Equal("Type du pied : tcFlat", lignes[14]);
        Assert.Equal("Données trame : ", lignes[15]);
        Assert.Equal(41, lignes.Length - 15);
        Assert.Equal(string.Concat(Enumerable.Repeat("0;", 40)), lignes[16]);
        Assert.Equal(string.Concat(Enumerable.Range(0, 40).Select(c => c + ";")), lignes[19]);
    }

    [Fact]
    public void La_fiche_patient_reprend_les_choix_et_Reinitialiser_efface_l_identite()
    {
        SaveData.ChoixNom = "Durand";
        SaveData.ChoixPrenom = "Paul";
        SaveData.ChoixAge = "35";
        SaveData.ChoixSexe2 = "Homme";
        SaveData.ChoixAdresse_mail = "paul@example.org";
        SaveData.ChoixAdresse_postale = "2 rue Basse";
        SaveData.ChoixCommune = "Lyon";
        SaveData.ChoixCode_postal = "69001";
        // The Choix fields are copied into the identity fields, and eight "label : value" lines
        // are written to test2.txt.
        string dossier = Moteur.Sauver(SaveData.enregistrer);
        Assert.Equal("Durand", SaveData.nom);
        Assert.Equal(new[] { "nom : Durand", "prenom : Paul", "age : 35", "sexe2 : Homme", "adresse mail : paul@example.org",
            "adresse postale : 2 rue Basse", "commune : Lyon", "code postal : 69001" }, File.ReadAllLines(Path.Combine(dossier, "test2.txt")));

        SaveData.sexe = "Homme";
        // Only the eight identity fields are emptied, so sexe keeps its value.
        SaveData.Reinitialiser();
        Assert.Equal(new[] { "", "", "", "", "", "", "", "" }, new[] { SaveData.nom, SaveData.prenom, SaveData.age, SaveData.sexe2,
            SaveData.adresse_mail, SaveData.adresse_postale, SaveData.commune, SaveData.code_postal });
        Assert.Equal("Homme", SaveData.sexe);
    }
}
