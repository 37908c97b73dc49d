/*
 * Turns each new pressure frame from the connection component into a coloured, upscaled texture on
 * a UI image, and moves a target marker to the reported pressure centre. Start builds the shared
 * static palette and reads the grid size. Update polls the connection's frame counter and redraws
 * only when it has changed. A frame is enlarged three times by bilinear interpolation, scaled
 * against a maximum, mapped through GetIndexPalette into the palette, and written bottom-up into
 * the texture. When footprint keeping is on, TableauAAfficher holds a per-cell maximum across
 * frames instead of only the latest frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Android;

public class Affichage2D : MonoBehaviour
{
    TCPconnect lescriptconnexion;
    /// <summary>
    /// Grid that is actually drawn: either an alias of the latest upscaled frame or, when
    /// footprints are kept, the running per-cell maximum of every frame since it was last
    /// allocated.
    /// </summary>
    public byte[,] TableauAAfficher ;
    private bool GardeEmpreintes;
    /// <summary>
    /// Colour-scale maximum. It is the latest frame's maximum, or, with footprints kept, the
    /// largest maximum seen so far, so older marks keep their colour.
    /// </summary>
    private byte valmaxatteint = 0;
    private byte seuilaffichage;  // valeur a partir de laquelle on affiche les donnees
    private byte seuiltransparent;  // valeur a partir de laquelle on affiche la transparence
    /// <summary>
    /// Sensors per side. Start overwrites it from the connection component's sizeX, and it sizes
    /// TableauAAfficher, the first texture and initmemoiretexture's buffer.
    /// </summary>
    private byte nbcaptligne = 48;
    private Texture2D texture;
    private byte[,] GrandTableau1;
    private byte[,] GrandTableau0;
    private byte[,] GrandTableau;
    private byte[,] GrandTableauArchive;
    /// <summary>
    /// Counter value of the last frame drawn. Update compares it with nombreTramerecu so that each
    /// received frame is drawn once.
    /// </summary>
    private int NumTrameDessinee=0;
    public Text Debugtext;
    public Image limage;
    private Image target;
    private Sprite redTarget;
    private Sprite greenTarget;
    /// <summary>
    /// Palette of 256 colours filled by GenerePalette. Only indices 0 to 100 are set, and those are
    /// the only ones GetIndexPalette returns; index 0 is transparent black.
    /// </summary>
    static public Color32[] PaletteCouleurs;
    private GameObject canvasBoutons;
    private bool mode3D = false;  
    // Start is called before the first frame update
    void Start()
    {
        // The palette must exist before Update calls DefineColorMeth2. Start runs before the first
        // Update, which guarantees this.
        PaletteCouleurs =GenerePalette();

        //get the script
        GameObject monTCPconnect = GameObject.Find("connecteur");
        lescriptconnexion = monTCPconnect.GetComponent<TCPconnect>();
       

        target = GameObject.Find("target").GetComponent<Image>();
        redTarget = Resources.Load<Sprite>("target_red");
        greenTarget = Resources.Load<Sprite>("target_green");
       
        // The sensor count per side comes from the connection script.
        nbcaptligne = lescriptconnexion.sizeX;
        
        // Initial buffer at sensor resolution. In footprint mode, Update replaces it with one at
        // the 8x upscaled size on the first drawn frame.
        TableauAAfficher = new byte[nbcaptligne, nbcaptligne];
        //initialisation de la texture
        texture = new Texture2D(nbcaptligne, nbcaptligne);
        texture.filterMode = FilterMode.Trilinear;
    }

    // Update is called once per frame
    void Update()
    {
        if (mode3D == false)
        {
            // Redraws only when the connection reports a new frame. Between frames, the last
            // applied texture stays on screen.
            if (NumTrameDessinee != lescriptconnexion.nombreTramerecu)
            {
                NumTrameDessinee = lescriptconnexion.nombreTramerecu;


                // A zero maximum means an empty frame. Nothing is redrawn, so the previous image
                // stays.
                if (lescriptconnexion.DernTrame_val_max > 0)
                {
                    // Maps a 0 to 40 grid coordinate onto -525..525 local units across a 1050-unit
                    // area, with Y inverted through 40 - CopY. For example, CopX 10 and CopY 30
                    // give (-262.5, -262.5). A CopX below 1 leaves the marker where it was.
                    if ((int)lescriptconnexion.CopX > 0)
                    {
                        target.transform.localPosition = new Vector3(lescriptconnexion.CopX * 1050 / 40 - 525f, (40 - lescriptconnexion.CopY) * 1050 / 40 - 525f, 0);
                    }


                    //image agrandie deux foix
                    GrandTableau1 = resizeBilinearGray2D(lescriptconnexion.DernTrame_Tableau, 2, 2);
                    

                    //deuxieme agrandissement deux foix
                    GrandTableau0 = resizeBilinearGray2D(GrandTableau1, 2, 2);

                    //troisieme agrandissement deux foix
                    GrandTableau = resizeBilinearGray2D(GrandTableau0, 2, 2);


                    // Three doublings give 8x the source, so 40 x 40 becomes 320 x 320. The
                    // texture is rebuilt only when its width no longer matches, which also
                    // replaces the Start texture on the first frame.
                    if (texture.width != GrandTableau.GetLength(0))
                    {
                        texture = new Texture2D(GrandTableau.GetLength(0), GrandTableau.GetLength(1));
                    }

                    //pour garder les empreintes
                    if (GardeEmpreintes)
                    {
                        // Running maximum across frames, so the colour scale never shrinks while
                        // footprints are kept.
                        if (lescriptconnexion.DernTrame_val_max > valmaxatteint)
                        {
                            valmaxatteint = lescriptconnexion.DernTrame_val_max;
                        }

                        // Reallocating wipes every accumulated footprint. It happens when the
                        // upscaled size differs, such as after Start or initmemoiretexture, whose
                        // buffers are 1x and 4x rather than 8x.
                        if (GrandTableau.GetLength(0) != TableauAAfficher.GetLength(0))
                        {
                            TableauAAfficher =new byte[GrandTableau.GetLength(0), GrandTableau.GetLength(1)];
                            Debug.Log("taille val" + GrandTableau.GetLength(0));
                        }
                    }
                    else
                    {
                        // Without footprints, the drawn grid is just this frame and the scale is
                        // this frame's own maximum.
                        TableauAAfficher = GrandTableau;
                        valmaxatteint = lescriptconnexion.DernTrame_val_max;
                    }

                    // A zero scale would divide by zero below, so that case clears the texture
                    // instead.
                    if (valmaxatteint != 0)
                    {
                        for (int i = 0; i < GrandTableau.GetLength(0); i++)
                        {
                            for (int j = 0; j < GrandTableau.GetLength(1); j++)
                            {
                                if (GardeEmpreintes)
                                {
                                    // Per-cell maximum, so each cell keeps its strongest pressure
                                    // across frames.
                                    if (GrandTableau[i, j] > TableauAAfficher[i, j])
                                    {
                                        TableauAAfficher[i, j] = GrandTableau[i, j];
                                    }

                                }
                                // Cells at or below seuiltransparent become fully transparent.
                                if (TableauAAfficher[i, j] > seuiltransparent)
                                {
                                    // Normalises the cell from seuilaffichage..valmaxatteint to
                                    // 0..1; DefineColorMeth2 then multiplies by 255. For example,
                                    // with seuilaffichage 0, valmaxatteint 200 and a cell of 100,
                                    // coul is 0.5. That gives 127.5, which truncates to 127, and
                                    // the palette index is 61 + (127 - 111) / 4 = 65.
                                    float coul = ((float)TableauAAfficher[i, j] - seuilaffichage) / (valmaxatteint - seuilaffichage);

                                    // Rows are written bottom-up to flip the image vertically; i =
                                    // 0 lands on the top row, y = height - 1.
                                    texture.SetPixel(j, GrandTableau.GetLength(0) - 1 - i, DefineColorMeth2(coul * 255));
                                }
                                else
                                {
                                    texture.SetPixel(j, GrandTableau.GetLength(0) - 1 - i, new Color32(0, 0, 0, 0));
                                }

                            }
                        }

                    }
                    else
                    {
                        for (int i = 0; i < GrandTableau.GetLength(0); i++)
                        {
                            for (int j = 0; j < GrandTableau.GetLength(1); j++)
                            {
                                // Orientation does not matter here, because every pixel gets the
                                // same transparent colour.
                                texture.SetPixel(j, i, new Color32(0, 0, 0, 0));
                            }
                        }

                    }

                    // Without footprints, the alias is dropped so the next frame starts fresh. In
                    // footprint mode, the buffer must survive to keep accumulating.
                    if (!GardeEmpreintes) { TableauAAfficher = null; }
                    GrandTableau = null; GrandTableau0 = null;
                    // Apply uploads all SetPixel writes to the texture before it is assigned to
                    // the image's material.
                    texture.Apply();
                    limage.material.mainTexture = texture;
                }
            }
        }

    }
    /// <summary>
    /// Resets the footprint buffer to zeros and shows a blank transparent texture. The buffer is 4x
    /// the sensor size, so the next 8x frame in footprint mode reallocates it.
    /// </summary>
    public void initmemoiretexture() { 
        TableauAAfficher = new byte[nbcaptligne*4, nbcaptligne*4];
        Texture2D texturevierge = new Texture2D(TableauAAfficher.GetLength(0), TableauAAfficher.GetLength(1));
        for (int i = 0; i < TableauAAfficher.GetLength(0); i++)
        {
            for (int j = 0; j < TableauAAfficher.GetLength(1); j++)
            {
                texturevierge.SetPixel(j, i, new Color32(0, 0, 0, 0));
            }
        }
        texturevierge.Apply();
        limage.material.mainTexture = texturevierge;
    }

    /// <summary>
    /// Copies the latest raw frame and its maximum into the static SaveData store, where
    /// Affichage_cube.Start reads them back. The destination is fixed at 40 x 40, so the frame must
    /// be no larger.
    /// </summary>
    public void SaveLastMAtrixInterpo()
    {
        SaveData.SaveMatrice = new byte[40, 40];
        for (int i = 0; i < lescriptconnexion.DernTrame_Tableau.GetLength(0); i++)
        {
            for (int j = 0; j < lescriptconnexion.DernTrame_Tableau.GetLength(1); j++)
            {
                SaveData.SaveMatrice[i,j] = lescriptconnexion.DernTrame_Tableau[i, j];
            }
        }
        SaveData.valmaxmatrice = lescriptconnexion.DernTrame_val_max;
    }

    /// <summary>
    /// Maps v within vmin..vmax onto a blue, cyan, green, yellow, red ramp in four equal quarters,
    /// clamping v into range first. With 0..1, 0 gives blue (0,0,255), 0.25 cyan, 0.5 green
    /// (0,255,0), 0.75 yellow and 1 red (255,0,0).
    /// </summary>
    public Color32 GetColour(double v, double vmin, double vmax)
    {
        //From blue to red

        double r = 1.0d, g = 1.0d, b = 1.0d;
        if (v < vmin)
            v = vmin;
        if (v > vmax)
            v = vmax;
        double dv = vmax - vmin;

        if (v < (vmin + (0.25d * dv)))
        {
            r = 0.0d;
            g = (4.0d * (v - vmin) / dv);
        }
        else if (v < (vmin + (0.5d * dv)))
        {
            r = 0.0d;
            b = (1.0d + 4.0d * (vmin + (0.25d * dv) - v) / dv);
        }
        else if (v < (vmin + (0.75d * dv)))
        {
            r = (4.0d * (v - vmin - (0.5d * dv)) / dv);
            b = 0.0d;
        }
        else
        {
            g = (1.0d + 4.0d * (vmin + (0.75d * dv) - v) / dv);
            b = 0.0d;
        }
        return new Color32((byte)(r * 255.0d),
            (byte)(g * 255.0d),
            (byte)(b * 255.0d),
            255);
    }

    /// <summary>
    /// Enlarges a byte grid by integer factors using bilinear interpolation; each output cell
    /// blends the four source cells around its scaled position. Both source dimensions must be at
    /// least 2, since x + 1 and y + 1 are always read.
    /// </summary>
    public byte[,] resizeBilinearGray2D(byte[,] pixels,  int coefmultipliX, int coefmultipliY)
    {
        var w = pixels.GetLength(0);
        var h = pixels.GetLength(1);
        var w2 = w*coefmultipliX;
        var h2 = h*coefmultipliY;
        var temp = new byte[w2, h2];
        int a, b, c, d, x, y;
        // The ratio (w - 1) / w2 keeps x + 1 inside the source. For w 40 and factor 2 it is
        // 0.4875, so the last column, j 79, samples about 38.5, between source columns 38 and 39.
        float x_ratio = ((float)(w - 1)) / w2;
        float y_ratio = ((float)(h - 1)) / h2;
        float x_diff, y_diff;
        for (var i = 0; i < h2; i++)
        {
            for (var j = 0; j < w2; j++)
            {
                x = (int)(x_ratio * j);
                y = (int)(y_ratio * i);
                // The fractional parts are the blend weights. For example, j 40 gives 19.5, so x
                // is 19 and x_diff is 0.5, an equal mix of columns 19 and 20.
                x_diff = (x_ratio * j) - x;
                y_diff = (y_ratio * i) - y;
                a = pixels[x, y] & 0xff;
                b = pixels[x + 1, y] & 0xff;
                c = pixels[x, y + 1] & 0xff;
                d = pixels[x + 1, y + 1] & 0xff;
                // gray value
                // Yb = Ab(1-w)(1-h) + Bb(w)(1-h) + Cb(h)(1-w) + Db(wh)
                var gray = (int)(a * (1 - x_diff) * (1 - y_diff) + b * (x_diff) * (1 - y_diff) +
                c * (y_diff) * (1 - x_diff) + d * (x_diff * y_diff));

                // The four weights sum to 1, so gray stays within 0..255 and the byte cast drops
                // only the truncated fraction.
                temp[j,i ] = (byte)gray;

                
            }
        }
        return temp;
    }


    /// <summary>
    /// Converts a 0..255 intensity to a palette colour. The double is truncated to a byte before
    /// the lookup.
    /// </summary>
    static public Color32 DefineColorMeth2(double  valcoul) {

        return PaletteCouleurs[GetIndexPalette((byte)valcoul)];

    }
    /// <summary>
    /// Compresses 0..255 into palette indices 0..100. Values 0-5 map one to one, 6-85 go two per
    /// index onto 6-45, and 86-95 map one to one onto 46-55. After that, bands alternate three and
    /// four values per index. For example, 255 gives 91 + 39 / 4 = 100, the last filled entry.
    /// </summary>
    static public byte  GetIndexPalette(byte Valnum) {
        byte valindex=0;
        if(Valnum<=5)
        {
            valindex = Valnum;
        }
        if(Valnum >= 6 & Valnum <= 85)
        {
            valindex = (byte) (6 + Math.Floor((float)(Valnum - 6) / 2));

        }
        if (Valnum >= 86 & Valnum <= 95)
        {
            valindex = (byte)(Valnum - 40);
        }
        if (Valnum >= 96 & Valnum <= 110)
        {
            valindex = (byte)(56 + Math.Floor((float)(Valnum - 96) / 3));

        }
        if (Valnum >= 111 & Valnum <= 130)
        {
            valindex = (byte)(61 + Math.Floor((float)(Valnum - 111) / 4));

        }
        if (Valnum >= 131 & Valnum <= 145)
        {
            valindex = (byte)(66 + Math.Floor((float)(Valnum - 131) / 3));

        }
        if (Valnum >= 146 & Valnum <= 165)
        {
            valindex = (byte)(71 + Math.Floor((float)(Valnum - 146) / 4));

        }
        if (Valnum >= 166 & Valnum <= 180)
        {
            valindex = (byte)(76 + Math.Floor((float)(Valnum - 166) / 3));

        }
        if (Valnum >= 181 & Valnum <= 200)
        {
            valindex = (byte)(81 + Math.Floor((float)(Valnum -181) / 4));

        }
        if (Valnum >= 201 & Valnum <= 215)
        {
            valindex= (byte)(86 + Math.Floor((float)(Valnum - 201) / 3));

        }
        if (Valnum >= 216) 
        {
            valindex= (byte)(91 + Math.Floor((float)(Valnum - 216) / 4));

        }
            return valindex;
    }

    /// <summary>
    /// Builds the palette from 20 gradient segments of five entries each. indice starts at 1 and
    /// advances after every 20th of 100 steps, so each entry keeps its last write, the 20%, 40%,
    /// 60%, 80% or 100% blend. Segment k fills indices 5k - 4 to 5k, covering 1 to 100; index 0 and
    /// indices 101 to 255 stay default transparent black.
    /// </summary>
    private Color32[] GenerePalette()
    {
        Color32[] liste=new Color32[256];
        int indice = 1;
        int lasteppasier = 20;
        for (int i = 1; i <= 100; i++) 
        {
            liste[indice]=DegradeCouleur(new Color32(0,0,85,255),new Color32(0,0,255,255),i) ;
            
            if (i%lasteppasier==0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(0, 0, 255, 255), new Color32(0, 96, 255, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(0, 96, 255, 255), new Color32(0, 144, 204, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(0, 144, 204, 255), new Color32(96, 96, 255, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(96, 96, 255, 255), new Color32(170, 170, 255, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(170, 170, 255, 255), new Color32(85, 197, 170, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(85, 197, 170, 255), new Color32(0, 192, 16, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(0, 192, 16, 255), new Color32(0, 208, 32, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(0, 208, 32, 255), new Color32(85, 231, 85, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(85, 231, 85, 255), new Color32(0, 255, 0, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(0, 255, 0, 255), new Color32(170, 255, 170, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(170, 255, 170, 255), new Color32(212, 255, 85, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(212, 255, 85, 255), new Color32(255, 255, 0, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            // Start and end colours are equal, so indices 66 to 70 all hold the same yellow.
            liste[indice] = DegradeCouleur(new Color32(255, 255, 0, 255), new Color32(255, 255, 0, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(255, 255, 0, 255), new Color32(255, 212, 0, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(255, 212, 0, 255), new Color32(255, 170, 0, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(255, 170, 0, 255), new Color32(255, 144, 0, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(255, 144, 0, 255), new Color32(255, 101, 0, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(255, 101, 0, 255), new Color32(221, 48, 0, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }
        for (int i = 1; i <= 100; i++)
        {
            liste[indice] = DegradeCouleur(new Color32(221, 48, 0, 255), new Color32(255, 0, 0, 255), i);
            if (i % lasteppasier == 0) { indice = indice + 1; }
        }




        return liste;


    }


    /// <summary>
    /// Linear blend by percent, rounded per channel, with alpha always 255. For example, (0,0,85)
    /// to (0,0,255) at 20 gives blue 85 + 34 = 119.
    /// </summary>
    private Color32 DegradeCouleur(Color32 CouleurDeb, Color32 CouleurFin, int Pourcentage)
    {

        byte R, G, B;
        R = (byte)(CouleurDeb.r + Math.Round((CouleurFin.r - CouleurDeb.r) * Pourcentage / 100.0));
        G = (byte)(CouleurDeb.g + Math.Round((CouleurFin.g - CouleurDeb.g) * Pourcentage / 100.0));
        B = (byte)(CouleurDeb.b + Math.Round((CouleurFin.b - CouleurDeb.b) * Pourcentage / 100.0));

        return new Color32(R, G, B,255);
    }



}
