/*
 * Builds the summary screen from SaveData. Start hides every text, then verif_accord picks one of
 * two layouts from SaveData.accord. With "oui", the full record, including name, contact and
 * address, goes into the first set of texts. Otherwise only sex, consent, height, weight, width
 * and TypePied2 go into the Text_ set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Recap : MonoBehaviour
{
    public Text sexe;
    public Text accord;
    public Text nom;
    public Text prenom;
    public Text age;
    public Text sexe2;
    public Text mail;
    public Text adresse;
    public Text commune;
    public Text postal;
    public Text taille;
    public Text poids;
    public Text width;
    public Text type_pied;
    public Text type_pied2;
    public Text Text_sexe;
    public Text Text_accord;
    public Text Text_taille;
    public Text Text_poids;
    public Text Text_width; 
    public Text Text_type_pied2;




    // Start is called before the first frame update
    void Start()
    {
        // Hiding every text first means only the layout chosen by verif_accord becomes visible.
        sexe.enabled = false;
        accord.enabled = false;
        nom.enabled = false;
        prenom.enabled = false;
        age.enabled = false;
        sexe2.enabled = false;
        mail.enabled = false;
        adresse.enabled = false;
        commune.enabled = false;
        postal.enabled = false;
        taille.enabled = false;
        poids.enabled = false;
        width.enabled = false;
        type_pied.enabled = false;
        type_pied2.enabled = false;
        Text_sexe.enabled = false;
        Text_accord.enabled = false;
        Text_taille.enabled = false;
        Text_poids.enabled = false;
        Text_width.enabled= false;
        Text_type_pied2.enabled= false;
        




        verif_accord();
    }

    /// <summary>
    /// All values are copied before any text is enabled, so each text shows its SaveData value from
    /// the first frame it is visible.
    /// </summary>
    public void recup_infos_oui()
    {
        sexe.text = SaveData.sexe;
        accord.text = SaveData.accord;
        nom.text = SaveData.nom;
        prenom.text= SaveData.prenom;
        age.text = SaveData.age;
        sexe2.text = SaveData.sexe;
        mail.text = SaveData.adresse_mail;
        adresse.text = SaveData.adresse_postale;
        commune.text = SaveData.commune;
        postal.text = SaveData.code_postal;
        taille.text = SaveData.taille;
        poids.text = SaveData.poids;
        width.text = SaveData.width;
        type_pied.text = SaveData.TypePied;
        type_pied2.text = SaveData.TypePied2;


       // sexe and type_pied receive text above but stay hidden; sexe2 shows the same SaveData.sexe
       // value.
       accord.enabled = true;
        nom.enabled = true;
        prenom.enabled = true;
        age.enabled = true;
        sexe2.enabled= true;
        mail.enabled = true;
        adresse.enabled= true;
        commune.enabled = true;
        postal.enabled= true;
        taille.enabled = true;
        poids.enabled = true;
        width.enabled = true;
        type_pied2.enabled = true;



    }
    /// <summary>
    /// Used for any accord other than "oui", so this layout displays no name, age, contact or
    /// address data.
    /// </summary>
    public void recup_infos_non()
    {
        Text_sexe.text = SaveData.sexe;
        Text_accord.text = SaveData.accord;
        
        Text_taille.text = SaveData.taille;
        Text_poids.text = SaveData.poids;
        Text_width.text = SaveData.width;
        Text_type_pied2.text = SaveData.TypePied2;

        Text_sexe.enabled = true;
        Text_accord.enabled = true; 
        Text_taille.enabled = true;
        Text_poids.enabled = true;
        Text_width.enabled = true;
        Text_type_pied2.enabled = true;
    }    

    public void verif_accord()
    {
        // The comparison is exact: "oui", as set by Recup_Accord, matches, while "Oui", "non", ""
        // or null all take the recup_infos_non branch.
        if(SaveData.accord == "oui")
        {
            recup_infos_oui();
        }
        else
        {
            recup_infos_non();
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
