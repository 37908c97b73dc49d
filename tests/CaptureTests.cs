using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CaptureTests
{
    /// <summary>
    /// This is the 11-byte start command the plate must receive on connection and on each restart.
    /// </summary>
    static readonly byte[] start = { 0x0E, 0x00, 0x26, 0x25, 0xA0, 0, 0, 0, 0, 0x02, 0xFF };

    [Fact]
    public void La_plaque_recoit_start_et_stop_et_ses_trames_remplissent_la_matrice()
    {
        TcpListener ecoute = new TcpListener(IPAddress.Loopback, 0);
        ecoute.Start();
        // The link to the plate is expected only when DemoMode is false while the screen is built
        // and runs its first frame. DemoMode is then set back to true for the other tests, which
        // share SaveData.
        SaveData.DemoMode = false;
        Scenes.platePort = ((IPEndPoint)ecoute.LocalEndpoint).Port;
        Engine.Unload();
        Scenes.Connecteur("connecteur");
        Scenes.Objet<Button>("Button");
        Engine.Frame(0.02f);
        SaveData.DemoMode = true;
        Socket plaque = ecoute.AcceptSocket();
        TCPconnect tcp = Moteur.Trouver<TCPconnect>("connecteur");
        Assert.Equal(start, Recevoir(plaque, 11));

        int trames = tcp.nombreTramerecu;
        byte[] trame = Moteur.Trame(5, 10, new byte[,] { { 100, 10 }, { 50, 250 } });
        // The frame arrives split: its first 6 bytes alone must yield no frame even after 300 ms,
        // and the remaining bytes complete it.
        plaque.Send(trame[..6]);
        Thread.Sleep(300);
        Assert.Equal(trames, tcp.nombreTramerecu);
        plaque.Send(trame[6..]);
        Moteur.Attendre(() => tcp.DernTrame_Tableau[5, 10] == 100);
        Assert.Equal(trames + 1, tcp.nombreTramerecu);
        // The 10 sent at [5,11] reads 0 while 50 is kept, which is why the minimum is 50.
        Assert.Equal(new byte[] { 100, 0, 50, 250 }, new[] { tcp.DernTrame_Tableau[5, 10], tcp.DernTrame_Tableau[5, 11], tcp.DernTrame_Tableau[6, 10], tcp.DernTrame_Tableau[6, 11] });
        Assert.Equal(250, tcp.DernTrame_val_max);
        Assert.Equal(50, tcp.DernTrame_val_min);

        tcp.connecterbut();
        // The stop command is the same 11-byte layout with zeros and 0x01 before 0xFF. The
        // highlight turns green after stop and red after restart.
        Assert.Equal(new byte[] { 0x0E, 0, 0, 0, 0, 0, 0, 0, 0, 0x01, 0xFF }, Recevoir(plaque, 11));
        Assert.Equal(Color.green, Moteur.Trouver<Button>("Button").colors.highlightedColor);
        tcp.connecterbut();
        Assert.Equal(start, Recevoir(plaque, 11));
        Assert.Equal(Color.red, Moteur.Trouver<Button>("Button").colors.highlightedColor);

        // The plate closing its side ends the read loop; unloading the screen closes the link.
        plaque.Shutdown(SocketShutdown.Send);
        Thread.Sleep(300);
        Engine.Unload();
        plaque.ReceiveTimeout = 5000;
        Assert.Equal(0, plaque.Receive(new byte[1]));
        plaque.Close();
    }

    [Fact]
    public void Les_trames_de_la_plaque_donnent_repartition_et_centre_de_pression_ou_sont_ecartees()
    {
        Moteur.Ecran(Scenes.Capture);
        TCPconnect plaque = Moteur.Trouver<TCPconnect>("connecteur");
        // Cells (2,4)=100, (6,30)=150 and (10,30)=150 sum to 400. The left mean is 100/400 = 0.25
        // and the right is 300/400 = 0.75. CopX = (400 + 9000)/400 = 23.5 and CopY = (200 + 900 +
        // 1500)/400 = 6.5.
        plaque.Tableau(Moteur.Trame(0, 0, Moteur.Matrice((l, c) => l == 2 && c == 4 ? 100 : (l == 6 || l == 10) && c == 30 ? 150 : 0)));
        Assert.Equal(0.25f, plaque.DernTrame_meanGauche, 3);
        Assert.Equal(0.75f, plaque.DernTrame_meanDroit, 3);
        Assert.Equal((4 * 100 + 30 * 300) / 400f, plaque.CopX, 3);
        Assert.Equal((2 * 100 + 6 * 150 + 10 * 150) / 400f, plaque.CopY, 3);

        byte[,] retenue = plaque.DernTrame_Tableau;
        int trames = plaque.nombreTramerecu;
        // A column count of 3 on two cells, and a 2-row block starting at row 39, are both counted
        // as received, yet the same matrix instance is kept.
        byte[] mauvaiseLongueur = Moteur.Trame(0, 0, new byte[,] { { 90, 90 } });
        mauvaiseLongueur[6] = 3;
        plaque.Tableau(mauvaiseLongueur);
        plaque.Tableau(Moteur.Trame(39, 0, new byte[,] { { 90 }, { 90 } }));
        Assert.Equal(trames + 2, plaque.nombreTramerecu);
        Assert.Same(retenue, plaque.DernTrame_Tableau);

        // With two frames in one buffer, only the cells of the last remain: [0,0] from the first
        // reads 0.
        plaque.Tableau(Moteur.Trame(0, 0, new byte[,] { { 90 } }).Concat(Moteur.Trame(1, 1, new byte[,] { { 80 } })).ToArray());
        Assert.Equal(new byte[] { 0, 80 }, new[] { plaque.DernTrame_Tableau[0, 0], plaque.DernTrame_Tableau[1, 1] });

        // A frame holding only 20 gives means of 0 and −1 for the centre of pressure, as with no
        // pressure at all.
        plaque.Tableau(Moteur.Trame(0, 0, new byte[,] { { 20 } }));
        Assert.Equal(new[] { 0f, 0f, -1f, -1f }, new[] { plaque.DernTrame_meanGauche, plaque.DernTrame_meanDroit, plaque.CopX, plaque.CopY });

        plaque.Tableau(Moteur.Trame(0, 0, new byte[,] { { 90 } }));
        // A header of zero size followed by 0xFF clears the whole matrix.
        plaque.Tableau(new byte[] { 0x0F, 0, 0, 0, 0, 0, 0, 0xFF });
        Assert.Equal(0, plaque.DernTrame_val_max);
        Assert.All(plaque.DernTrame_Tableau.Cast<byte>(), v => Assert.Equal(0, v));
        Assert.Equal(-1f, plaque.CopX);
    }

    [Fact]
    public void En_demo_la_matrice_exemple_arrive_apres_cinq_secondes_et_s_enregistre()
    {
        // SaveMatrice is reset so the assertion below can only pass through the demo's write.
        SaveData.SaveMatrice = new byte[40, 40];
        Moteur.Ecran(Scenes.Capture);
        TCPconnect plaque = Moteur.Trouver<TCPconnect>("connecteur");
        int trames = plaque.nombreTramerecu;
        // No frame has arrived at 4.8 s, and one has arrived by 5.2 s.
        Moteur.Jouer(4.8f);
        Assert.Equal(trames, plaque.nombreTramerecu);
        Moteur.Jouer(0.4f);
        Assert.Equal(trames + 1, plaque.nombreTramerecu);
        string[] fichier = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "matriceexemple.txt"));
        byte[] valeurs = fichier.SelectMany(l => l.Split(';')).Select(byte.Parse).ToArray();
        Assert.Equal(valeurs, SaveData.SaveMatrice.Cast<byte>());
        Assert.Equal(valeurs, plaque.DernTrame_Tableau.Cast<byte>());
        Assert.Equal(valeurs.Max(), plaque.DernTrame_val_max);
        Assert.Equal(valeurs.Where(v => v > 0).Min(), plaque.DernTrame_val_min);

        string dossier = Moteur.Sauver(plaque.GetComponent<LoadData>().SaveMatrixData);
        // Each saved line is the resource line followed by a trailing ';'.
        Assert.Equal(fichier.Select(l => l + ";"), File.ReadAllLines(Directory.GetFiles(dossier, "matrice_*.txt").Single()));
    }

    [Fact]
    public void La_carte_2D_colore_la_trame_agrandie_et_deplace_la_cible()
    {
        Moteur.Ecran(Scenes.Capture);
        TCPconnect plaque = Moteur.Trouver<TCPconnect>("connecteur");
        plaque.Tableau(Moteur.Trame(0, 0, Moteur.Matrice((l, c) => l < 20 ? 200 : 0)));
        Engine.Frame(0.02f);
        Affichage2D carte = Moteur.Trouver<Affichage2D>("Affichage2D");
        Texture2D texture = (Texture2D)carte.limage.material.mainTexture;
        // The 40 cells are drawn at 8 pixels each, giving 320 pixels. Pixel row 319 shows row 0
        // and pixel row 0 shows row 39, which is empty.
        Assert.Equal(320, texture.width);
        Assert.Equal(Affichage2D.DefineColorMeth2(255), (Color32)texture.GetPixel(5, 319));
        Assert.Equal(new Color32(0, 0, 0, 0), (Color32)texture.GetPixel(5, 0));
        Vector3 cible = GameObject.Find("target").transform.localPosition;
        // Rows 0–19 of all 40 columns are filled, so the mean column is 19.5 and the mean row is
        // 9.5. That gives x = 19.5 × 26.25 − 525 = −13.125 and y = 30.5 × 26.25 − 525 = 275.625.
        Assert.Equal(19.5f * 1050 / 40 - 525, cible.x, 3);
        Assert.Equal((40 - 9.5f) * 1050 / 40 - 525, cible.y, 3);

        carte.SaveLastMAtrixInterpo();
        Assert.Equal(plaque.DernTrame_Tableau, SaveData.SaveMatrice);
        Assert.Equal(200, SaveData.valmaxmatrice);
        carte.initmemoiretexture();
        // After the reset, the display array has 160 rows, four per matrix row.
        Assert.Equal(160, carte.TableauAAfficher.GetLength(0));
    }

    /// <summary>
    /// Low values keep their index, as 5 → 5, while high ones are compressed: 85 → 45, 100 → 57 and
    /// 255 → 100.
    /// </summary>
    [Theory]
    [InlineData(5, 5)]
    [InlineData(85, 45)]
    [InlineData(100, 57)]
    [InlineData(255, 100)]
    public void La_palette_resserre_les_hautes_valeurs(byte valeur, byte indice)
    {
        Assert.Equal(indice, Affichage2D.GetIndexPalette(valeur));
    }

    static byte[] Recevoir(Socket lien, int octets)
    {
        byte[] recu = new byte[octets];
        // Receive may return fewer bytes than asked, so the loop reads until all have arrived.
        for (int lus = 0; lus < octets;) lus += lien.Receive(recu, lus, octets - lus, SocketFlags.None);
        return recu;
    }
}
