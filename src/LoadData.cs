/*
 * Writes and reads 40×40 byte matrices shared with the TCPconnect component on TCPconnecteur.
 * SaveMatrixData writes that component's current frame as 40 lines of semicolon-terminated values.
 * LoadMatrixData parses the bundled "matriceexemple" resource in the same layout and installs it
 * as the latest frame, together with its extremes. In demo mode, Update loads the sample once,
 * more than five seconds after Start.
 */
using System;
using UnityEngine;

public class LoadData : MonoBehaviour
{
    string M_Path;
    string M_Stockage;
    string NomDeFichier;


    public GameObject TCPconnecteur;
    
    private TCPconnect lescriptconnexion;

    /// <summary>
    /// Time of Start; Update measures the demo delay from it, and load1fois keeps the demo load to
    /// at most one per component.
    /// </summary>
    private float fire_start_time;

    private bool load1fois = true;

    void Start()
    {
        lescriptconnexion = TCPconnecteur.GetComponent<TCPconnect>();
        fire_start_time = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: if Start ran at 2.0 s, the first frame with Time.time above 7.0 s loads the
        // sample and clears load1fois.
        if (SaveData.DemoMode && load1fois && Time.time - fire_start_time > 5f) { 
            LoadMatrixData();
            load1fois = false;
        }
    }

    public void SaveMatrixData()
    {
        M_Path = Application.dataPath;
        Debug.Log(" Path :" + M_Path);

        string currentLine = "";
        // The file is M_Stockage plus ".txt", under persistentDataPath and named to the second, as
        // SaveTablette names the exam; M_Path is only logged.
        M_Stockage = Application.persistentDataPath + "/matrice_" + DateTime.Now.ToString("dd-MM-yy--HH-mm-ss");
        using (System.IO.StreamWriter file = new System.IO.StreamWriter(M_Stockage + ".txt"))
        {
            for (int lignes = 0; lignes < 40; lignes++)
            {
                currentLine = "";

                for (int columns = 0; columns < 40; columns++)
                {
                    // Each value is followed by ';', so a line holds 40 values and ends with a
                    // separator. LoadMatrixData reads only the first 40 split cells, so the
                    // trailing empty cell is ignored.
                    currentLine = currentLine + lescriptconnexion.DernTrame_Tableau[lignes, columns].ToString() + ";";
                }
                file.WriteLine(currentLine);
            }
        }
    }
    public void LoadMatrixData()
    {
        string text = Resources.Load<TextAsset>("matriceexemple").ToString();
        byte[,] outputMatrix = new byte[40, 40];

        byte max = 0;
        byte min = 255;

        // Converting CRLF to LF first makes either line ending parse the same way. Empty lines,
        // such as the one after a final newline, are skipped and do not advance row.
        string[] rows = text.Replace("\r\n", "\n").Split("\n".ToCharArray());

        byte value;
        int row = 0;

        foreach (string line in rows)
        {
            if (line != null & line != "")
            {
                string[] cells = line.Split(';');

                for (var column = 0; column < 40; column++)
                {
                    // Convert.ToByte throws if a cell is not an integer from 0 to 255.
                    value = Convert.ToByte(cells[column]);
                    outputMatrix[row, column] = value;
                    
                    // Zero cells are left out of the extremes. Example: cells 0, 12 and 200 give
                    // max 200 and min 12. An all-zero matrix leaves max at 0 and min at 255.
                    if (value != 0)
                    {
                        if (value > max)
                        {
                            max = value;
                        }
                        if (value < min)
                        {
                            min = value;
                        }
                    }
                }
                row++;
            }
        }
        
        // SaveData and the connector receive the same array reference. Incrementing
        // nombreTramerecu counts this load as one more received frame.
        SaveData.SaveMatrice = outputMatrix;
        lescriptconnexion.DernTrame_Tableau = outputMatrix;
        lescriptconnexion.DernTrame_val_max = max;
        lescriptconnexion.DernTrame_val_min = min;
        lescriptconnexion.nombreTramerecu++;

       
    }
}
