using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Steps the foot size and the weight by 0.5 with limits that depend on the category stored in
/// EnvoiInfosSexe.SexeChoisi on the "Canvas" object.
/// </summary>
public class Recuperation_Taille : MonoBehaviour
{
    //On crée les variables qui prendront les valeurs du nombre des plus/moins
    private float Value_taille = 23f;
    /// <summary>
    /// The start values are shared by every category and are not clamped when the category changes,
    /// so a value can begin outside that category's range.
    /// </summary>
    private float Value_poids = 50f;
    //On crée les variables de tous les poids et toutes les tailles disponibles finaux pour les adultes et les enfants
    private float poids_homme_max = 135f;
    /// <summary>
    /// Each limit is only compared before a step, so a value must start on the 0.5 grid to land
    /// exactly on it.
    /// </summary>
    private float poids_homme_min = 40f;
    private float taille_homme_max = 33f;
    private float taille_homme_min = 15f;

    private float poids_femme_max = 120f;
    private float poids_femme_min = 35f;
    private float taille_femme_max = 31f;
    private float taille_femme_min = 10f;

    private float poids_enfant_max = 80f;
    private float poids_enfant_min = 20f;
    private float taille_enfant_max = 25f;
    private float taille_enfant_min = 5f;
    

    /* on met les string text pour que sur l'interface graphique les valeurs du plus/moins s'affiche on dit à chacune d'un Text de prendre la valeur
     des variables actualisées */
    public Text Placeholder_Taille; //on associe à notre variables un chemin c'est-à-dire le texte placeholder ou bien le text chiffre
    public Text ChoixTaille; 
    public Text Text_Taille;
    public Text ChoixPoids;
    public Text Placeholder_Poids;
    public Text Text_Poids;
    //on crée une variable de type EnvoiInfosSexe afin d'avoir accès en variable non statique à celle-ci
    private EnvoiInfosSexe envinfosexeScript;












    public void Start()
    {
        
        
    }

    /// <summary>
    /// Raises the size by 0.5 while it is below the category maximum; for "Homme" it goes from 23
    /// up to 33 at most.
    /// </summary>
    public void IncrementTaille()
    {

        //on associe la variable à un chemin en cliquant sur le Canvas puis en trouvant le SexeChoisi
        string sexe = GameObject.Find("Canvas").GetComponent<EnvoiInfosSexe>().SexeChoisi;
        //on crée le if pour assurer que la taille s'incrémente par 0.5cm à chaque appui tout en étant dans la tranche des tailles choisies
            switch (sexe)
            {
            case "Homme":

                // The check happens before the increment, so 32.5 still passes and gives exactly
                // 33, the maximum.
                if (Value_taille < taille_homme_max)
                {
                    Value_taille += 0.5f;
                    // The value is stored with a "Cm" suffix, for example "23.5Cm", and
                    // SaveData.taille keeps that text.
                    ChoixTaille.text = Value_taille + "Cm";
                    SaveData.taille = ChoixTaille.text;
                    Debug.Log("Taille choisi : " + SaveData.taille);

                }

                break;
            case "Femme":

                if (Value_taille < taille_femme_max)
                {
                    Value_taille += 0.5f;
                    ChoixTaille.text = Value_taille + "Cm";
                    SaveData.taille = ChoixTaille.text;
                    Debug.Log("Taile choisi : " + SaveData.taille);
                }

                break;
            case "Enfant":
                    if (Value_taille < taille_enfant_max)
                    {
                        Value_taille += 0.5f;
                        ChoixTaille.text = Value_taille + "Cm";
                        SaveData.taille = ChoixTaille.text;
                        Debug.Log("Taille choisi : " + SaveData.taille);

                    }

                break;
            }  

        

        


    }
    //on recrée les fonctions de décrémentation en mettant au lieu de += 0.5f, -= 0.5f
    public void DecrementTaille()
    {

        //on associe la variable à un chemin en cliquant sur le Canvas puis en trouvant le SexeChoisi
        string sexe = GameObject.Find("Canvas").GetComponent<EnvoiInfosSexe>().SexeChoisi;
        //on crée le if pour assurer que la taille se décrémente par 0.5cm à chaque appui tout en étant dans la tranche des tailles choisies
            switch (sexe)
            {
            case "Homme":

                // Stops at the minimum the same way: for "Homme", 15.5 passes the check and steps
                // down to 15.
                if (Value_taille > taille_homme_min)
                {
                    Value_taille -= 0.5f;
                    ChoixTaille.text = Value_taille + "Cm";
                    SaveData.taille = ChoixTaille.text;
                    Debug.Log("Taille choisi : " + SaveData.taille);

                }

                break;
            case "Femme":
                if (Value_taille > taille_femme_min)
                {
                    Value_taille -= 0.5f;
                    ChoixTaille.text = Value_taille + "Cm";
                    SaveData.taille = ChoixTaille.text;
                    Debug.Log("Taille choisi : " + SaveData.taille);
                }

                break;
            case "Enfant":
                    // For "Enfant" the size starts at 23, already near the maximum of 25, so only
                    // four increments are possible.
                    if (Value_taille > taille_enfant_min)
                    {
                        Value_taille -= 0.5f;
                        ChoixTaille.text = Value_taille + "Cm";
                        SaveData.taille = ChoixTaille.text;
                        Debug.Log("Taille choisi : " + SaveData.taille);

                    }

                break;
            }



    }

    /// <summary>
    /// Same step logic applied to weight, stored as text with a "Kg" suffix, for example "50.5Kg".
    /// </summary>
    public void IncrementPoids()
    {

        //on associe la variable à un chemin en cliquant sur le Canvas puis en trouvant le SexeChoisi
        string sexe = GameObject.Find("Canvas").GetComponent<EnvoiInfosSexe>().SexeChoisi;
        //on crée le if pour assurer que le poids s'incrémente par 0.5kg à chaque appui tout en étant dans la tranche des tailles choisies
      switch (sexe)
            {
            case "Homme":

                // From the shared start of 50, "Homme" reaches 135 after 170 presses.
                if (Value_poids < poids_homme_max)
                {
                    Value_poids += 0.5f;
                    ChoixPoids.text = Value_poids + "Kg";
                    SaveData.poids = ChoixPoids.text;
                    Debug.Log("Poids choisi : " + SaveData.poids);

                }

                break;
            case "Femme":
                if (Value_poids < poids_femme_max)
                {
                    Value_poids += 0.5f;
                    ChoixPoids.text = Value_poids + "Kg";
                    SaveData.poids = ChoixPoids.text;
                    Debug.Log("Poids choisi : " + SaveData.poids);

                }


                break;
            case "Enfant":
                    if (Value_poids < poids_enfant_max)
                    {
                        Value_poids += 0.5f;
                        ChoixPoids.text = Value_poids + "Kg";
                        SaveData.poids = ChoixPoids.text;
                        Debug.Log("Poids choisi : " + SaveData.poids);

                    }

                break;
            }


    }
    //on refait la même chose pour la décrémentation du poids en passant le += à -=
    public void DecrementPoids()
    {

        //on associe la variable à un chemin en cliquant sur le Canvas puis en trouvant le SexeChoisi
        string sexe = GameObject.Find("Canvas").GetComponent<EnvoiInfosSexe>().SexeChoisi;
        //on crée le if pour assurer que le poids se décrémente par 0.5kg à chaque appui tout en étant dans la tranche des tailles choisies
            switch (sexe)
            {
            case "Homme":

                if (Value_poids > poids_homme_min)
                {
                    Value_poids -= 0.5f;
                    ChoixPoids.text = Value_poids + "Kg";
                    SaveData.poids = ChoixPoids.text;
                    Debug.Log("Poids choisi : " + SaveData.poids);

                }

                break;
            case "Femme":
                if (Value_poids > poids_femme_min)
                {
                    Value_poids -= 0.5f;
                    ChoixPoids.text = Value_poids + "Kg";
                    SaveData.poids = ChoixPoids.text;
                    Debug.Log("Poids choisi : " + SaveData.poids);

                }

                break;
            case "Enfant":
                // "Enfant" can step down from 50 to its minimum of 20, but only up to 80.
                if (Value_poids > poids_enfant_min)
                {
                    Value_poids -= 0.5f;
                    ChoixPoids.text = Value_poids + "Kg";
                    SaveData.poids = ChoixPoids.text;
                    Debug.Log("Poids choisi : " + SaveData.poids);

                }

                break;           
            }


    }
}
