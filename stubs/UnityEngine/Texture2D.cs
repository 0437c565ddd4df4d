// Stand-in for the Unity engine: Texture2D. It keeps its size and pixels; LoadImage reads only the
// size from a PNG or JPEG header and leaves the pixels blank (nothing is decoded).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private Color32[] mPixels;

        public Texture2D(int width, int height) { Resize(width, height); }

        private void Resize(int width, int height)
        {
            base.width = width;
            base.height = height;
            mPixels = new Color32[width * height];
        }

        public override int width { get { return base.width; } set { throw new System.InvalidOperationException("Can't set the width of a Texture2D"); } }
        public override int height { get { return base.height; } set { throw new System.InvalidOperationException("Can't set the height of a Texture2D"); } }

        public Color[] GetPixels()
        {
            Color[] colors = new Color[mPixels.Length];
            for (int i = 0; i < colors.Length; i++) colors[i] = mPixels[i];
            return colors;
        }

        public Color32[] GetPixels32() { return (Color32[])mPixels.Clone(); }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != mPixels.Length) throw new System.InvalidOperationException("SetPixels32 called with invalid number of pixels in the array");
            colors.CopyTo(mPixels, 0);
        }

        // Rows run from the bottom; the block must lie inside the texture.
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height || colors.Length < blockWidth * blockHeight)
                throw new System.InvalidOperationException("Texture rectangle is out of bounds");
            for (int row = 0; row < blockHeight; row++)
                for (int col = 0; col < blockWidth; col++)
                    mPixels[(y + row) * width + x + col] = colors[row * blockWidth + col];
        }

        /// <summary>
        /// This does nothing because pixels live only in the managed array. In Unity, Apply uploads
        /// the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ReadPngSize(data, out w, out h) && !ReadJpegSize(data, out w, out h)) return false;
            Resize(w, h);
            return true;
        }

        private static bool ReadPngSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return false;
            w = BigEndian(d, 16, 4);
            h = BigEndian(d, 20, 4);
            return w > 0 && h > 0;
        }

        // Walks the JPEG segments to the first start-of-frame marker, which holds height and width.
        private static bool ReadJpegSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            int i = 2;
            while (i + 9 < d.Length && d[i] == 0xFF)
            {
                byte marker = d[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    h = BigEndian(d, i + 5, 2);
                    w = BigEndian(d, i + 7, 2);
                    return w > 0 && h > 0;
                }
                i += 2 + BigEndian(d, i + 2, 2);
            }
            return false;
        }

        private static int BigEndian(byte[] d, int offset, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++) value = (value << 8) | d[offset + i];
            return value;
        }
    }
}
