/*
 * Shows and hides a quit confirmation panel. QuitterOn enables the page background, its four
 * banner images, the prompt text, and the Oui and Non buttons with their images and labels;
 * QuitterOff disables the same twelve elements. Start sets nothing, so the panel's visibility
 * before the first call comes from the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Page_Quitter : MonoBehaviour
{
    public Image Quitter_Page;
    public Image Bandeau_haut_quitter;
    public Image Bandeau_bas_quitter;
    public Image Bandeau_gauche_quitter;
    public Image Bandeau_droite_quitter;

    public Text Text_page_quitter;

    public Button Oui;
    public Image Image_Oui;
    public Text Text_Oui;
    public Button Non;
    public Image Image_Non;
    public Text Text_Non;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void QuitterOn()
    {
        Quitter_Page.enabled = true;
        Bandeau_haut_quitter.enabled = true;
        Bandeau_bas_quitter.enabled = true;
        Bandeau_gauche_quitter.enabled = true;
        Bandeau_droite_quitter.enabled = true;

        Text_page_quitter.enabled = true;

        Oui.enabled= true;
        Image_Oui.enabled= true;
        Text_Oui.enabled= true;
        Non.enabled = true;
        Image_Non.enabled = true;
        Text_Non.enabled= true;


    }

    /// <summary>
    /// Mirrors QuitterOn element by element. If an element is added to one method but not the
    /// other, it stays visible after the panel closes, or never appears.
    /// </summary>
    public void QuitterOff(){ 
        Quitter_Page.enabled= false;
        Bandeau_haut_quitter.enabled= false;
        Bandeau_bas_quitter.enabled= false;
        Bandeau_gauche_quitter.enabled= false;
        Bandeau_droite_quitter.enabled= false;

        Text_page_quitter.enabled = false;

        Oui.enabled= false;
        Image_Oui.enabled= false;
        Text_Oui.enabled= false;
        Non.enabled = false;
        Image_Non.enabled = false;
        Text_Non.enabled= false;


    }
}
