/*
 * Records consent from the clicked object's name: an object named "Oui" stores "oui" in
 * SaveData.accord, and one named "Non" stores "non", the lowercase value Recap checks.
 */
using UnityEngine;

public class Recup_Accord : MonoBehaviour
{  
    public string choix = "";
    // Start is called before the first frame update
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }

    public void OnMouse()
    {
        choix = this.gameObject.name;
        // Any other object name leaves SaveData.accord unchanged, though choix still holds the
        // name.
        switch (choix)
        {
            case "Oui":
                Debug.Log("choix : " + choix);
                SaveData.accord = "oui";
                Debug.Log("L'utilisateur accepte !");
                break;
            case "Non":
                Debug.Log("choix : " + choix);
                SaveData.accord = "non";
                Debug.Log("L'utilisateur refuse !");
                break;
        }
        Debug.Log("donc choix =  " + choix + " !");
    }
}
