/*
 * Copies the foot type stored in SaveData.TypePied2 into a label and into SaveData.TypePied, but
 * only when it is one of three accepted values; Start runs this once and each mouse click runs it
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Recup_TypePied : MonoBehaviour
{
    public string choix;
    public Text SemelleChoix;
    public Button Suivant;
    void Start()
    {
        // Fills the label when the object starts, without waiting for a click.
        OnMouseDown();
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnMouseDown()
    {
       

            // Logs the value left over from the previous call, before it is replaced.
            Debug.Log("Dans choix " + choix);
            choix = SaveData.TypePied2;
            // Any other value, null included, matches no case, so the label and SaveData.TypePied
            // keep their previous contents.
            switch (choix) 
            {
                case "tcFlat":
                {
                    Debug.Log("type pied choisi : " + choix);
                    SemelleChoix.text = choix;
                    SaveData.TypePied = SemelleChoix.text;
                }
                    break;

                case "tcCavus":
                    {
                        Debug.Log("type pied choisi : " + choix);
                        SemelleChoix.text = choix;
                        SaveData.TypePied = SemelleChoix.text;

                    }
                    break;

                case "tcNormal":
                     {
                         Debug.Log("type pied choisi : " + choix);
                         SemelleChoix.text = choix;
                         SaveData.TypePied = SemelleChoix.text;
                     }
                     break;
            }
            Debug.Log("donc choix semelle =  " + SemelleChoix.text + " !");
        

        

    }

}
