// Stand-in for the Unity engine: textures, materials and the terrain, kept in memory, with no GPU and
// no renderer. It is not the engine.
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>Coordinates outside the texture repeat, as with the engine's default wrap mode.</summary>
        public void SetPixel(int x, int y, Color color) { pixels[Indice(x, y)] = color; }
        public Color GetPixel(int x, int y) { return pixels[Indice(x, y)]; }
        int Indice(int x, int y) { return (y % height + height) % height * width + (x % width + width) % width; }

        /// <summary>Nothing to upload: the pixels stay where SetPixel put them.</summary>
        public void Apply() { }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Terrain : Behaviour
    {
        /// <summary>The first terrain of the loaded scene.</summary>
        public static Terrain activeTerrain { get { return FindObjectsOfType<Terrain>().FirstOrDefault(); } }
        public TerrainData terrainData { get; set; }
        public int heightmapMaximumLOD { get; set; }
    }

    public class TerrainData : Object
    {
        float[,] hauteurs = new float[0, 0];

        /// <summary>The side of the square heightmap, in samples (257 in the kiosk's scenes).</summary>
        public int heightmapResolution
        {
            get { return hauteurs.GetLength(0); }
            set { hauteurs = new float[value, value]; }
        }

        public int heightmapWidth { get { return hauteurs.GetLength(1); } }
        public int heightmapHeight { get { return hauteurs.GetLength(0); } }
        public TerrainLayer[] terrainLayers { get; set; } = new TerrainLayer[0];

        /// <summary>A copy of the block, indexed [y, x] as in the engine.</summary>
        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            float[,] bloc = new float[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++) bloc[y, x] = hauteurs[yBase + y, xBase + x];
            return bloc;
        }

        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            for (int y = 0; y < heights.GetLength(0); y++)
                for (int x = 0; x < heights.GetLength(1); x++) hauteurs[yBase + y, xBase + x] = heights[y, x];
        }
    }

    public class TerrainLayer : Object
    {
        public Vector2 tileSize { get; set; }
        public Vector2 tileOffset { get; set; }
        public Texture2D diffuseTexture { get; set; }
    }

    /// <summary>The engine's old terrain texture type; nothing of it is used any more.</summary>
    public class SplatPrototype { }
}
