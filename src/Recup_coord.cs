/*
 * Copies one typed value into SaveData when clicked, choosing the target field from the name of
 * the object the component sits on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Recup_coord : MonoBehaviour
{
   

    public string choix;
    
    public Text ChoixNom;
    public Text ChoixPrenom;
    public Text ChoixAge;

    // Start is called before the first frame update
    void Start()
    {
     
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void onClic()
    {
        
        for (int i = 0; i<9; ++i)
        {
            choix = this.gameObject.name;
            Debug.Log("LeGmae : " + choix);
            // Names must match exactly: "ChoixNom" stores ChoixNom.text in SaveData.nom, "Prenom"
            // stores ChoixPrenom.text in SaveData.prenom, "Age" stores ChoixAge.text in
            // SaveData.age, and any other name stores nothing.
            switch (choix)
            {
                case ("ChoixNom"):
                    Debug.Log("Nom choisi : " + ChoixNom);
                    SaveData.nom = ChoixNom.text;
                    break;
                case ("Prenom"):
                    Debug.Log("Prenom choisi : " + ChoixPrenom);
                    SaveData.prenom = ChoixPrenom.text;
                    break;
                case ("Age"):
                    Debug.Log("Age choisi : " + ChoixAge);
                    SaveData.age = ChoixAge.text;
                    break;
            }
        }
        
        
    }

}
