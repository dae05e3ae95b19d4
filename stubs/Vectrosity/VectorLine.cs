// Stand-in for Vectrosity's VectorLine (a line-drawing library for Unity): keeps the caller's points,
// one colour per segment, and records which segments Draw has drawn. Written from the scripts' calls; not Vectrosity.
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous }
    public enum Joins { Weld }

    public class VectorLine
    {
        /// <summary>HOST: the camera the last SetCamera took.</summary>
        public static Camera camera;
        public readonly Vector2[] points;
        public readonly bool[] drawn;
        readonly Color[] colors;
        public int minDrawIndex, maxDrawIndex;

        public VectorLine(string name, Vector2[] points, Color[] colors, Material material, float width, LineType lineType, Joins joins)
        {
            this.points = points;
            this.colors = (Color[])colors.Clone();
            drawn = new bool[colors.Length];
        }

        /// <summary>Draws the segments from point minDrawIndex to point maxDrawIndex.</summary>
        public void Draw()
        {
            for (int i = minDrawIndex; i < maxDrawIndex; i++) drawn[i] = true;
        }

        public Color GetColor(int segment) => colors[segment];
        public void SetColor(Color color, int segment) => colors[segment] = color;
        public static void Destroy(ref VectorLine line) => line = null;
        public static void SetCamera() => camera = Camera.main;
    }
}
