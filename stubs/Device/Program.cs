// Stand-in for the pressure plate (TCPconnect) and the Bluetooth mat (BluetoothConnect, through the
// Bluetooth replacement), devices that aren't here. It listens on 127.0.0.1 at the port given and,
// after a start command, sends the matrix file given ("matriceexemple" format) as 0x0F frames five
// times a second, until a stop command or the client leaves.
//   dotnet run --project stubs/Device -- <port> <matrix file>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

byte[] trame = Trame(File.ReadAllLines(args[1]).Where(l => l != "").Select(l => l.Split(';').Where(v => v != "").Select(byte.Parse).ToArray()).ToArray());
TcpListener ecoute = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
ecoute.Start();
Console.WriteLine("device on " + ecoute.LocalEndpoint + ", frames of " + trame.Length + " bytes");
while (true)
{
    TcpClient client = ecoute.AcceptTcpClient();
    new Thread(() => Servir(client, trame)) { IsBackground = true }.Start();
}

// The block around the loaded cells: 0x0F, two unused bytes, origin row and column, rows and
// columns, a byte a cell (below 255, which ends a frame), then 0xFF. No load gives an empty block.
static byte[] Trame(byte[][] matrice)
{
    var charges = (from l in Enumerable.Range(0, matrice.Length) from c in Enumerable.Range(0, matrice[l].Length) where matrice[l][c] > 0 select (l, c)).ToList();
    if (charges.Count == 0) return new byte[] { 0x0F, 0, 0, 0, 0, 0, 0, 0xFF };
    int l0 = charges.Min(p => p.l), l1 = charges.Max(p => p.l), c0 = charges.Min(p => p.c), c1 = charges.Max(p => p.c);
    List<byte> trame = new List<byte> { 0x0F, 0, 0, (byte)l0, (byte)c0, (byte)(l1 - l0 + 1), (byte)(c1 - c0 + 1) };
    for (int l = l0; l <= l1; l++)
        for (int c = c0; c <= c1; c++) trame.Add(Math.Min(matrice[l][c], (byte)254));
    trame.Add(0xFF);
    return trame.ToArray();
}

// Commands end with 0xFF: the plate's 0x0E … 0x02 starts and 0x0E … 0x01 stops, the mat's 0x14 0x0F …
// starts and 0x15 stops.
static void Servir(TcpClient client, byte[] trame)
{
    using (client)
    {
        NetworkStream flux = client.GetStream();
        List<byte> commande = new List<byte>();
        byte[] recu = new byte[4096];
        bool envoi = false;
        try
        {
            while (true)
            {
                if (client.Client.Poll(200000, SelectMode.SelectRead))
                {
                    int lus = flux.Read(recu, 0, recu.Length);
                    if (lus == 0) return;
                    foreach (byte octet in recu.Take(lus))
                    {
                        commande.Add(octet);
                        if (octet != 0xFF) continue;
                        bool plaque = commande[0] == 0x0E && commande.Count == 11;
                        if (commande[0] == 0x14 || plaque && commande[9] == 0x02) envoi = true;
                        if (commande[0] == 0x15 || plaque && commande[9] == 0x01) envoi = false;
                        Console.WriteLine(client.Client.RemoteEndPoint + (envoi ? " sending" : " stopped"));
                        commande.Clear();
                    }
                }
                if (envoi) flux.Write(trame);
            }
        }
        catch (IOException)
        {
        }
    }
}
