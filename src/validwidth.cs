using UnityEngine;
using UnityEngine.UI;

public class validwidth : MonoBehaviour
{
    public Text TEST;


    void Start()
    {
        // Shows the saved width value when the scene opens.
        TEST.text = SaveData.width;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
