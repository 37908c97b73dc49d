/*
 * Receives pressure frames from a sensing plate over TCP and keeps the latest one as a matrix with
 * its maximum, minimum, left/right load share and centre of pressure. connecter opens the link and
 * starts an asynchronous read loop. In that loop, DataReceived hands each chunk to Tableau, which
 * gathers bytes in liste until a 0xff terminator and then decodes the packet by its first byte.
 * start_static and stop_static send fixed command packets, and connecterbut toggles between them.
 * Tableau runs on the read callback's thread, not on Unity's main thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

public class TCPconnect : MonoBehaviour
{
    // Change type plate here : Tplate40 or Tplate48
    public static string typePlate = "Tplate40";

    public string ip = "192.168.40.40";
    public int port = 5001;
    /// <summary>
    /// Each read fills at most this many bytes from the start of the buffer, since offsetbuffer
    /// stays 0.
    /// </summary>
    public byte[] lebuffer = new byte[100000];
    public int offsetbuffer = 0;
    public TcpClient client = new TcpClient();
    public NetworkStream theStream;
    bool envoiencours;
    public List<byte> trameactuelle = new List<byte>();

    /// <summary>
    /// Kept between reads, so a packet split across two chunks is completed by the next one.
    /// </summary>
    private List<byte> liste = new List<byte>();
    public byte sizeX = 40;
    public byte sizeY = 40;
    public float CopX = -1;
    public float CopY = -1;
    AsyncCallback MyCallBack;

    /// <summary>
    /// Cells at or below this value are stored as 0 and left out of the sums and the minimum.
    /// </summary>
    public byte SeuilMin = 20;
    public byte[,] DernTrame_Tableau = new byte[40,40];
    public int nombreTramerecu;
    /// <summary>
    /// Counts 0x0F packets rejected because their length or position did not fit the grid.
    /// </summary>
    int anomalie = 0;
    public bool userCentered;

    int nbcaptlignematrice;
    public byte DernTrame_val_max;
    public byte DernTrame_val_min;
    public float DernTrame_meanGauche;
    public float DernTrame_meanDroit;

    /// <summary>
    /// Reset for each accepted frame; G gathers the left half of the grid's columns, D the right
    /// half.
    /// </summary>
    private double sommeG = 0;
    private double sommeD = 0;
    private double sommeX = 0;
    private double sommeY = 0;
    private int nbcapteurG = 0;
    private int nbcapteurD = 0;
    public Image limage; //Pour le début

    public GameObject connecteur;

    LoadData Loadscript;





    void Start()
    {
        Loadscript = connecteur.GetComponent<LoadData>();
        if (typePlate.Equals("Tplate40")) 
            nbcaptlignematrice = 40;
        else
            nbcaptlignematrice = 48;

        DernTrame_Tableau = new byte[nbcaptlignematrice, nbcaptlignematrice];
        DernTrame_Tableau[10,10] = 10;
        DernTrame_Tableau[10,11] = 10;
        DernTrame_Tableau[11,10] = 10;
        // Being above 0, it lets the first empty frame clear the three seeded cells.
        DernTrame_val_max = 1;
       
        nombreTramerecu = nombreTramerecu + 1;

        if (!SaveData.DemoMode)
        {

            if (!client.Connected)
            {
                // An exception from Connect propagates out of Start, skipping the sleep and the
                // start command.
                connecter();//connection to static
                // Blocks Unity's main thread for four seconds before the link is checked again.
                System.Threading.Thread.Sleep(4000);
            }

            if (client.Connected)
            {
                // Records whether the start command was written, so the next connecterbut click
                // sends stop.
                envoiencours = start_static();
            }

        }


    }

    public void connecter()
    {

        if (!client.Connected)
        {
        Debug.Log("Try connect");
            client.Connect(ip, port);
            if (client.Connected)
            {
            Debug.Log("Connecté!");
                // theStream is set only here; before that, start_static and stop_static fail and
                // return false.
                theStream = client.GetStream();
                MyCallBack = new AsyncCallback(DataReceived);
                // Starts the read loop; DataReceived schedules the next read, so the loop runs
                // until the link is closed.
                theStream.BeginRead(lebuffer, offsetbuffer, lebuffer.Length, MyCallBack, null);
            }

        }
    }


    public bool start_static()
    {
        // Stays false if anything throws, including on a null theStream before any connection.
        bool renvoi = false;
        try
        {
            // The writer is never disposed, because disposing a BinaryWriter also closes the
            // underlying stream.
            var writer = new BinaryWriter(theStream);
            byte[] data_ = { 0x0e, 0x00, 0x26, 0x25, 0xA0, 0x00, 0x00, 0x00, 0x00, 0x02, 0xff };
            writer.Write(data_);
            writer.Flush();
            Debug.Log("start envoyé!");
            renvoi = true;
        }
        catch
        {
        }
        return renvoi;

    }

    /// <summary>
    /// Runs stop_static and discards its result, leaving envoiencours unchanged.
    /// </summary>
    public void stop_static2()
    {
        stop_static();
    }
    public bool stop_static()
    {
        bool renvoi = false;
        try
        {
            var writer = new BinaryWriter(theStream);
            byte[] data_ = { 0x0E, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x01, 0xff };
            writer.Write(data_);
            writer.Flush();
            Debug.Log("stop envoyé!");
            renvoi = true;
        }
        catch
        {
        }
        return renvoi;

    }

    private void DataReceived(IAsyncResult result)
    {

        int bytesread;
        // A closed link ends the read loop: the plate closing it reads 0 bytes, a client closed
        // here throws.
        try { bytesread = theStream.EndRead(result); }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException) { return; }
        if (bytesread == 0) return;
        // Only the bytes actually read are copied, so older content past bytesread is never
        // parsed.
        byte[] tempBuffer = new byte[bytesread];
        Array.Copy(lebuffer, tempBuffer, bytesread);
       
        Tableau(tempBuffer);

        // The next read is requested only after Tableau returns, so chunks are parsed one at a
        // time, in order, and lebuffer is never refilled while it is being copied.
        theStream.BeginRead(lebuffer, offsetbuffer, lebuffer.Length, MyCallBack, null);


    }



    /// <summary>
    /// Every 0xff closes the current packet, which is decoded when it has at least three bytes;
    /// liste is then emptied whatever the packet's type.
    /// </summary>
    public void Tableau(byte[] buffer)
    {


        // A new matrix is made for each accepted frame, so filled cells are never shared with a
        // DernTrame_Tableau already published.
        byte[,] matriceOpti;

        foreach (byte recval in buffer)
        {

            liste.Add(recval);

            if (recval == 0xff)
            {
                if (liste.Count >= 3)
                {
                    // Only 0x0F packets update the frame state; the other listed types and any
                    // unknown first byte end up discarded.
                    switch (liste[0])
                    {

                        case 0x10:
                        case 0x11:
                        case 0x12:
                        case 0x13:
                            break;

                        case 0x08:
                            liste.Clear();
                            break;


                        case 0x09:
                            liste.Clear();
                            break;


                        //Reception Trame TPlate

                        case 0x0E:
                            // commande
                            liste.RemoveRange(0, 3);
                            break;

                        // A 0x0F packet shorter than 8 bytes is dropped and not counted as a
                        // frame.
                        case 0x0F:
                            if (liste.Count >= 8)
                            {
                                nombreTramerecu = nombreTramerecu + 1;
                                // Bytes 3 and 4 give the patch's first row and column, bytes 5 and
                                // 6 its row and column counts, and cell values follow from byte 7,
                                // row by row.
                                int decalage = 0;
                                // A patch of 0 rows and 0 columns is an empty frame; the matrix is
                                // zeroed only once, because later empty frames find
                                // DernTrame_val_max already at 0.
                                if ((liste[decalage + 5] == 0) && (liste[decalage + 6] == 0))
                                {
                                    CopX = -1;
                                    CopY = -1;
                                    // ON NE CHANGE RIEN ENVOI D UN TRAME VIDE - POUBELLE
                                    if (DernTrame_val_max > 0)
                                    {
                                        //tout à 0
                                        DernTrame_val_max = 0;
                                        DernTrame_Tableau = new byte[nbcaptlignematrice, nbcaptlignematrice];
                                    }
                                }
                                else
                                {
                                    int indice = 7;
                                    // Seven header bytes, one byte per cell and one terminator: a
                                    // 2-row, 3-column patch needs 7 + 6 + 1 = 14 bytes.
                                    int CompParcours = 7 + liste[decalage + 5] * liste[decalage + 6] + 1;

                                    // The patch must also fit in the grid: on a 40 grid, first row
                                    // 38 with 2 rows reaches 40 and passes, while 39 with 2 rows
                                    // fails.
                                    if (liste.Count == CompParcours
                                        && liste[decalage + 3] + liste[decalage + 5] <= nbcaptlignematrice
                                        && liste[decalage + 4] + liste[decalage + 6] <= nbcaptlignematrice)
                                    {

                                        matriceOpti = new byte[nbcaptlignematrice, nbcaptlignematrice];
                                        int finligne = liste[decalage + 3] + liste[decalage + 5];
                                        int fincolonne = liste[decalage + 4] + liste[decalage + 6];
                                        byte lavaleurmax = 0;
                                        // With 254 as the starting minimum, a frame whose cells
                                        // are all at or below SeuilMin reports 254.
                                        byte lavaleurmin = 254;
                                        sommeD = 0;
                                        sommeG = 0;
                                        sommeX = 0;
                                        sommeY = 0;
                                        for (int iligne = liste[decalage + 3]; iligne < finligne; iligne++)
                                        {
                                            for (int icolonne = liste[decalage + 4]; icolonne < fincolonne; icolonne++)
                                            {
                                                if (liste[indice] > SeuilMin && liste[indice] != 255)
                                                {
                                                    matriceOpti[iligne, icolonne] = liste[indice];
                                                    sommeX = sommeX + icolonne * liste[indice];
                                                    sommeY = sommeY + iligne * liste[indice];
                                                    // With 40 columns, columns 0 to 19 count as left and
                                                    // columns 20 to 39 count as right.
                                                    if (icolonne < nbcaptlignematrice / 2)
                                                    {
                                                        sommeG = sommeG + liste[indice];
                                                    }
                                                    else
                                                    {
                                                        sommeD = sommeD + liste[indice];
                                                    }
                                                }
                                                else
                                                {
                                                    matriceOpti[iligne, icolonne] = 0;
                                                }
                                                // Unlike the minimum, the maximum also takes values
                                                // at or below SeuilMin.
                                                if (liste[indice] > lavaleurmax && liste[indice] != 255) lavaleurmax = liste[indice];
                                                if (liste[indice] < lavaleurmin && liste[indice] > SeuilMin) lavaleurmin = liste[indice];
                                                indice++;

                                            }
                                        }



                                        DernTrame_val_max = lavaleurmax;
                                        DernTrame_val_min = lavaleurmin;
                                        DernTrame_Tableau = matriceOpti;

                                        // ici on met à jour dernier tableau et gamme calculée




                                        if ((sommeD + sommeG) != 0)
                                        {
                                            // Example: one cell of 30 at column 5 and one of 90 at
                                            // column 25 give meanDroit 90/120 = 0.75, meanGauche
                                            // 0.25 and CopX (150 + 2250)/120 = 20.
                                            DernTrame_meanDroit = (float)(sommeD / (sommeD + sommeG));
                                            DernTrame_meanGauche = 1 - DernTrame_meanDroit;
                                            // Centre of pressure: the load-weighted mean column and row.
                                            CopX = (float)(sommeX / (sommeD + sommeG));
                                            CopY = (float)(sommeY / (sommeD + sommeG));
                                        }
                                        else
                                        {
                                            DernTrame_meanDroit = 0;
                                            DernTrame_meanGauche = 0;
                                            CopX = -1;
                                            CopY = -1;
                                        }

                                    }
                                    else
                                    {
                                        // COMP PARCOURS NE S EST PAS BIEN PASSE LA TRAME EST PAS RECUPEREE
                                        anomalie = anomalie + 1;
                                    }


                                    liste.Clear();

                                }

                            }
                            break;

                    }

                }


                // Runs for every 0xff, so no packet carries past its terminator, short packets and
                // unknown types included.
                liste.Clear();

            }


        }


    }



    /// <summary>
    /// Closes the link when the screen is unloaded, which also ends the read loop.
    /// </summary>
    void OnDestroy()
    {
        client.Close();
    }

    public void connecterbut()
    {
        Debug.Log("clic!");
        // A click while disconnected only connects; the start command waits for the next click.
        if (!client.Connected)
        {
            connecter();
            return;
        }

        if (!envoiencours)
        {
            envoiencours = start_static();
        }
        else
        {
            // envoiencours returns to false only when the stop command was written, so after a
            // failed stop the next click tries stop again.
            if (stop_static()) envoiencours = false;
        }

        // Needs a scene object named "Button" that holds a Button component.
        GameObject lebouton = GameObject.Find("Button");

        // ColorBlock is a struct, so this is a copy; the edits take effect only when it is
        // assigned back below.
        ColorBlock couleurs = lebouton.GetComponent<Button>().colors;
        if (envoiencours)
        {
            couleurs.highlightedColor = Color.red;
        }
        else
        {
            couleurs.highlightedColor = Color.green;
        }

        lebouton.GetComponent<Button>().colors = couleurs;



    }
}
