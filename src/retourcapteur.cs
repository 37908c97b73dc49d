using UnityEngine;

/// <summary>
/// Clears the foot type and the saved matrix before going back to the previous choice.
/// </summary>
public class retourcapteur : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    // on supprime les variables qui nous servaient au choix précédent
    public void retour()
    {

        SaveData.TypePied2 = "";
        // SaveMatrice becomes null, so any later code that indexes it needs a new array first.
        SaveData.SaveMatrice = null;
    }
}
