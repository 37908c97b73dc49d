/*
 * Classifies the feet on a 40×40 pressure matrix as flat, cavus or normal, using the left and
 * right column halves. Row scans find the first and last rows that have contact. A gap of empty
 * rows inside that span marks a foot as cavus. Otherwise the share of contact cells in the midfoot
 * band decides between flat and normal. Start runs this on SaveData.SaveMatrice and stores the
 * combined result in SaveData.TypePied2.
 */
using UnityEngine;

public class Type_pied: MonoBehaviour
{
    public enum TFOOT { tfTwice, tfLeft, tfRight };

    public enum TTypePied { tcFlat, tcCavus, tcNormal, tcNone };

/// <summary>
/// A foot whose midfoot share in percent is above 21 is flat.
/// </summary>
private int SeuilPiedPlat = 21;


    // -- locals
    public static byte colonne = 10;
    /// <summary>
    /// These are percentages of the active row span: 30% is the heel band, and the next 34% is the
    /// midfoot band.
    /// </summary>
    private const int TALON = 30;
    private const int MEDIO = 34;
    private const int AVANT = 20;

    public byte NbCapX;
    public byte NbCapY;

    public int DimImage;
    public byte CurFilter;

    public string staBuffer;
    public static float rMedioPG=0;
    public static float rMedioPD=0;

    public static byte[,] tab;

    public static TFOOT foot;

    /// <summary>
    /// Chains to the string constructor, so NbCapX and NbCapY are 40 and CurFilter is 5.
    /// </summary>
    public Type_pied() : this("") { }

    public Type_pied(string p) {
		
		NbCapX=40;
        NbCapY=40;
        DimImage = NbCapX * NbCapX;
        CurFilter =5;

        staBuffer = p;
    }

    void Start()
    {
        CheckRow(TFOOT.tfTwice, colonne,SaveData.SaveMatrice);
        GetFirstActiveLine(TFOOT.tfTwice,SaveData.SaveMatrice);
        GetLastActiveLine(TFOOT.tfTwice,SaveData.SaveMatrice);
        CalculRapportSurfMedio(TFOOT.tfTwice, SaveData.SaveMatrice);
        // Stores the enum name, for example "tcFlat".
        SaveData.TypePied2 = GetTypeFromStatic(rMedioPG, rMedioPD,SaveData.SaveMatrice).ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns the first row in which CheckRow finds contact. With no contact, result goes from −1
    /// up to NbCapY−1 and then down one, so 38 on a 40-row grid.
    /// </summary>
    public int GetFirstActiveLine(TFOOT Foot,byte[,] tab)
    {
		byte irow=0;
        int result = -1;  //aucun pied

        while ( irow < NbCapY)
        {
            if (CheckRow(Foot, irow,tab) == true)
            {
                return irow;
            }

            irow = (byte)(irow + 1);
            result = result + 1;
        }
        result = result - 1;

        return result;
    }

    /// <summary>
    /// Scans down from row NbCapY−1 but stops before row 0. With no contact, it returns NbCapY−2,
    /// which is 38.
    /// </summary>
    public int GetLastActiveLine(TFOOT Foot,byte[,] tab)
    {
		byte irow=(byte)(NbCapY-1);

        int result = -1;
        while (irow > 0)
        {
            if (CheckRow(Foot, irow,tab) == true)
            {
                return irow;
            }

            irow= (byte)(irow - 1);

            result = result + 1;
        }
        return result;
    }

    /// <summary>
    /// The two float parameters hide the static fields, so setting them here leaves
    /// Type_pied.rMedioPG and rMedioPD unchanged.
    /// </summary>
    public TTypePied GetTypeFromStatic(float rMedioPG,float rMedioPD,byte[,] tab)
    {
        TTypePied LeftType, RightType;
        int emptyRows = 0;
        LeftType = TTypePied.tcNone;
        RightType = TTypePied.tcNone;

        rMedioPG = 0;
        rMedioPD = 0;

        //verification pied conique ?

        byte irow;
		byte firstline=0;
		byte lastline=0;

		 firstline=(byte)GetFirstActiveLine(TFOOT.tfLeft,tab);
         lastline=(byte)GetLastActiveLine(TFOOT.tfLeft,tab);
		
		irow=firstline;
        // Counts the rows with no contact between the first and last active rows of the left half.
        while(irow<lastline)
		{
            if (CheckRow(TFOOT.tfLeft,irow,tab) == false)
            {
				emptyRows=emptyRows+1;
            }		
    		irow=(byte)(irow+1);
        }// while(irow<lastline)

        if (emptyRows > 0) //pied conique peut etre valgus
        {
            LeftType = TTypePied.tcCavus;
        }
        else
        {
            rMedioPG = CalculRapportSurfMedio(TFOOT.tfLeft,tab);
            // For example, a midfoot share of 25 is above 21, so the foot is flat.
            if (rMedioPG > SeuilPiedPlat)
            {
                LeftType = TTypePied.tcFlat;
            }
            else
            {
                LeftType = TTypePied.tcNormal;
            }
        }

        emptyRows=0;
        firstline=(byte)GetFirstActiveLine(TFOOT.tfRight,tab);
         lastline=(byte)GetLastActiveLine(TFOOT.tfRight,tab);
        irow=firstline;
        while(irow<lastline)
        {

            if (CheckRow(TFOOT.tfRight,irow,tab) == false)
            {
				emptyRows=emptyRows+1;
            }
    		irow=(byte)(irow+1);
        }// while(irow<lastline)

        if (emptyRows > 0) //pied conique peut etre valgus
        {
            RightType = TTypePied.tcCavus;
        }
        else
        {
            rMedioPD = CalculRapportSurfMedio(TFOOT.tfRight,tab);
            if (rMedioPD > SeuilPiedPlat)
            {
                RightType = TTypePied.tcFlat;
            }
            else
            {
                RightType = TTypePied.tcNormal;
            }
        }

        return Pieds(RightType, LeftType);
    }

    /// <summary>
    /// True if any cell in the chosen column range of the row is above CurFilter. tfLeft covers
    /// columns 0–19 and tfRight covers 20–39.
    /// </summary>
    public bool CheckRow(TFOOT Foot, byte Ligne,byte[,] tab)
    {
        bool result = false;

        int debut = 0;
        int fin = 0;   //fin

        int col;

        switch (Foot)
        {
            case TFOOT.tfTwice: debut = 0; fin = NbCapX; break;   //le pose partout
            case TFOOT.tfLeft: debut = 0; fin = NbCapX / 2; break;
            case TFOOT.tfRight: debut = NbCapX / 2; fin = NbCapX; break;
        }

        for(col=debut;col<fin;col++)
		{

			if (tab[Ligne, col] > CurFilter)//en fait captation
            {
                result = true;
            }
		}
        return result;
    }

    public float CalculRapportSurfMedio(TFOOT Foot,byte[,] tab)
    {

        int firstline, lastline;
        int zoneTalon, zoneMedio;

        int PlageMedio = 0;
        int SurfaceUtile = 0;
        int SurfacePX = 0;


        firstline = GetFirstActiveLine(Foot,tab);
        lastline = GetLastActiveLine(Foot,tab);

        // Example: first 5 and last 35 give a span of 30. The heel limit is 35−9 = 26 and the
        // midfoot limit is 35−19 = 16, so rows 17–25 count as midfoot.
        zoneTalon = lastline - ((lastline - firstline) * TALON) / 100;
        zoneMedio = lastline - ((lastline - firstline) * (TALON + MEDIO)) / 100;

        int checkbegin,col; 
        // Any foot value other than tfLeft, tfTwice included, checks the right half.
        if (Foot == TFOOT.tfLeft)
        {
            checkbegin = 0;
        }
        else
        {
            checkbegin = NbCapX / 2;
        }

        //verifier pied PG, il y a un offset

        col=checkbegin;
        while (col < checkbegin + NbCapX / 2)
        {
			int row=0;

            while(row<NbCapY)
			{
                    if ( tab[row, col] > CurFilter)
                    {
                        SurfacePX = SurfacePX + 1;

                        if ( (row > zoneMedio) && (row < zoneTalon) )
                        {
                            PlageMedio = PlageMedio + 1;
                        }

                    }

			row=row+1;
		}

			col=col+1;
		}

        if (SurfacePX > 0)
        {
            // Midfoot cells as a rounded percentage of all contact cells in the half: 12 out of 50
            // gives 24. With no contact the result stays 0.
            SurfaceUtile = (int)Mathf.Round((float)(PlageMedio * 100) / SurfacePX);
        }

        return SurfaceUtile;
    }



    /// <summary>
    /// Only two identical results are passed through; any other string gives tcCavus.
    /// </summary>
    public string Recommandation(string finale)
    {
        string presc = "";
        if (finale == "tcFlattcFlat")
        {
                presc = "tcFlat";
        }
        else if (finale == "tcNormaltcNormal")
        {
                presc = "tcNormal";
        }else{
                presc = "tcCavus";
        }

        SaveData.TypePied=presc;    

        return presc;
    }

    /// <summary>
    /// Flat wins if either foot is flat. Otherwise normal wins if either foot is normal. Only two
    /// cavus or none results give tcCavus.
    /// </summary>
    public TTypePied Pieds(TTypePied Pied_Droit, TTypePied Pied_Gauche)
    {
        if ((Pied_Droit == TTypePied.tcFlat) || (Pied_Gauche == TTypePied.tcFlat))
        {
            return TTypePied.tcFlat;
        }
        else
        {
            if ((Pied_Droit == TTypePied.tcNormal) || (Pied_Gauche == TTypePied.tcNormal))
            {
                return TTypePied.tcNormal;
            }
            else
            {
                return TTypePied.tcCavus;
            }
        }
    }


}
