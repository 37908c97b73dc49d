/*
 * Builds a texture once from the frame stored in SaveData and puts it on the Cube object's
 * renderer. Start upscales the saved grid twice by bilinear interpolation, which is 4x (40 becomes
 * 160). It then normalises each cell against the saved maximum, colours it with GetColour's
 * blue-to-red ramp, and leaves low cells transparent. SaveData must already be filled, as
 * Affichage2D.SaveLastMAtrixInterpo does.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Android;

public class Affichage_cube : MonoBehaviour
{
    public GameObject Cube;       // indiquer gameobject sur le quel on va projeter l'image
    private byte seuilaffichage;  // valeur a partir de laquelle on affiche les donnees
    private byte seuiltransparent;  // valeur a partir de laquelle on affiche la transparence
    public Text debugbox ;
    /// <summary>
    /// Static, so the built texture stays reachable through the type after Start.
    /// </summary>
    public static Texture2D texture;

    // Start is called before the first frame update
    void Start()
    {
        debugbox.text = "Val max matrice: " + SaveData.valmaxmatrice.ToString() +"nbcol:"+SaveData.SaveMatrice.GetLength(0);
        byte[,] GrandTableau1 = resizeBilinearGray2D(SaveData.SaveMatrice, 2, 2);
        byte[,] GrandTableau = resizeBilinearGray2D(GrandTableau1, 2, 2);
        texture = new Texture2D(GrandTableau.GetLength(0), GrandTableau.GetLength(1));
        for (int i = 0; i < GrandTableau.GetLength(0); i++)
        {
            for (int j=0; j< GrandTableau.GetLength(1); j++)
            {
                // Cells at or below seuiltransparent stay fully transparent.
                if (GrandTableau[j,i]> seuiltransparent)
                {
                    // Normalises against the saved maximum. For example, seuilaffichage 0, a
                    // maximum of 200 and a cell of 150 give 0.75, which GetColour renders yellow.
                    float interco = ((float)GrandTableau[j, i] - seuilaffichage) / (SaveData.valmaxmatrice - seuilaffichage);
                    texture.SetPixel(j, i, GetColour(interco,0,1));
                }
                else
                {
                    texture.SetPixel(j, i, new Color32(0, 0, 0, 0));
                }
                
            }
        }
        // Apply uploads the pixels before the texture is assigned to the cube's renderer material.
        texture.Apply();
        Cube.GetComponent<Renderer>().material.mainTexture = texture;

        
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Same blue, cyan, green, yellow, red ramp as Affichage2D.GetColour; with 0..1, 0.25 gives
    /// cyan (0,255,255).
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
    /// Same bilinear enlargement as Affichage2D's, with both source dimensions needing at least 2.
    /// Two calls with factor 2 give 4x.
    /// </summary>
    public byte[,] resizeBilinearGray2D(byte[,] pixels,  int coefmultipliX, int coefmultipliY)
    {
        var w = pixels.GetLength(0);
        var h = pixels.GetLength(1);
        var w2 = w*coefmultipliX;
        var h2 = h*coefmultipliY;
        var temp = new byte[w2, h2];
        int a, b, c, d, x, y;
        float x_ratio = ((float)(w - 1)) / w2;
        float y_ratio = ((float)(h - 1)) / h2;
        float x_diff, y_diff;
        for (var i = 0; i < h2; i++)
        {
            for (var j = 0; j < w2; j++)
            {
                x = (int)(x_ratio * j);
                y = (int)(y_ratio * i);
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

                temp[j,i ] = (byte)gray;

                
            }
        }
        return temp;
    }
}
