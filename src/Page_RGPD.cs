/*
 * Drives a consent panel and the personal-details fields behind it. Start shows the panel with its
 * Oui, Non and Continuer controls and hides eight input texts. OnMouseDownOn hides the panel after
 * a one-second pause. OnMouseDownOff hides it, pauses for half a second, then shows Continuer and
 * the eight fields. Neither handler shows the panel again, so it appears once per scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading;
public class Page_RGPD : MonoBehaviour
{

    public Image RGPD;
    public Image Bandeau_haut_RGPD;
    public Image Bandeau_bas_RGPD;
    public Image Bandeau_gauche_RGPD;
    public Image Bandeau_droite_RGPD;
    public Image image;
    public Text Droit;

    public Button Oui;
    public Text Text_Oui;
    public Image Image_Oui;

    public Button Non;
    public Text Text_Non;
    public Image Image_Non;
    
    public Button Continuer;

    public Text ChoixNom;
    public Text ChoixPrenom;
    public Text ChoixAge;
    public Text ChoixSexe2;
    public Text ChoixAdresse_mail;
    public Text ChoixAdresse_postale;
    public Text ChoixCode_postal;
    public Text ChoixCommune;

    /// <summary>
    /// Pause in milliseconds used by OnMouseDownOn; OnMouseDownOff uses its own literal 500.
    /// </summary>
    private int milliseconds = 1000;




    // Start is called before the first frame update
    void Start()
    {
        RGPD.enabled = true;
        Bandeau_haut_RGPD.enabled= true;
        Bandeau_bas_RGPD.enabled = true;
        Bandeau_gauche_RGPD.enabled= true;
        Bandeau_droite_RGPD.enabled= true;
        image.enabled= true;
        Droit.enabled= true;

        Oui.enabled = true;
        Text_Oui.enabled= true;
        Image_Oui.enabled= true;
       
        Non.enabled = true;
        Text_Non.enabled = true;
        Image_Non.enabled= true;
        
        Continuer.enabled= true;

        // These eight texts stay hidden until OnMouseDownOff runs.
        ChoixNom.enabled = false;
        ChoixPrenom.enabled = false;
        ChoixAge.enabled = false;
        ChoixSexe2.enabled = false;
        ChoixAdresse_mail.enabled = false;
        ChoixAdresse_postale.enabled = false;
        ChoixCode_postal.enabled = false;
        ChoixCommune.enabled = false;

}

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Thread.Sleep blocks the calling thread, so the screen does not redraw during the second
    /// before the panel disappears. Unlike OnMouseDownOff, this leaves the eight fields hidden and
    /// Continuer unchanged.
    /// </summary>
    public void OnMouseDownOn()
    {

        Thread.Sleep(milliseconds);

        RGPD.enabled = false;
        Bandeau_haut_RGPD.enabled = false;
        Bandeau_bas_RGPD.enabled = false;
        Bandeau_gauche_RGPD.enabled = false;
        Bandeau_droite_RGPD.enabled = false;
        image.enabled = false;
        Droit.enabled = false;

        Oui.enabled = false;
        Text_Oui.enabled = false;
        Image_Oui.enabled = false;

        Non.enabled = false;
        Text_Non.enabled = false;
        Image_Non.enabled = false;
    }

    public void OnMouseDownOff()
    {
        RGPD.enabled = false;
        Bandeau_haut_RGPD.enabled = false;
        Bandeau_bas_RGPD.enabled = false;
        Bandeau_gauche_RGPD.enabled = false;
        Bandeau_droite_RGPD.enabled = false;
        image.enabled = false;
        Droit.enabled = false;

        Oui.enabled = false;
        Text_Oui.enabled = false;
        Image_Oui.enabled = false;

        Non.enabled = false;
        Text_Non.enabled = false;
        Image_Non.enabled = false;
        
        // The pause comes after the hiding calls but before any frame is drawn, so the hidden
        // panel and the newly shown fields appear together on the same frame once the half second
        // has passed.
        Thread.Sleep(500);

        

        Continuer.enabled = true;
        ChoixNom.enabled = true;
        ChoixPrenom.enabled = true;
        ChoixAge.enabled = true;
        ChoixSexe2.enabled = true;
        ChoixAdresse_mail.enabled = true;
        ChoixAdresse_postale.enabled = true;
        ChoixCode_postal.enabled = true;
        ChoixCommune.enabled = true;

    }
}
