using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Stores the category in SaveData.sexe from the name of the clicked GameObject.
/// </summary>
public class RecuperationBouton : MonoBehaviour
{
    
    public string choix; //creation d'une string qui va prendre pour valeur l'image sur laquelle on clique donc soit male soit femelle c'est ce qui nous permettra de récupérer le sexe de la personne
    public Text ChoixSexe; //on demande d'afficher ce qui est sélectionné

    


    public void OnMouseDown()
    {

        // The coloured object names map to the same value as the plain ones, for example
        // "Bleu_Homme" gives "Homme", so either image can be clicked.
        choix = gameObject.name;

        // Any other object name leaves ChoixSexe.text and SaveData.sexe unchanged.
        switch (choix) //on compare ce que contient Choix aux différents cas qui peuvent se produire pour effectuer des actions de façon réciproque en fonction du cas
            {
                case "Homme":
                    {
                        Debug.Log("Sexe choisi : " + choix);
                        ChoixSexe.text = "Homme";
                        // The stored text must stay "Homme", "Femme" or "Enfant", since
                        // Recuperation_Taille picks its limits from these exact words.
                        SaveData.sexe = ChoixSexe.text;
                        Debug.Log("savedata.sexe : " + SaveData.sexe);

                    }
                     
                    break;
                case "Bleu_Homme":
                    {
                        Debug.Log("Sexe choisi : " + choix);
                        ChoixSexe.text = "Homme";
                        SaveData.sexe = ChoixSexe.text;
                        Debug.Log("savedata.sexe : " + SaveData.sexe);

                    }
                    break;
            

                case "Femme":
                    {
                        Debug.Log("Sexe choisi : " + choix);
                        ChoixSexe.text = "Femme";
                        SaveData.sexe = ChoixSexe.text;
                    }
                    
                    break;

                case "Rouge_Femme":
                    {
                        Debug.Log("Sexe choisi : " + choix);
                        ChoixSexe.text = "Femme";
                        SaveData.sexe = ChoixSexe.text;
                    }

                    break;

                case "Enfant":
                    {
                        Debug.Log("Sexe choisi : " + choix);
                        ChoixSexe.text = "Enfant";
                        SaveData.sexe = ChoixSexe.text;
                    }

                    break;

                case "Orange_Enfant":
                    {
                        Debug.Log("Sexe choisi : " + choix);
                        ChoixSexe.text = "Enfant";
                        SaveData.sexe = ChoixSexe.text;
                    }

                    break;
        }
        Debug.Log("donc choix =  " + SaveData.sexe + " !");


    }

}
