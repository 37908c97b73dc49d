using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets SaveData.width from the name of the clicked GameObject and enables the Suivant button.
/// </summary>
public class Recup_Width : MonoBehaviour
{
    public string Width; //creation d'une string qui va prendre pour valeur l'image sur laquelle on clique donc soit Wide soit Regular soit Narrow
    
    
    public Text TEST;
    public Button Suivant;
    public Image Next;



    public void OnMouseDown()
    {
            // The GameObject must be named exactly "Wide", "Regular" or "Narrow"; any other name
            // changes nothing and leaves Suivant as it was.
            Width = gameObject.name;

            switch (Width) //on compare ce que contient Choix aux différents cas qui peuvent se produire pour effectuer des actions de façon réciproque en fonction du cas
            {
                case "Wide":
                    {
                        Debug.Log("Width choisi : " + Width);
                        SaveData.width = "Wide";
                        // Suivant is enabled only after a recognised width has been stored.
                        Suivant.enabled = true;

                    }
                    break;

                case "Regular":
                    {
                        Debug.Log("Width choisi : " + Width);
                        SaveData.width = "Regular";
                        Suivant.enabled = true;


                    }
                    break;

                case "Narrow":
                    {

                        Debug.Log("Width choisi : " + Width);
                        SaveData.width = "Narrow";
                        Suivant.enabled = true;



                    }
                    break;

            }
            Debug.Log("donc savedata.width  " + SaveData.width + " !");
       

    }
}
