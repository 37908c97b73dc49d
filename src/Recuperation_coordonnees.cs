/*
 * Shows the stored contact details: when the screen starts, each of eight labels receives its
 * matching SaveData string once, so later changes are not reflected.
 */
using UnityEngine;
using UnityEngine.UI;

public class Recuperation_coordonnees : MonoBehaviour
{
    public Text ChoixNom;
    public Text ChoixPrenom;
    public Text ChoixAge;
    public Text ChoixSexe2;
    public Text ChoixAdresse_mail;
    public Text ChoixAdresse_postale;
    public Text ChoixCode_postal;
    public Text ChoixCommune;

    // Start is called before the first frame update
    void Start()
    {
       // Every Text field must be assigned, or this throws before the remaining labels are set.
       ChoixNom.text = SaveData.nom;
       ChoixPrenom.text = SaveData.prenom;
       ChoixAge.text = SaveData.age;
       ChoixSexe2.text = SaveData.sexe2;
       ChoixAdresse_mail.text = SaveData.adresse_mail;
       ChoixAdresse_postale.text = SaveData.adresse_postale;
       ChoixCommune.text = SaveData.commune;
       ChoixCode_postal.text = SaveData.code_postal;
    }

}
