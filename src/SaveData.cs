/*
 * Holds the application's shared state as static fields read and written from every screen:
 * contact details, foot measurements and choices, pressure matrices and flags. enregistrer copies
 * the staged Choix contact values into their matching fields and writes them to a text file;
 * Reinitialiser empties those same fields.
 */
using UnityEngine;
using System.IO;





public static class SaveData
{
    //on met ces strings disponibles sur partout
    public static string ChoixNom; public static string ChoixPrenom; public static string ChoixAge; public static string ChoixSexe2;
    public static string ChoixAdresse_mail; public static string ChoixAdresse_postale; public static string ChoixCode_postal; public static string ChoixCommune;
    public static byte trame;
    public static byte valmaxmatrice;

    /// <summary>
    /// While true, TCPconnect.Start neither connects nor sends the start command.
    /// </summary>
    public static bool DemoMode = true;
    public static string accord="";
    public static string sexe = "";
    public static string nom = "";
    public static string prenom = "";
    public static string age = "";
    public static string sexe2 = "";
    public static string adresse_mail = "";
    public static string adresse_postale = "";
    public static string code_postal = "";
    public static string commune = "";
    public static string width = "";
    public static string taille = "";
    public static string poids = "";
    public static string TypePied = "";
    public static string TypePied2 = "";
    /// <summary>
    /// Both start as 40 by 40 matrices of zeros.
    /// </summary>
    public static byte[,] SaveMatrice = new byte[40, 40];
    public static byte[,] MatriceExemple = new byte[40, 40];
    public static string test = "bonjour";
    



    public static string couleur = "0";

    /// <summary>
    /// Writes to test2.txt under Application.persistentDataPath; this StreamWriter constructor
    /// replaces any existing file of that name, so the file only ever holds the latest record.
    /// </summary>
    public static void enregistrer()
    {
        //creation du fichier à l'emplacement que l'on souhaite
        StreamWriter monfichier = new StreamWriter(Path.Combine(Application.persistentDataPath, "test2.txt"));
        // Each line copies a staged Choix value into its field, logs it and writes one "label :
        // value" line; the file follows this order, with commune before code postal.
        nom = ChoixNom; Debug.Log("nom choisi était : " + nom);  monfichier.Write("nom : " + nom); monfichier.WriteLine();//premiere ligne
        prenom = ChoixPrenom; Debug.Log("prenom choisi était : " + prenom); monfichier.Write("prenom : " + prenom); monfichier.WriteLine();//deuxieme ligne
        age = ChoixAge; Debug.Log("age choisi était : " + age); monfichier.Write("age : " + age); monfichier.WriteLine(); //troisieme ligne
        sexe2 = ChoixSexe2; Debug.Log("sexe2 choisi était : " + sexe2); monfichier.Write("sexe2 : " + sexe2); monfichier.WriteLine();
        adresse_mail = ChoixAdresse_mail; Debug.Log("adresse mail choisi était : " + adresse_mail); monfichier.Write("adresse mail : " + adresse_mail); monfichier.WriteLine();
        adresse_postale = ChoixAdresse_postale; Debug.Log("adresse postale choisi était : " + adresse_postale); monfichier.Write("adresse postale : " + adresse_postale); monfichier.WriteLine();
        commune = ChoixCommune; Debug.Log("commune choisi était : " + commune); monfichier.Write("commune : " + commune); monfichier.WriteLine();
        code_postal = ChoixCode_postal; Debug.Log("code postal choisi était : " + code_postal); monfichier.Write("code postal : " + code_postal); monfichier.WriteLine();

        Debug.Log("Le fichier a bien été créé dans l'emplacement spécifié!");
        // Close flushes the buffered text; until then the file may still be empty on disk.
        monfichier.Close();
        //Fin des ecritures dans le fichier
    }
    /// <summary>
    /// Only the eight contact fields are emptied; sexe, width, taille, poids, the foot types, the
    /// matrices and the Choix staging fields keep their values, so a later enregistrer copies the
    /// old contact values back.
    /// </summary>
    public static void Reinitialiser()

    {

       //on met à nul toutes les variables qui sont utilisées durant l'IHM et l'application
        SaveData.nom = "";  Debug.Log("nom est initialisé " + nom + " !");
        SaveData.prenom = ""; Debug.Log("prenom est initialisé " + prenom + " !");
        SaveData.age = ""; Debug.Log("age est initialisé " + age + " !");
        SaveData.sexe2 = ""; Debug.Log("sexe2 est initialisé " + sexe2 + " !");
        SaveData.adresse_mail = ""; Debug.Log("adresse est initialisé " + adresse_mail + " !");
        SaveData.adresse_postale = ""; Debug.Log("adresse est initialisé " + adresse_postale + " !");
        SaveData.commune = ""; Debug.Log("commune est initialisé " + commune + " !");
        SaveData.code_postal = ""; Debug.Log("code postal est initialisé " + code_postal + " !");
        }

}
