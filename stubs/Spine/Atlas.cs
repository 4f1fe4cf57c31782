// Stand-in for the Spine runtime's texture atlas (Atlas, AtlasPage, AtlasRegion, TextureLoader):
// reads the text .atlas format (a page name line, its "key: value" lines, then each region's name
// and its indented "key: value" lines) into pages and named regions with their texture coordinates.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Spine
{
    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }

    public class AtlasPage
    {
        public string name;
        public int width, height;
        public object rendererObject;

        public override string ToString() { return name; }
    }

    public class AtlasRegion
    {
        public AtlasPage page;
        public string name;
        public int x, y, width, height;
        public float u, v, u2, v2;
        public float offsetX, offsetY;
        public int originalWidth, originalHeight;
        public int OriginalWidth { get { return originalWidth; } }
        public int OriginalHeight { get { return originalHeight; } }
        public int index = -1;
        public bool rotate;

        public override string ToString() { return name; }
    }

    public class Atlas : IEnumerable<AtlasRegion>
    {
        readonly List<AtlasPage> pages = new List<AtlasPage>();
        readonly List<AtlasRegion> regions = new List<AtlasRegion>();
        readonly TextureLoader textureLoader;

        public Atlas(TextReader reader, string imagesDir, TextureLoader textureLoader)
        {
            this.textureLoader = textureLoader;
            Load(reader, imagesDir);
        }

        public List<AtlasPage> Pages { get { return pages; } }
        public List<AtlasRegion> Regions { get { return regions; } }

        public AtlasRegion FindRegion(string name)
        {
            foreach (AtlasRegion r in regions) if (r.name == name) return r;
            return null;
        }

        public void Dispose()
        {
            if (textureLoader == null) return;
            foreach (AtlasPage p in pages) textureLoader.Unload(p.rendererObject);
        }

        void Load(TextReader reader, string imagesDir)
        {
            AtlasPage page = null;
            AtlasRegion region = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string trimmed = line.Trim();
                if (trimmed.Length == 0)
                {
                    Finish(region);
                    page = null;
                    region = null;
                    continue;
                }
                int colon = trimmed.IndexOf(':');
                if (page == null)
                {
                    page = new AtlasPage { name = trimmed };
                    pages.Add(page);
                    if (textureLoader != null) textureLoader.Load(page, Path.Combine(imagesDir ?? "", trimmed));
                    continue;
                }
                if (colon < 0)
                {
                    Finish(region);
                    region = new AtlasRegion { page = page, name = trimmed };
                    regions.Add(region);
                    continue;
                }
                string key = trimmed.Substring(0, colon).Trim();
                string[] values = trimmed.Substring(colon + 1).Split(',');
                if (region == null)
                {
                    // Only the page size is read here, and the format, filter and repeat lines are
                    // skipped. Spine's AtlasPage keeps those as its format, filter and wrap
                    // settings.
                    if (key == "size" && values.Length >= 2) { page.width = Int(values[0]); page.height = Int(values[1]); }
                    continue;
                }
                switch (key)
                {
                    case "xy": region.x = Int(values[0]); region.y = Int(values[1]); break;
                    case "size": region.width = Int(values[0]); region.height = Int(values[1]); break;
                    case "bounds":
                        region.x = Int(values[0]); region.y = Int(values[1]);
                        region.width = Int(values[2]); region.height = Int(values[3]);
                        break;
                    case "orig": region.originalWidth = Int(values[0]); region.originalHeight = Int(values[1]); break;
                    case "offset": region.offsetX = Int(values[0]); region.offsetY = Int(values[1]); break;
                    case "offsets":
                        region.offsetX = Int(values[0]); region.offsetY = Int(values[1]);
                        region.originalWidth = Int(values[2]); region.originalHeight = Int(values[3]);
                        break;
                    case "rotate": region.rotate = values[0].Trim() == "true" || values[0].Trim() == "90"; break;
                    case "index": region.index = Int(values[0]); break;
                }
            }
            Finish(region);
        }

        static void Finish(AtlasRegion region)
        {
            if (region == null) return;
            if (region.originalWidth == 0) region.originalWidth = region.width;
            if (region.originalHeight == 0) region.originalHeight = region.height;
            AtlasPage page = region.page;
            // A page with no size line is divided by 1 here, so u and v come out in pixels rather
            // than in 0..1. Spine divides by the page size as read.
            float pw = page.width > 0 ? page.width : 1f, ph = page.height > 0 ? page.height : 1f;
            int w = region.rotate ? region.height : region.width;
            int h = region.rotate ? region.width : region.height;
            region.u = region.x / pw;
            region.v = region.y / ph;
            region.u2 = (region.x + w) / pw;
            region.v2 = (region.y + h) / ph;
        }

        static int Int(string s)
        {
            int v;
            // Text that is not a whole number reads as 0 here, because the TryParse result is
            // ignored. Spine's atlas reader uses int.Parse, which throws on such text.
            int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
            return v;
        }

        public IEnumerator<AtlasRegion> GetEnumerator() { return regions.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return regions.GetEnumerator(); }
    }
}
