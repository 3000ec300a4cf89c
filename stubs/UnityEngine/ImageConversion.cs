// Stand-in for the game engine (Unity): ImageConversion.LoadImage. Nothing is decoded or drawn: a PNG or JPEG file only
// gives the texture its size. Other bytes turn it into the engine's 8x8 error picture and the call answers false.
namespace UnityEngine
{
    public partial class Texture
    {
        internal void SetSize(int w, int h) { width = w; height = h; }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            int w, h;
            bool ok = PngSize(data, out w, out h) || JpegSize(data, out w, out h);
            tex.SetSize(ok ? w : 8, ok ? h : 8);
            if (!ok)
            {
                tex.name = string.Empty;
                tex.filterMode = FilterMode.Bilinear;
                tex.anisoLevel = 1;
                tex.wrapMode = TextureWrapMode.Repeat;
                tex.mipMapBias = 0;
            }
            return ok;
        }

        static int Int(byte[] d, int at, int size)
        {
            int v = 0;
            for (int i = 0; i < size; i++) v = (v << 8) | d[at + i];
            return v;
        }

        static bool PngSize(byte[] d, out int w, out int h)
        {
            bool ok = d != null && d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G'
                && d[12] == 'I' && d[13] == 'H' && d[14] == 'D' && d[15] == 'R';
            w = ok ? Int(d, 16, 4) : 0;
            h = ok ? Int(d, 20, 4) : 0;
            return ok && w > 0 && h > 0;
        }

        // Walks the JPEG segments up to the first start-of-frame, which holds the size.
        static bool JpegSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            for (int at = 2; at + 9 < d.Length && d[at] == 0xFF; at += 2 + Int(d, at + 2, 2))
            {
                if (d[at + 1] >= 0xC0 && d[at + 1] <= 0xC3)
                {
                    h = Int(d, at + 5, 2);
                    w = Int(d, at + 7, 2);
                    return w > 0 && h > 0;
                }
            }
            return false;
        }
    }
}
