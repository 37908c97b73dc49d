// Replacement for the Bluetooth plugin, outside code that can't be had here, written from its callers:
// the RFCOMM link is a TCP connection on 127.0.0.1. Settings: BLUETOOTH_DEVICES lists "name=port"
// pairs (showDevices picks the first), BLUETOOTH_SERVER_PORT is the port startServer listens on (5005).
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

namespace TechTweaking.Bluetooth
{
    public static class BluetoothAdapter
    {
        public static event Action<BluetoothDevice> OnDeviceOFF;
        public static event Action<BluetoothDevice> OnDevicePicked;
        public static event Action<BluetoothDevice> OnClientRequest;

        /// <summary>The loopback link is always on: there is nothing to ask for or enable.</summary>
        public static void askEnableBluetooth() { }
        public static void enableBluetooth() { }

        public static void showDevices()
        {
            OnDevicePicked?.Invoke(new BluetoothDevice { Name = Reglage("BLUETOOTH_DEVICES", "").Split(',')[0].Split('=')[0] });
        }

        /// <summary>Each client that connects is handed on through OnClientRequest, on the frame loop.</summary>
        public static void startServer(string uuid)
        {
            TcpListener ecoute = new TcpListener(IPAddress.Loopback, int.Parse(Reglage("BLUETOOTH_SERVER_PORT", "5005")));
            ecoute.Start();
            Engine.StartCoroutine(Accepter(ecoute, uuid));
        }

        static IEnumerator Accepter(TcpListener ecoute, string uuid)
        {
            while (true)
            {
                if (ecoute.Pending())
                {
                    TcpClient client = ecoute.AcceptTcpClient();
                    OnClientRequest?.Invoke(new BluetoothDevice { Name = client.Client.RemoteEndPoint.ToString(), UUID = uuid, accepte = client });
                }
                yield return null;
            }
        }

        internal static void DeviceOff(BluetoothDevice device) { OnDeviceOFF?.Invoke(device); }
        internal static string Reglage(string nom, string defaut) { return Environment.GetEnvironmentVariable(nom) ?? defaut; }
    }

    public class BluetoothDevice
    {
        internal TcpClient accepte;
        TcpClient lien;

        public string Name { get; set; }
        public string MacAddress { get; set; }
        public string UUID { get; set; }
        public Func<BluetoothDevice, IEnumerator> ReadingCoroutine { get; set; }
        public bool IsConnected { get { return lien != null && lien.Connected; } }
        public bool IsReading { get { return IsConnected; } }

        /// <summary>
        /// Opens the link to the port the setting gives this name (a client that came to the server
        /// is already linked); if nothing answers, OnDeviceOFF. Then runs ReadingCoroutine, if any.
        /// </summary>
        public void connect()
        {
            try
            {
                lien = accepte ?? new TcpClient("127.0.0.1", Port());
            }
            catch (Exception e) when (e is SocketException || e is InvalidOperationException)
            {
                BluetoothAdapter.DeviceOff(this);
                return;
            }
            if (ReadingCoroutine != null) Engine.StartCoroutine(ReadingCoroutine(this));
        }

        int Port()
        {
            return int.Parse(BluetoothAdapter.Reglage("BLUETOOTH_DEVICES", "").Split(',').Select(p => p.Split('=')).First(p => p[0] == Name)[1]);
        }

        /// <summary>The bytes received since the last read, or null; the peer leaving ends the link.</summary>
        public byte[] read()
        {
            if (!IsConnected) return null;
            Socket prise = lien.Client;
            if (prise.Poll(0, SelectMode.SelectRead) && prise.Available == 0)
            {
                close();
                return null;
            }
            if (prise.Available == 0) return null;
            byte[] recu = new byte[prise.Available];
            return recu[..prise.Receive(recu)];
        }

        public void send(byte[] data) { lien?.GetStream().Write(data); }
        public void send_Blocking(byte[] data) { send(data); }

        public void close()
        {
            lien?.Close();
            lien = null;
            accepte = null;
        }
    }
}
