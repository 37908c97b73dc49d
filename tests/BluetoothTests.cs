using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class BluetoothTests
{
    /// <summary>
    /// Port 0 lets the system pick a free port, and "{0}" in the device list becomes that port.
    /// </summary>
    static TcpListener Ecoute(string appareils)
    {
        TcpListener ecoute = new TcpListener(IPAddress.Loopback, 0);
        ecoute.Start();
        Environment.SetEnvironmentVariable("BLUETOOTH_DEVICES", string.Format(appareils, ((IPEndPoint)ecoute.LocalEndpoint).Port));
        return ecoute;
    }

    /// <summary>
    /// Bytes are read one at a time up to the first 0xFF, so a command ends at its first 0xFF.
    /// </summary>
    static byte[] Commande(Socket lien)
    {
        List<byte> recu = new List<byte>();
        byte[] octet = new byte[1];
        do { lien.Receive(octet); recu.Add(octet[0]); } while (octet[0] != 0xFF);
        return recu.ToArray();
    }

    [Fact]
    public void Le_tapis_demarre_et_ses_trames_donnent_la_matrice_retournee()
    {
        TcpListener ecoute = Ecoute("RN4678-24D3={0}");
        Moteur.Ecran(Scenes.Tapis);
        using Socket tapis = ecoute.AcceptSocket();
        byte[] start = Commande(tapis);
        Assert.Equal(1507, start.Length);
        Assert.Equal(new byte[] { 0x14, 0x0F }, start[..2]);

        BluetoothConnect mat = Moteur.Trouver<BluetoothConnect>("BluetoothConnect");
        tapis.Send(Moteur.Trame(2, 3, new byte[,] { { 100, 50 }, { 30, 10 } }));
        Moteur.Attendre(() => mat.nombreTramerecu == 1);
        // Columns come back mirrored as 39 − c, so 3 → 36 and 4 → 35. The 10 that was sent reads
        // 0, and the minimum is 30.
        Assert.Equal(new byte[] { 100, 50, 30, 0 }, new[] { mat.DernTrame_Tableau[2, 36], mat.DernTrame_Tableau[2, 35], mat.DernTrame_Tableau[3, 36], mat.DernTrame_Tableau[3, 35] });
        Assert.Equal(30, mat.DernTrame_val_min);
        Engine.Frame(0.02f);
        // The status text is refreshed only by a frame.
        Assert.Equal("Connected!1 valmax:100", mat.StatusText.text);

        // Each press toggles the mat: stop is 0x15 0xFF with the label "Start", and the next press
        // sends the 1507-byte start again with the label "Stop".
        mat.StartStopSwitch(mat.TextBoutonStart);
        Assert.Equal(new byte[] { 0x15, 0xFF }, Commande(tapis));
        Assert.Equal("Start", mat.TextBoutonStart.text);
        mat.StartStopSwitch(mat.TextBoutonStart);
        Assert.Equal(1507, Commande(tapis).Length);
        Assert.Equal("Stop", mat.TextBoutonStart.text);

        mat.disconnect();
        Engine.Frame(0.02f);
        Assert.Equal("No connection!", mat.StatusText.text);

        // After reconnecting, unloading the screen must close the link. A Receive of 0 means the
        // peer closed, and the 5 s timeout makes a hang fail the test.
        mat.connecterbut();
        using Socket retour = ecoute.AcceptSocket();
        Engine.Unload();
        retour.ReceiveTimeout = 5000;
        Assert.Equal(0, retour.Receive(new byte[1]));
    }

    [Fact]
    public void Le_terminal_affiche_les_lignes_recues_et_envoie_la_sienne()
    {
        TcpListener ecoute = Ecoute("HC-05={0}");
        Moteur.Ecran(Scenes.Terminal);
        ServerClient terminal = Moteur.Trouver<ServerClient>("ServerClient");
        terminal.showDevices();
        Assert.Equal("Remote Device : HC-05", terminal.devicNameText.text);
        terminal.connect();
        using Socket pair = ecoute.AcceptSocket();
        Assert.True(terminal.DataCanvas.activeSelf);
        Assert.False(terminal.InfoCanvas.activeSelf);

        // Both "\r\n" and "\n" end a line, and the CR is not kept.
        pair.Send(Encoding.ASCII.GetBytes("bonjour\r\ntout va bien\n"));
        Moteur.Attendre(() => terminal.readDataText.lines.Count == 2);
        Assert.Equal(new[] { "bonjour", "tout va bien" }, terminal.readDataText.lines);
        terminal.dataToSend.text = "ping";
        terminal.send();
        byte[] recu = new byte[5];
        Assert.Equal(5, pair.Receive(recu));
        Assert.Equal("ping\n", Encoding.ASCII.GetString(recu));

        terminal.disconnect();
        Engine.Frame(0.02f);
        Assert.False(terminal.DataCanvas.activeSelf);
        Assert.True(terminal.InfoCanvas.activeSelf);
    }

    [Fact]
    public void Un_appareil_eteint_donne_le_message_d_echec()
    {
        TcpListener ecoute = Ecoute("Eteint={0}");
        // With the listener stopped, the port refuses the connection.
        ecoute.Stop();
        Moteur.Ecran(Scenes.Terminal);
        ServerClient terminal = Moteur.Trouver<ServerClient>("ServerClient");
        terminal.showDevices();
        terminal.connect();
        Assert.Equal("Can't connect to Eteint, device maybe OFF", terminal.devicNameText.text);
        Assert.False(terminal.DataCanvas.activeSelf);
    }

    [Fact]
    public void Le_serveur_accepte_un_client_et_lit_ses_lignes()
    {
        // Binding port 0 finds a free port, and releasing it lets the server bind that port
        // itself.
        TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
        libre.Start();
        int port = ((IPEndPoint)libre.LocalEndpoint).Port;
        libre.Stop();
        Environment.SetEnvironmentVariable("BLUETOOTH_SERVER_PORT", port.ToString());
        Moteur.Ecran(Scenes.Terminal);
        ServerClient terminal = Moteur.Trouver<ServerClient>("ServerClient");
        terminal.initServer();
        using TcpClient client = new TcpClient("127.0.0.1", port);
        client.GetStream().Write(Encoding.ASCII.GetBytes("salut\n"));
        Moteur.Attendre(() => terminal.readDataText.lines.Count == 1);
        Assert.Equal("salut", terminal.readDataText.lines[0]);
        Assert.True(terminal.DataCanvas.activeSelf);
    }
}
