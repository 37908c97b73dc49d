using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;



/// <summary>
/// Writes the current SaveData values into a text file under persistentDataPath.
/// </summary>
public class SaveTablette : MonoBehaviour
{

    public Text adresse;
    public Text adresse2;
    // SaveData Information Path files
    private string M_Path;
    private string M_Stockage;
    private string NomDeFichier;


    // Start is called before the first frame update
    void Start()
    {  
        
    }

    // Update is called once per frame
    void Update()
    {

       
    }

    // Save Data from SaveData.cs
    // Save card information on Floppy disk sheet
    public void Save()
    {

        // To save information from SAVEDATA

        M_Path = Application.dataPath;//File accessible from pc
        Debug.Log(" Path :" + M_Path);
        adresse.text = M_Path;
        // The name has second precision, for example "cpt_05-03-24--14-07-31", so two patients saved
        // in the same minute keep their own files.
        M_Stockage = Application.persistentDataPath + "/cpt_" + DateTime.Now.ToString("dd-MM-yy--HH-mm-ss");
        adresse2.text = M_Stockage;
        // The using block closes the file even when a write throws.
        using (StreamWriter monfichier = new StreamWriter(M_Stockage + ".txt"))
        {
             monfichier.WriteLine("test du " + DateTime.Now.ToString("dd-MM-yy--HH-mm"));
            monfichier.WriteLine();
            monfichier.WriteLine("Récupération des données : " + SaveData.accord); 
            monfichier.WriteLine("Nom : " + SaveData.nom); 
            monfichier.WriteLine("Prénom : " + SaveData.prenom); 
            monfichier.WriteLine("Age : " + SaveData.age + " ans");
            monfichier.WriteLine("Genre : " + SaveData.sexe); 
            monfichier.WriteLine("Adresse mail : " + SaveData.adresse_mail); 
            monfichier.WriteLine("Adresse postale : " + SaveData.adresse_postale); 
            monfichier.WriteLine("Commune : " + SaveData.commune); 
            monfichier.WriteLine("Code postal : " + SaveData.code_postal); 
            monfichier.WriteLine("width : " + SaveData.width); 
            // taille and poids already hold a "Cm" or "Kg" suffix, so the line ends with both
            // units, for example "23.5Cm cm".
            monfichier.WriteLine("Taille du pied : " + SaveData.taille + " cm"); 
            monfichier.WriteLine("Poids patient : " + SaveData.poids + " kg"); 
            monfichier.WriteLine("Type du pied : " + SaveData.TypePied2);
            // The frame's values follow, a row a line of "v;", as LoadData.SaveMatrixData writes them.
            monfichier.WriteLine("Données trame : ");
            for (int lignes = 0; lignes < SaveData.SaveMatrice.GetLength(0); lignes++)
            {
                string currentLine = "";
                for (int columns = 0; columns < SaveData.SaveMatrice.GetLength(1); columns++)
                {
                    currentLine = currentLine + SaveData.SaveMatrice[lignes, columns].ToString() + ";";
                }
                monfichier.WriteLine(currentLine);
            }
        }
       
    } 

}
