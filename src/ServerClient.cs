using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TechTweaking.Bluetooth;
using System;

/// <summary>
/// A simple Bluetooth terminal, as client after picking a device or as server waiting for a client;
/// both sides must use the same UUID.
/// </summary>
public class ServerClient : MonoBehaviour {

    private const string UUID = "0acc9c7c-48e1-41d2-acaa-610d1a7b085e";
    public Text devicNameText;
    public ScrollTerminalUI readDataText;
    public GameObject InfoCanvas;
    public GameObject DataCanvas;
    BluetoothDevice device;
    public Text dataToSend;

    void Awake()
    {

     

        //enable the bluetooth if it's disabled and popup an asking dialog
        BluetoothAdapter.askEnableBluetooth();

        //Called when a device is offline
        BluetoothAdapter.OnDeviceOFF+=HandleOnDeviceOff;
      

        BluetoothAdapter.OnDevicePicked += HandleOnDevicePicked;


    }

    void HandleOnDeviceOff(BluetoothDevice dev)
    {
        // Shows the name when there is one, otherwise the MAC address; with neither, the text is
        // left as it was.
        if (!string.IsNullOrEmpty(dev.Name))
        {
            devicNameText.text = "Can't connect to " + dev.Name + ", device maybe OFF";
            return;
        }

        if (!string.IsNullOrEmpty(dev.MacAddress))
        {
            devicNameText.text = "Can't connect to " + dev.MacAddress + ", device maybe OFF";
        }
    }

    void HandleOnClientRequest(BluetoothDevice device)
    {
        // Assign
        this.device = device;

        // We want to read trafic from this device
        this.device.ReadingCoroutine = ManageConnection;

        // Connect to the device/client
        this.device.connect();
    }

    void HandleOnDevicePicked (BluetoothDevice device)
    {
        //Assign
        this.device = device;

        //This is the UUID we want to use , this app uses "0acc9c7c-48e1-41d2-acaa-610d1a7b085e" always
        this.device.UUID = UUID;

        //Manage what we're receiving from this device
        device.ReadingCoroutine = ManageConnection;

        //Show device name
        devicNameText.text = "Remote Device : " + device.Name;
    }


    public void showDevices()
    {
        BluetoothAdapter.showDevices();
    }

    public void connect()
    {
        if (device != null)
        {
            device.connect();
        }
    }

    public void disconnect()
    {
        if (device != null)
        {
            device.close();
        }
    }

    public void send()
    {
        if (device != null && !string.IsNullOrEmpty(dataToSend.text))
        {
            //BE careful with the encoding bytes!!
            device.send_Blocking(System.Text.Encoding.ASCII.GetBytes(dataToSend.text + "\n"));
        }
    }

    public void initServer()
    {
        //All we need is the UUID!!
        BluetoothAdapter.OnClientRequest += HandleOnClientRequest;
        // The handler is attached before the server starts, so no early client request is missed;
        // calling this twice attaches it twice.
        BluetoothAdapter.startServer(UUID);
    }

    /// <summary>
    /// Runs while the device reads, polling once per frame; the canvases switch back when reading
    /// stops.
    /// </summary>
    IEnumerator ManageConnection(BluetoothDevice device)
    {
        //Chage UI
        InfoCanvas.SetActive(false);
        DataCanvas.SetActive(true);
        //While we're still reading from this device
        while (device.IsReading)
        {
            byte[] msg = device.read();
            if (msg != null)
            {
                //loop to parse the received messages if it contains more than one message
                string text= System.Text.Encoding.ASCII.GetString(msg);
                // Splitting on both \n and \r leaves an empty entry between a CRLF pair and after
                // a trailing newline.
                readDataText.add(device.Name, text.Split(new char[] { '\n', '\r' }));
            }

            yield return null;
        }
        //Chage UI
        DataCanvas.SetActive(false);
        InfoCanvas.SetActive(true);
    }

    /// <summary>
    /// Detaches static events so that the adapter holds no reference to a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        BluetoothAdapter.OnDevicePicked -= HandleOnDevicePicked;
        BluetoothAdapter.OnClientRequest -= HandleOnClientRequest;
        BluetoothAdapter.OnDeviceOFF -= HandleOnDeviceOff;
    }
}
