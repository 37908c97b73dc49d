/*
 * Tests for the result and capture screens. Each test fills the static SaveData fields, opens a
 * scene with Moteur.Ecran and finds components by object name with Moteur.Trouver. It then checks
 * the foot classification, the labels, the cube and terrain textures, and the live relief.
 * SaveData carries state between calls, so the matrix and its maximum must be set before the
 * screen opens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultatTests
{
    // Two feet, toes up: forefoot rows 5 to 14 ten cells wide, midfoot rows 15 to 24 as wide as
    // given (0 leaves a gap), heel rows 25 to 34 eight cells wide; the left foot from column 2, the
    // right from column 22.
    static byte[,] Pieds(int medioGauche, int medioDroit)
    {
        return Moteur.Matrice((l, c) =>
        {
            // The left foot is measured from column 2 and the right from column 22. For example, c
            // = 12 gives colonne 10, which is never below any width, so the left foot ends at
            // column 11.
            int colonne = c < 20 ? c - 2 : c - 22;
            // Rows before 5 or after 34 get width 0 and stay empty. For example, in row 20 with
            // medioGauche 3, c = 4 (colonne 2) is loaded and c = 5 (colonne 3) is not.
            int largeur = l < 5 || l > 34 ? 0 : l < 15 ? 10 : l < 25 ? (c < 20 ? medioGauche : medioDroit) : 8;
            return colonne >= 0 && colonne < largeur ? 90 : 0;
        });
    }

    /// <summary>
    /// Each foot is classified on its own, and the pair is combined. The (0, 3) row shows that a
    /// cavus left foot with a normal right foot still comes out as tcNormal.
    /// </summary>
    [Theory]
    [InlineData(3, 3, "tcNormal")]
    [InlineData(8, 3, "tcFlat")]
    [InlineData(0, 0, "tcCavus")]
    [InlineData(0, 3, "tcNormal")]
    public void Chaque_pied_est_classe_et_les_deux_combines(int medioGauche, int medioDroit, string type)
    {
        SaveData.SaveMatrice = Pieds(medioGauche, medioDroit);
        // The maximum matches the 90 written in every loaded cell.
        SaveData.valmaxmatrice = 90;
        Moteur.Ecran(Scenes.Resultat);
        Assert.Equal(type, SaveData.TypePied2);
        Assert.Equal(type, Moteur.Trouver<Recup_TypePied>("TypePied").SemelleChoix.text);
    }

    [Fact]
    public void Pieds_et_Recommandation_combinent_les_deux_types()
    {
        Type_pied typePied = new Type_pied();
        Assert.Equal(Type_pied.TTypePied.tcFlat, typePied.Pieds(Type_pied.TTypePied.tcCavus, Type_pied.TTypePied.tcFlat));
        Assert.Equal(Type_pied.TTypePied.tcNormal, typePied.Pieds(Type_pied.TTypePied.tcNormal, Type_pied.TTypePied.tcCavus));
        Assert.Equal(Type_pied.TTypePied.tcCavus, typePied.Pieds(Type_pied.TTypePied.tcCavus, Type_pied.TTypePied.tcCavus));
        // Recommandation reads the two type names joined together. The last check shows that its
        // last result is left in SaveData.TypePied.
        Assert.Equal("tcFlat", typePied.Recommandation("tcFlattcFlat"));
        Assert.Equal("tcNormal", typePied.Recommandation("tcNormaltcNormal"));
        Assert.Equal("tcCavus", typePied.Recommandation("tcFlattcNormal"));
        Assert.Equal("tcCavus", SaveData.TypePied);
    }

    [Fact]
    public void Le_type_trouve_est_montre_au_clic()
    {
        SaveData.SaveMatrice = Pieds(3, 3);
        Moteur.Ecran(Scenes.Resultat);
        // Changed after the screen has loaded, so the click must read TypePied2 at click time, not
        // the value computed on opening.
        SaveData.TypePied2 = "tcCavus";
        Recup_TypePied montre = Moteur.Trouver<Recup_TypePied>("TypePied");
        montre.OnMouseDown();
        Assert.Equal("tcCavus", montre.SemelleChoix.text);
        Assert.Equal("tcCavus", SaveData.TypePied);
    }

    [Fact]
    public void Le_retour_a_la_capture_efface_le_type_et_la_matrice()
    {
        SaveData.SaveMatrice = Pieds(3, 3);
        Moteur.Ecran(Scenes.Resultat);
        // Going back must leave no type and no matrix for the next capture.
        Moteur.Trouver<retourcapteur>("Retour").retour();
        Assert.Equal("", SaveData.TypePied2);
        Assert.Null(SaveData.SaveMatrice);
    }

    [Fact]
    public void Le_cube_porte_la_trame_agrandie_quatre_fois_et_coloree()
    {
        SaveData.SaveMatrice = Moteur.Matrice((l, c) => l < 20 ? 200 : 0);
        SaveData.valmaxmatrice = 200;
        Moteur.Ecran(Scenes.Resultat);
        Texture2D texture = (Texture2D)Moteur.Trouver<Renderer>("Cube").material.mainTexture;
        // 40 matrix columns times 4 gives 160 pixels.
        Assert.Equal(160, texture.width);
        // A cell at valmaxmatrice gives opaque red. The loaded lines sit at the x = 0 end, and the
        // empty ones at x = 159 become transparent black.
        Assert.Equal(new Color32(255, 0, 0, 255), (Color32)texture.GetPixel(0, 5));
        Assert.Equal(new Color32(0, 0, 0, 0), (Color32)texture.GetPixel(159, 5));
        // The maximum and the column count are joined with no separator.
        Assert.Equal("Val max matrice: 200nbcol:40", Moteur.Trouver<Affichage_cube>("Affichage_cube").debugbox.text);
    }

    [Fact]
    public void Le_relief_montre_l_examen_enregistre()
    {
        SaveData.SaveMatrice = Moteur.Matrice((l, c) => l < 20 ? 120 : 0);
        SaveData.valmaxmatrice = 120;
        Moteur.Ecran(Scenes.Resultat);
        TerrainData terrain = Terrain.activeTerrain.terrainData;
        float[,] hauteurs = terrain.GetHeights(0, 0, 257, 257);
        // GetHeights indexes [y, x]. A cell at the maximum gives height 1 and an empty cell gives
        // 0.
        Assert.Equal(1f, hauteurs[256, 5]);
        Assert.Equal(0f, hauteurs[1, 5]);
        Texture2D texture = terrain.terrainLayers[0].diffuseTexture;
        Assert.Equal(256, texture.width);
        Assert.Equal(new Color32(255, 0, 0, 255), (Color32)texture.GetPixel(5, 255));
        // On the terrain texture, empty cells become transparent white, unlike the transparent
        // black on the cube.
        Assert.Equal(new Color32(255, 255, 255, 0), (Color32)texture.GetPixel(5, 0));
    }

    [Fact]
    public void Le_relief_en_direct_garde_les_pics_ou_suit_le_temps_reel_avec_la_balance()
    {
        SaveData.SaveMatrice = new byte[40, 40];
        Moteur.Ecran(Scenes.Capture);
        TCPconnect plaque = Moteur.Trouver<TCPconnect>("Canvas");
        TerrainDynamic relief = Moteur.Trouver<TerrainDynamic>("TerrainDynamic");
        TerrainData terrain = Terrain.activeTerrain.terrainData;
        // Source column 30 (right) lands on heightmap column 32 + 159 - 120, column 10 (left) on 32 + 159 - 40.
        plaque.Tableau(Moteur.Trame(0, 0, Moteur.Matrice((l, c) => c < 20 ? 60 : 180)));
        Engine.Frame(0.02f);
        // Each height is scaled to the frame's peak. The right foot at 180 reaches 1, and the left
        // foot at 60 reaches 60 / 180 = 1/3.
        Assert.Equal(1f, terrain.GetHeights(0, 0, 257, 257)[112, 71], 3);
        Assert.Equal(1 / 3f, terrain.GetHeights(0, 0, 257, 257)[112, 151], 3);
        Assert.Equal(160, terrain.terrainLayers[0].diffuseTexture.width);
        // The split is 60 against 180 out of 240, so 25% and 75%. The left bar is scaled to 0.25
        // and lowered by 1 - 0.25.
        Assert.Equal(new[] { "25%", "75%" }, new[] { Moteur.Trouver<TextMesh>("baltextG").text, Moteur.Trouver<TextMesh>("baltextD").text });
        Transform barreGauche = GameObject.Find("niveauCylindreG").transform;
        Assert.Equal(0.25f, barreGauche.localScale.y, 3);
        Assert.Equal(-0.75f, barreGauche.localPosition.y, 3);

        plaque.Tableau(Moteur.Trame(0, 0, Moteur.Matrice((l, c) => c < 20 ? 60 : 0)));
        Engine.Frame(0.02f);
        // The right foot has dropped to 0, but its earlier peak is kept.
        Assert.Equal(1f, terrain.GetHeights(0, 0, 257, 257)[112, 71], 3);

        // The first call hides the balance (GameObject.Find returns null), and the second shows it
        // again and switches the relief to following the current frame.
        relief.showbalance();
        Assert.Null(GameObject.Find("balanceFolder"));
        relief.showbalance();
        Assert.True(GameObject.Find("balanceFolder").activeSelf);
        Engine.Frame(0.02f);
        // Only the left foot at 60 is loaded now, so it becomes the peak at 1, the right foot
        // falls to 0, and the balance shows 100% left.
        Assert.Equal(0f, terrain.GetHeights(0, 0, 257, 257)[112, 71], 3);
        Assert.Equal(1f, terrain.GetHeights(0, 0, 257, 257)[112, 151], 3);
        Assert.Equal("100%", Moteur.Trouver<TextMesh>("baltextG").text);

        // The stored peaks are reset, so the whole heightmap returns to 0.
        relief.initmemoiretexture();
        Assert.All(terrain.GetHeights(0, 0, 257, 257).Cast<float>(), h => Assert.Equal(0f, h));
    }
}
