/*
 * Connects to a named Bluetooth device, sends it start and stop commands, and parses the returned
 * byte stream into a 40 x 40 pressure grid. Start opens the link, blocks for two seconds, then
 * sends the start command. Update reads whatever bytes have arrived and feeds them to TraiteTrame.
 * TraiteTrame buffers bytes up to a 0xff terminator. For complete 0x0f frames, it updates
 * DernTrame_Tableau, the min and max, and nombreTramerecu, which other components poll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TechTweaking.Bluetooth;
using System;

public class BluetoothConnect : MonoBehaviour
{
    BluetoothDevice device;
    public Text StatusText;
    /// <summary>
    /// Readings at or below this value are stored as 0 and ignored for the minimum.
    /// </summary>
    public byte SeuilMin = 20;
    public byte sizeX = 40;
    public byte sizeY = 40;
    private int nbcaptlignematrice;
    /// <summary>
    /// Count of valid frames since the last start command; readers compare it against their own
    /// copy to detect a new frame.
    /// </summary>
    public int nombreTramerecu = 0;
    public byte[,] DernTrame_Tableau;
    public byte DernTrame_val_max=0;
    public byte DernTrame_val_min = 0;
    public float CopX = -1f;
    public float CopY = -1f;
    /// <summary>
    /// Counts 0x0f frames whose length or placement did not fit the grid.
    /// </summary>
    private int anomalie = 0;
    public Text TextBoutonStart;



    // Start is called before the first frame update
    void Start()
    {
        BluetoothAdapter.enableBluetooth();
        device = new BluetoothDevice();
        device.Name = "RN4678-24D3";

        nbcaptlignematrice = 40;
        // on forme la matrice de travail
        DernTrame_Tableau = new byte[nbcaptlignematrice, nbcaptlignematrice];
        if (!device.IsConnected)
        {
            device.connect();

        }
        // Blocks the calling thread for milliseconds (2000) before the start command. The field
        // initialiser has already run by this point.
        System.Threading.Thread.Sleep(milliseconds);

        StartStatic();
    }

    // Update is called once per frame
    void Update()
    {

        if (device.IsConnected)
        {
            StatusText.text = "Connected!" + nombreTramerecu.ToString()+" valmax:"+ DernTrame_val_max.ToString();
        }
        else
        {
            StatusText.text = "No connection!";
        }

        
        // Reads only while the device reports an active read. A null result means nothing arrived
        // this frame.
        if (device.IsReading)
        {
            byte[] receiveData = device.read();
            if (receiveData != null)
            {
                TraiteTrame(receiveData);
            }
        }
        
  
    }
    /// <summary>
    /// Bytes of the frame being assembled. It persists across TraiteTrame calls because one frame
    /// can arrive split across several reads.
    /// </summary>
    List<byte> DataInList = new List<byte>();

    /// <summary>
    /// Appends each byte and treats 0xff as the end of a frame. Frames shorter than 3 bytes are
    /// dropped. The list is cleared at every terminator, so codes other than 0x0f only reset the
    /// buffer.
    /// </summary>
    public void TraiteTrame(byte[] buffer)
    {
        byte[,] newTableau;
        foreach (byte recval in buffer)
        {
            DataInList.Add(recval);
            if (recval == 0xff)  //fin tram
            {
                if (DataInList.Count >= 3)
                {
                    switch (DataInList[0])
                    {
                        case 0x10: //code matricielle demarrage
                            DataInList.Clear();
                            break;

                        case 0x11: //code demarrage action
                            DataInList.Clear();
                            break;

                        case 0x12:
                            DataInList.Clear();
                            break;

                        case 0x13:
                            DataInList.Clear();
                            break;

                        //的響應数据帧格式为16进制的8:AA / $$  AA为补偿力，范围（2~255），补偿力换算公式为AA / 255
                        case 0x08:
                            DataInList.Clear();
                            break;


                        //描述当采集到电极数据后，自动上报电极数据，发送的数据帧为
                        case 0x09:
                             //AA BB[CC DD] [EE FF…(Data)]##

                            //AA为有效数据帧长度，BB为功能字（09）,CC代表采集帧节的行坐标位置，
                            //DD代表采集帧节的列坐标位置，EE代表数据帧节的 宽度信息（有效值为1-40 0ffH），
                            //FF代表数据帧节的高度信息（有效值为1-40 0ffH），
                            //Data部分是x * y个传感数据，EE为255时，将代表后面每 X代表“感应力”数据（大小为 0～255。空：代表数据帧节传感数据为0）
                            //第一个数据代表的信息为：（x = CC，y = DD），
                            //第二个数据代表的信息为：（x = CC + 1，y = DD），
                       
                            break;
                        case 0x0E:
                            
                            DataInList.RemoveRange(0, 3);
                            break; //self test

                        // Receiving coordinate response



                        //出现压力中心点时，自动上报COP（每帧）
                        case 0x0f:
                            int offset = 0;
                            if (DataInList.Count >=8) 
                            { 
                                
                                // Bytes 5 and 6 are the block width and height. A zero-sized block
                                // means no pressure, so the grid is reset, but only once while the
                                // maximum is still nonzero.
                                if (DataInList[offset +5] == 0x00 && DataInList[offset + 6] == 0x00)
                                {
                                    if (DernTrame_val_max > 0) {
                                        DernTrame_val_max = 0;
                                        DernTrame_Tableau = new byte[nbcaptlignematrice, nbcaptlignematrice];

                                    } 

                            } //没有合格的数据帧
                                else
                            {
                                    
                                    int tram_info_index = 7;
                         
                                    // The header is 7 bytes, followed by width x height readings,
                                    // then the 0xff. For example, width 3 and height 2 give 7 + 6
                                    // + 1 = 14 bytes.
                                    int length_tram = 7 + DataInList[offset +5] * DataInList[offset + 6] + 1;// +1 for FF final

                                    // Accepts the frame only if its length matches exactly and the
                                    // block starting at column byte 3 and row byte 4 fits the
                                    // grid. For example, a start of 10 with width 3 reaches column
                                    // 12, within 40.
                                    if (DataInList.Count == length_tram
                                        && DataInList[offset + 3] + DataInList[offset + 5] <= nbcaptlignematrice
                                        && DataInList[offset + 4] + DataInList[offset + 6] <= nbcaptlignematrice)
                                    {
                                        newTableau = new byte[nbcaptlignematrice, nbcaptlignematrice];
                                        int limitex = DataInList[offset + 3] + DataInList[offset + 5];
                                        int limitey = DataInList[offset + 4] + DataInList[offset + 6];
                                        byte val_max = 0;
                                        // If no reading exceeds SeuilMin, val_min stays at 254.
                                        byte val_min = 254;
                                        // The row index advances fastest. With start (10, 5) and
                                        // height 2, the first two readings go to j 10, i 5 and
                                        // then j 10, i 6. Rows are flipped into 39 - i, so those
                                        // readings are stored in rows 34 and 33.
                                        for (int j=DataInList[offset + 3]; j < limitex; j++) { 
                                        for (int i = DataInList[offset + 4]; i < limitey; i++)
                                            {
                                               
                                                // Readings at or below SeuilMin, and any 0xff, are
                                                // stored as 0.
                                                if (DataInList[tram_info_index] > SeuilMin && (DataInList[tram_info_index] != 0xff))
                                                {

                                                    newTableau[j, (nbcaptlignematrice - 1) - i] = DataInList[tram_info_index];

                                                }
                                                else
                                                {
                                                    newTableau[j, (nbcaptlignematrice - 1) - i] =0;

                                                }

                                                if (DataInList[tram_info_index] > val_max && (DataInList[tram_info_index] != 0xff))
                                                {
                                                    val_max = DataInList[tram_info_index];
                                                }
                                                if (DataInList[tram_info_index] < val_min && DataInList[tram_info_index] > SeuilMin)
                                                {
                                                    val_min = DataInList[tram_info_index];
                                                }
                                                tram_info_index += 1;
                                            }
                        
                                        }
                                        // The whole grid is replaced, not merged, so cells outside
                                        // this block become 0. The counter is bumped last, after
                                        // the new grid is in place.
                                        DernTrame_val_max = val_max;
                                        DernTrame_val_min = val_min;
                                        DernTrame_Tableau = newTableau;
                                        nombreTramerecu += 1;
                                    }

                                    else
                                    {
                                        anomalie += 1;
                                    }
                                    DataInList.Clear();

                            }


                            }

                            break; //COP 



                    }
                    
                }

                // Clears after every terminator, whatever the code, so nothing carries over into
                // the next frame.
                DataInList.Clear();
            }
        }


    }

    /// <summary>
    /// Toggles the link: connects when it is closed and closes it when it is open.
    /// </summary>
    public void connecterbut() {
        if (!device.IsConnected) {

            device.connect();

        }
        else
        { device.close(); }
    
    }

    public void disconnect() {
        device.close();
    
    }

    // Closes the link when the screen is unloaded.
    void OnDestroy()
    {
        // device is null if Start never ran.
        if (device != null) device.close();
    }

    public void StopSwitch()
    {
        StopStatic();
    }

    /// <summary>
    /// Chooses by the passed label. "Start" sends the start command and relabels TextBoutonStart to
    /// "Stop"; any other text sends the stop command and relabels it "Start".
    /// </summary>
    public void StartStopSwitch(Text letexte)
    {
        Debug.Log("clic Start!");
        if (letexte.text == "Start")
        {
            StartStatic();
            TextBoutonStart.text = "Stop";
        }
        else
        {
            StopStatic();
            TextBoutonStart.text = "Start";
        }

    }
    
    int milliseconds = 2000;
    /// <summary>
    /// Resets the frame counter and sends a 1507-byte command: 0x14, 0x0f, three zeros, 1501 random
    /// bytes, then 0xff. rand.Next(0, 254) yields 0 to 253, so 0xff appears only as the last byte.
    /// </summary>
    public void StartStatic()
    {
        if (device != null)
        {
            nombreTramerecu = 0;
            System.Random rand = new System.Random();
            byte[] bytes = new byte[1507];
            bytes[0] = 0x14;
            bytes[1] = 0x0f;
            bytes[2] = 0x00;
            bytes[3] = 0x00;
            bytes[4] = 0x00;

            for (int a = 5; a < 1506 ; a++)
            {
                bytes[a] = (byte)rand.Next(0, 254);
            }
            bytes[1506] = 0xff;
            device.send(bytes);
        }

    }

    /// <summary>
    /// Sends the two-byte stop command. With _disconnect set, it blocks the calling thread for four
    /// seconds before closing.
    /// </summary>
    public void StopStatic(bool _disconnect = false) {
        if (device != null)
        {


            byte[] bytes = { 0x15, 0xff };
            device.send(bytes);
            if (_disconnect)
            {
                System.Threading.Thread.Sleep(4000);
                disconnect();
            }
        }
    }



}
