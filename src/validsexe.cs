using UnityEngine;
using UnityEngine.UI;

public class validsexe : MonoBehaviour
{
    public Text ChoixSexe;

    // Use this for initialization
    void Start()
    {
        // Shows the saved sex value when the scene opens.
        ChoixSexe.text = SaveData.sexe;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
