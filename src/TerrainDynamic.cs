/*
 * Turns a grid of pressure values into the shape and colour of the active Unity terrain. It shows
 * either the saved matrix once at start or the latest frame from the Canvas's TCPconnect on every
 * Update. Each grid is enlarged by bilinear resizing, scaled to a 0–1 height, written into the
 * heightmap and coloured on a blue-to-red scale into the first terrain layer's texture. A toggle
 * chooses between keeping each cell's peak across frames and showing each frame as it arrives. A
 * two-cylinder balance panel mirrors the left and right means.
 */
using UnityEngine;

public class TerrainDynamic : MonoBehaviour
{
    /// <summary>
    /// Static, and set to 40 or 48 by initterraintexture; the initializer of TableauAAfficher reads
    /// it when the object is built, so later sizes come from initmemoiretexture or from the size
    /// check in dessiner3D.
    /// </summary>
    private static byte nbcaptligne = 48;
    private byte[,] TableauAAfficher = new byte[nbcaptligne, nbcaptligne];
    /// <summary>
    /// True keeps each cell's highest value across frames in TableauAAfficher; false shows each
    /// frame as it comes. showbalance flips it.
    /// </summary>
    private bool GardeEmpreintes = true;
    /// <summary>
    /// The resized frame is written this many cells into the heightmap, so a 192-cell frame reaches
    /// index 32+191 = 223 on each axis.
    /// </summary>
    private int OffsetX = 32;
    private int OffsetY = 32;

    private Terrain terr;
    int hmWidth;					// Heightmap width
    int hmHeight;					// Heightmap height
    TCPconnect lescriptconnexion;

    /// <summary>
    /// Only ever raised, in dessiner3D, so weaker later frames are scaled against the strongest
    /// maximum seen so far.
    /// </summary>
    private byte valmaxatteint=0;  // valeur max atteinte en pression sur le terrain pour le dessiner en 3D
    /// <summary>
    /// Subtracted from both the cell value and the maximum before dividing, so a value equal to it
    /// maps to height 0.
    /// </summary>
    private byte seuilaffichage;
    private SplatPrototype[] terrainTexture;
    private GameObject balanceGD;
    private GameObject balanceCoteG;
    private GameObject balanceCoteD;
    private GameObject baltextDroit;
    private GameObject baltextGauche;

    public UnityEngine.UI.Image limagetest;

    void Start()
    {

        // terr has to be set before initterraintexture and Statique3D run, because both read
        // terr.terrainData.
        terr = Terrain.activeTerrain;	//get reference to terrain asset
        hmWidth = terr.terrainData.heightmapWidth;
        hmHeight = terr.terrainData.heightmapHeight;


        Debug.Log("taille aff_X"+hmWidth);
        Debug.Log("taille aff_Y"+hmHeight);

        // A value of 0 keeps the terrain at its highest level of detail.
        Terrain.activeTerrain.heightmapMaximumLOD = 0;

        balanceGD = GameObject.Find("balanceFolder");
        balanceCoteG = GameObject.Find("niveauCylindreG");
        balanceCoteD = GameObject.Find("niveauCylindreD");
        baltextGauche = GameObject.Find("baltextG");
        baltextDroit = GameObject.Find("baltextD");

                //initialisation selon le plate
        initterraintexture(TCPconnect.typePlate);

        Statique3D();
    }
    /// <summary>
    /// The tile sizes are the grid side times four (40×4 = 160, 48×4 = 192), the size that the two
    /// 200% resizes in dessiner3D produce, so one texture tile covers one frame.
    /// </summary>
    private void initterraintexture(string typeDePlate)
    { 
    if (typeDePlate.Equals("Tplate40"))
        {
            nbcaptligne=40;
            // Mise à jour des marques
            terr.terrainData.terrainLayers[0].tileSize = new Vector2(160,160);
           Debug.Log("Tplate selection");
        }
        else
        { nbcaptligne=48;
            
         
            terr.terrainData.terrainLayers[0].tileSize = new Vector2(192,192);
            terr.terrainData.terrainLayers[0].tileOffset= new Vector2(0,0);

           Debug.Log("Winpod selection");
        }

    }

    /// <summary>
    /// Clears the peak buffer at the current nbcaptligne side and sets every height to zero. If
    /// that side differs from the resized frame, dessiner3D reallocates the buffer again on the
    /// next frame.
    /// </summary>
    public void initmemoiretexture()
    {

        TableauAAfficher = new byte[nbcaptligne, nbcaptligne];
        float[,] heights = new float[hmWidth, hmHeight];
        terr.terrainData.SetHeights(0,0,heights); //reset les pressions des captures

    }

    /// <summary>
    /// With the panel shown, dessiner3D runs in real-time mode; with it hidden, peaks build up
    /// again. Switching does not clear TableauAAfficher.
    /// </summary>
    public void showbalance()
    {

        if (balanceGD.activeSelf == true)
        {
            balanceGD.SetActive(false);
            GardeEmpreintes=true;

        }
        else
        {
            balanceGD.SetActive(true);
            GardeEmpreintes=false;
        }
    }

    void Update () {
        // The Canvas and its TCPconnect are looked up on every frame, and nothing is drawn while
        // either one is missing.
        GameObject canvas = GameObject.Find("Canvas");
        TCPconnect tc = canvas != null ? canvas.GetComponent<TCPconnect>() : null;
        if (tc != null) dessiner3D(tc);
    }

    /// <summary>
    /// Draws the saved matrix once. It is resized by 200% and then 320%, so 48 becomes 96 and then
    /// 307, and 40 becomes 80 and then 256.
    /// </summary>
    private void Statique3D()
    {
        // The current heights are read first, so cells that the loop does not write keep their
        // values.
        float[,] heights = terr.terrainData.GetHeights(0, 0, hmWidth, hmHeight);

        byte[,] tabDouble = resizeBilinearGray2D(SaveData.SaveMatrice, 200, 200);
        byte[,] tabAugmente = resizeBilinearGray2D(tabDouble, 320, 320);

        Texture2D texture = new Texture2D(tabAugmente.GetLength(0), tabAugmente.GetLength(1));
        texture.filterMode=FilterMode.Trilinear;

            for (int i = 0; i < tabAugmente.GetLength(0); i++)
            {
                for (int j = 0; j < tabAugmente.GetLength(1); j++)
                {
                                       if (tabAugmente[i, j] > 0)
                    {
                        // Example: a cell of 100 with valmaxmatrice 200 and threshold 0 gives 0.5.
                        float val = ((float)tabAugmente[i, j]-seuilaffichage)/(SaveData.valmaxmatrice -seuilaffichage);

                        heights[tabAugmente.GetLength(0)-i, j] = val;

                          // Colours are spread over 0–0.8, so any value of 0.8 or more is full
                          // red. 0.5 gives (127,255,0).
                          Color myColor=GetColour(val,0,0.8);
                        // The texture row is mirrored, so i = 0 lands on the top row, length−1.
                        texture.SetPixel(j, (tabAugmente.GetLength(0)-1-i),myColor);
                    }
                    else
                    {
                        // Empty cells get alpha 0.
                        texture.SetPixel(j, (tabAugmente.GetLength(0)-1-i), new Color32( //transparent ou blanc
                            255,
                            255,
                            255,
                            0));
                        heights[tabAugmente.GetLength(0)-i, j] = 0.0f;
                    }

                }
            }            

            texture.Apply();
            terr.terrainData.SetHeights(0, 0, heights);


            tabAugmente=null;
            tabDouble=null;

            terr.terrainData.terrainLayers[0].diffuseTexture =texture;


    }


    /// <summary>
    /// Draws the latest frame received by the TCPconnect component on the Canvas object, which
    /// Update finds.
    /// </summary>
    private void dessiner3D(TCPconnect tc)
    {
                        // The heights are read back so that cells outside the offset window, and
                        // cells skipped while valmaxatteint is 0, keep their earlier values.
                        float[,] heights = terr.terrainData.GetHeights(0, 0, hmWidth, hmHeight);

        byte[,] tabDouble = resizeBilinearGray2D(tc.DernTrame_Tableau, 200, 200);
        // Both passes use 200%: 48 becomes 96 and then 192, and 40 becomes 80 and then 160.
        byte[,] tabAugmente = resizeBilinearGray2D(tabDouble, 200, 200);

        Texture2D texture = new Texture2D(tabAugmente.GetLength(0), tabAugmente.GetLength(1));
        texture.filterMode=FilterMode.Trilinear;
        if(GardeEmpreintes)
        {

            if(tc.DernTrame_val_max>valmaxatteint)
            {

                valmaxatteint=tc.DernTrame_val_max;
            }

                // When the peak buffer does not match the resized frame, it is reallocated at that
                // size, which drops every peak stored so far.
                if(tabAugmente.GetLength(0)!=TableauAAfficher.GetLength(0))
                {
                        TableauAAfficher = new byte[tabAugmente.GetLength(0), tabAugmente.GetLength(1)];
                        Debug.Log("taille val"+tabAugmente.GetLength(0));
             } 
        }
            for (int i = 0; i < tabAugmente.GetLength(0); i++)
            {
                for (int j = 0; j < tabAugmente.GetLength(1); j++)
                {
                    if(GardeEmpreintes)
                    {

                        // While no frame has had a nonzero maximum, nothing is written, so the
                        // heights keep their values and the texture keeps the default colour of a
                        // new Texture2D.
                        if(valmaxatteint!=0)
                        {

                            // Holds the peak: a cell only rises, so the footprint shows the
                            // highest pressure seen at each point.
                            if(tabAugmente[i, j]>TableauAAfficher[i,j])
                            {
                                TableauAAfficher[i, j]=tabAugmente[i, j];
                            }
                            if (TableauAAfficher[i, j] > 0)
                            {
                                // Example: a peak of 60 with valmaxatteint 120 gives a height of
                                // 0.5.
                                float val = ((float)TableauAAfficher[i, j]-seuilaffichage)/(valmaxatteint-seuilaffichage);

                                // The heightmap row is i shifted by OffsetX, and the column is
                                // mirrored and then shifted by OffsetY. The texture takes the
                                // mirrored column as x and i as y.
                                heights[i+OffsetX, (tabAugmente.GetLength(1)-1-j)+OffsetY] = val;
                                Color myColor=GetColour(val,0,0.8);
                                texture.SetPixel((tabAugmente.GetLength(1)-1-j),i, myColor); 
                            }
                            else
                            {
                                heights[i+OffsetX, (tabAugmente.GetLength(1)-1-j)+OffsetY] = 0.0f;             
                                texture.SetPixel((tabAugmente.GetLength(1)-1-j), i, new Color32( //transparent
                                    0,
                                    0,
                                    0,
                                    0));
                            }   
                        }

                    }
                    else //temps reel
                    {
                
                        if (tabAugmente[i, j] > 0)
                        {
                            // In real-time mode each frame is scaled by its own maximum, so the
                            // strongest cell of every frame reaches 1.
                            float val = ((float)tabAugmente[i, j]-seuilaffichage)/(tc.DernTrame_val_max-seuilaffichage);

                            heights[i+OffsetX, (tabAugmente.GetLength(1)-1-j)+OffsetY] = val;
                            Color myColor=GetColour(val,0,0.8);
                            texture.SetPixel((tabAugmente.GetLength(1)-1-j),i, myColor);
                        }
                        else
                        {
                            texture.SetPixel((tabAugmente.GetLength(1)-1-j), i, new Color32( //transparent
                                0,
                                0,
                                0,
                                0));
                            heights[i+OffsetX, (tabAugmente.GetLength(1)-1-j)+OffsetY] = 0.0f;
                        }

                    }


                }
            }

            if(balanceGD.activeSelf==true)// mise a jour du niveau de la balance
            {

            Vector3 vect_scaleCylindre = balanceCoteG.transform.localScale;
            // The cylinder's y scale is the side's mean, and its y position is mean−1. A mean of 0
            // gives the same −1.
            vect_scaleCylindre.y = tc.DernTrame_meanGauche;
            balanceCoteG.transform.localScale = vect_scaleCylindre;

            if(tc.DernTrame_meanGauche==0) 
            {
            balanceCoteG.transform.localPosition = new Vector3(0,-1,0);
            }
            else
            {
            balanceCoteG.transform.localPosition = new Vector3(0,tc.DernTrame_meanGauche-1,0);
        }
            // Truncated to a whole percent: a mean of 0.456 shows "45%".
            baltextGauche.GetComponent<TextMesh>().text=(((int)(tc.DernTrame_meanGauche*100)).ToString())+"%";

            vect_scaleCylindre = balanceCoteD.transform.localScale;
            vect_scaleCylindre.y = tc.DernTrame_meanDroit;
            balanceCoteD.transform.localScale = vect_scaleCylindre;

             if(tc.DernTrame_meanDroit==0) 
            {
            balanceCoteD.transform.localPosition = new Vector3(0,-1,0);
            }
            else
            {
            balanceCoteD.transform.localPosition = new Vector3(0,tc.DernTrame_meanDroit-1,0);
            }

            baltextDroit.GetComponent<TextMesh>().text=(((int)(tc.DernTrame_meanDroit*100)).ToString())+"%";

        }



            terr.terrainData.SetHeights(0, 0, heights);


            tabAugmente=null;
            tabDouble=null;
            texture.Apply();

            terr.terrainData.terrainLayers[0].diffuseTexture =texture;

    }



    /// <summary>
    /// Clamps v to [vmin, vmax] and maps it through four equal bands: blue to cyan, cyan to green,
    /// green to yellow, then yellow to red. One channel changes in each band.
    /// </summary>
    private Color32 GetColour(double v,double vmin,double vmax)
     {

        double r=1.0,g=1.0,b=1.0;
         if (v < vmin)
            v = vmin;
         if (v > vmax)
           v = vmax;
         // With vmin 0 and vmax 0.8, dv is 0.8 and the bands start at 0.2, 0.4 and 0.6. For v =
         // 0.1, g = 4×0.1/0.8 = 0.5.
         double dv = vmax - vmin;

         if (v < (vmin + 0.25 * dv)) {
               r = 0;
               g = 4 * (v - vmin) / dv;
           } else if (v < (vmin + 0.5 * dv)) {
               r = 0;
               b = 1 + 4 * (vmin + 0.25 * dv - v) / dv;
           } else if (v < (vmin + 0.75 * dv)) {
               r = 4 * (v - vmin - 0.5 * dv) / dv;
               b = 0;
           } else {
               g = 1 + 4 * (vmin + 0.75 * dv - v) / dv;
               b = 0;
           }




          // Each channel is scaled to 0–255 and truncated by the byte cast.
          return new UnityEngine.Color32(
                                                (byte)(r*255),
                                                (byte)(g*255),
                                                (byte)(b*255),
                                                255);


     }


    /// <summary>
    /// Performs bilinear resizing
    /// </summary>
    /// <param name="pixels">Base image data</param>
    /// <param name="coefmultipliX">Coefficient in percent to multiply X</param>
    /// <param name="coefmultipliY">Coefficient in percent to multiply Y</param>
    public byte[,] resizeBilinearGray2D(byte[,] pixels,int coefmultipliX,int coefmultipliY)
    {
        int w = pixels.GetLength(0);
        int h = pixels.GetLength(1);
        // The coefficient is in percent, and the integer division happens before Round, so
        // 48×320/100 gives 307.
        int w2 = (int)Mathf.Round(w * coefmultipliX / 100);
        int h2 = (int)Mathf.Round(h * coefmultipliY / 100);
        byte[,] tmp = new byte[w2, h2];
            int pe;

        int a, b, c, d, x, y;
        // Dividing w−1 by w2 keeps x+1 inside the source. For w 48 and w2 96, the last j (95)
        // gives 46.5, so x is 46 and x+1 is 47.
        float x_ratio = (float)(w - 1) / w2;
        float y_ratio = (float)(h - 1) / h2;
        float x_diff, y_diff;
        for (int i = 0; i < h2; i++)
        {
            for (int j = 0; j < w2; j++)
            {
                // x and y are the source cell at the top-left, and x_diff and y_diff are the
                // fractions used as weights for the four neighbours.
                x = (int)(x_ratio * j);
                y = (int)(y_ratio * i);
                x_diff = (x_ratio * j) - x;
                y_diff = (y_ratio * i) - y;

                // range is 0 to 255 thus bitwise AND with 0xff
                a = pixels[x, y] & 0xff;
                b = pixels[x + 1, y] & 0xff;
                c = pixels[x, y + 1] & 0xff;
                d = pixels[x + 1, y + 1] & 0xff;
                // Yb = Ab(1-w)(1-h) + Bb(w)(1-h) + Cb(h)(1-w) + Db(wh)
                pe = (int)(
                        a * (1 - x_diff) * (1 - y_diff) +
                      b * (x_diff) * (1 - y_diff) +
                      c * (y_diff) * (1 - x_diff) +
                      d * (x_diff * y_diff));
                // The weighted sum of bytes cannot go above 255, and the int cast truncates it.
                tmp[j, i] = (byte)(pe);

            }
        }
        return tmp;


    }


}
