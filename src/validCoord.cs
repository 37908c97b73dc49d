/*
 * When the scene starts, copies the identity and contact strings stored in SaveData into eight UI
 * Text fields, one string per field, so the entered details are shown for checking.
 */
using UnityEngine;
using UnityEngine.UI;

public class validCoord : MonoBehaviour
{
    public Text ChoixNom;
    public Text ChoixPrenom;
    public Text ChoixAge;
    public Text ChoixSexe2;
    public Text ChoixAdresse_mail;
    public Text ChoixAdresse_postale;
    public Text ChoixCode_postal;
    public Text ChoixCommune;

    void Start()
    {
        ChoixNom.text = SaveData.nom;
        ChoixPrenom.text=SaveData.prenom;
        ChoixAge.text=SaveData.age;
        ChoixSexe2.text=SaveData.sexe2;
        ChoixAdresse_mail.text=SaveData.adresse_mail;
        ChoixAdresse_postale.text=SaveData.adresse_postale;
        ChoixCode_postal.text=SaveData.code_postal;
        ChoixCommune.text=SaveData.commune;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
