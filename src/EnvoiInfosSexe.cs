/*
 * Shows the measurement screen for the profile stored in SaveData.sexe. Start first hides every
 * element it controls, then the switch enables the portrait that matches the stored choice, along
 * with the shared weight, height and width controls and the Suivant button. The three profiles
 * differ only in which Affichage image appears. Update does nothing, so the layout is set once
 * each time the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnvoiInfosSexe : MonoBehaviour
{
    /// <summary>
    /// Working copy of SaveData.sexe. Start reads it once and does not write it back to SaveData,
    /// so a later change to SaveData.sexe is not reflected until Start runs again.
    /// </summary>
    public string SexeChoisi;

    public Image Affichage_Homme;
    public Image Bleu_Homme;
    public Image Affichage_Femme;
    public Image Rouge_Femme;
    public Image Affichage_Enfant;
    public Image Orange_Enfant;

    public Text PhraseChoix;
    public Text PhraseChoixErreur;

    public Button Suivant;
    public Image Next;

    public Image Taille;
    public Text Placeholder_Taille;
    public Text ChoixTaille;
    public Text Text_Taille;
    public Button Plus_Taille;
    public Button Moins_Taille;
    public Image Image_Plus_Taille;
    public Image Image_Moins_Taille;
    public Image Fond_Plus_Taille;
    public Image Fond_Moins_Taille;

    public Image Poids;
    public Text ChoixPoids;
    public Text Placeholder_Poids;
    public Text Text_Poids;
    public Button Plus_Poids;
    public Button Moins_Poids;
    public Image Image_Plus_Poids;
    public Image Image_Moins_Poids;
    public Image Fond_Plus_Poids;
    public Image Fond_Moins_Poids;

    public Image Width;
    public Button Wide;
    public Text Text_Wide;
    public Image Image_Wide;
    public Button Regular;
    public Text Text_Regular;
    public Image Image_Regular;
    public Button Narrow;
    public Text Text_Narrow;
    public Image Image_Narrow;

    public Button RetourSexe;
    public Text MessageRetour;

    public Image Fond;
    public Image Erreur;

    public Image w_gauche;
    public Image w_droite;
    public Image w_haut;
    public Image w_bas;

    public Image t_gauche;
    public Image t_droite;
    public Image t_haut;
    public Image t_bas;

    public Image Contour_ChoixSexe;
    public Image Contour_Poids;


    // Start is called before the first frame update
    void Start()
    {
        SexeChoisi = SaveData.sexe;

        // An empty stored choice falls back to "Homme": with SaveData.sexe equal to "", the switch
        // shows Affichage_Homme and the full control set. A null SaveData.sexe fails this test, so
        // SexeChoisi stays null.
        if (SaveData.sexe == "")
        {
            SexeChoisi = "Homme";
        }

        // Everything is switched off before the switch so that only the branch taken turns its own
        // elements back on. Any value the switch does not match leaves the whole screen hidden,
        // Suivant included. Setting enabled on a Button turns off only that component; its
        // GameObject stays active.
        Affichage_Homme.enabled = false;
        Affichage_Femme.enabled = false;
        Affichage_Enfant.enabled = false;

        PhraseChoix.enabled = false;
        PhraseChoixErreur.enabled = false;

        Suivant.enabled = false;

        Poids.enabled = false;
        ChoixPoids.enabled = false;
        Plus_Poids.enabled = false;
        Moins_Poids.enabled = false;

        Taille.enabled = false;
        ChoixTaille.enabled = false;
        Plus_Taille.enabled = false;
        Moins_Taille.enabled = false;

        Width.enabled = false;
        Wide.enabled = false;
        Text_Wide.enabled = false;
        Image_Wide.enabled = false;
        Regular.enabled = false;
        Text_Regular.enabled = false;
        Image_Regular.enabled = false;
        Narrow.enabled = false;
        Text_Narrow.enabled = false;
        Image_Narrow.enabled = false;

        RetourSexe.enabled = false;

        MessageRetour.enabled = false;

        Fond.enabled = false;
        Erreur.enabled = false;
        
        Debug.Log("affichage prend la valeur de ChoixSexe " + SexeChoisi + " !");
        // Matching is exact and case-sensitive, so "homme" or "Homme " matches no case.
        switch (SexeChoisi)
        {
            // Each of the three profile branches enables the same weight, height, width and
            // Suivant elements; only the Affichage image differs. The placeholders, labels and
            // plus/minus images and backgrounds are not toggled anywhere in this method, so they
            // keep their scene state.
            case "Homme":
                Debug.Log("Sexe choisi était : " + SexeChoisi);
                Affichage_Homme.enabled = true;

                PhraseChoix.enabled = true;

                Poids.enabled = true;
                ChoixPoids.enabled = true;
                Plus_Poids.enabled = true;
                Moins_Poids.enabled = true;

                Taille.enabled = true;
                ChoixTaille.enabled = true;
                Plus_Taille.enabled = true;
                Moins_Taille.enabled = true;

                Width.enabled = true;
                Wide.enabled = true;
                Text_Wide.enabled = true;
                Image_Wide.enabled = true;
                Regular.enabled = true;
                Text_Regular.enabled = true;
                Image_Regular.enabled = true;
                Narrow.enabled = true;
                Text_Narrow.enabled = true;
                Image_Narrow.enabled = true;

                Suivant.enabled = true;
                break;

            case "Femme":
                Debug.Log("Sexe choisi était : " + SexeChoisi);
                Affichage_Femme.enabled = true;

                PhraseChoix.enabled = true;

                Poids.enabled = true;
                ChoixPoids.enabled = true;
                Plus_Poids.enabled = true;
                Moins_Poids.enabled = true;

                Taille.enabled = true;
                ChoixTaille.enabled = true;
                Plus_Taille.enabled = true;
                Moins_Taille.enabled = true;

                Width.enabled = true;
                Wide.enabled = true;
                Text_Wide.enabled = true;
                Image_Wide.enabled = true;
                Regular.enabled = true;
                Text_Regular.enabled = true;
                Image_Regular.enabled = true;
                Narrow.enabled = true;
                Text_Narrow.enabled = true;
                Image_Narrow.enabled = true;

                Suivant.enabled = true;
                break;

            // Example: with SaveData.sexe set to "Enfant", Affichage_Homme and Affichage_Femme
            // stay off from the reset above, and Affichage_Enfant is shown with the same controls.
            case "Enfant":
                Debug.Log("Sexe choisi était : " + SexeChoisi);
                Affichage_Enfant.enabled = true;

                PhraseChoix.enabled = true;

                Poids.enabled = true;
                ChoixPoids.enabled = true;
                Plus_Poids.enabled = true;
                Moins_Poids.enabled = true;

                Taille.enabled = true;
                ChoixTaille.enabled = true;
                Plus_Taille.enabled = true;
                Moins_Taille.enabled = true;

                Width.enabled = true;
                Wide.enabled = true;
                Text_Wide.enabled = true;
                Image_Wide.enabled = true;
                Regular.enabled = true;
                Text_Regular.enabled = true;
                Image_Regular.enabled = true;
                Narrow.enabled = true;
                Text_Narrow.enabled = true;
                Image_Narrow.enabled = true;

                Suivant.enabled = true;
                
                break;

            case "":
                Debug.Log("Sexe choisi était : " + SexeChoisi);
                RetourSexe.enabled = true;
                MessageRetour.enabled = true;
                Fond.enabled = true;
                PhraseChoixErreur.enabled = true;
                Erreur.enabled = true;
                Suivant.enabled = true;
                break;
            // A null SexeChoisi comes only from a null SaveData.sexe and leaves every element
            // hidden by the reset.
            case null:
                break;
        }
        
    }

    // Update is called once per frame
    void Update()
    { 
        
    }
}
