// Stand-in (replacement) of the product's web API, written from the callers in src/: the in-memory data
// (users, clients, designs, tags, photos, shares, uploaded files) loaded from seed.json, and a blank PNG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ApiServer
{
    public class User
    {
        public int id { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string email { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        [JsonIgnore] public string DisplayName { get { string n = (firstname + " " + lastname).Trim(); return n.Length > 0 ? n : username; } }
    }

    public class Tag
    {
        public int id { get; set; }
        public string title { get; set; }
        public string type { get; set; }   // "design" or "client"
    }

    public class Client
    {
        public int id { get; set; }
        public int user_id { get; set; }
        public string title { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string landline_no { get; set; }
        public string mobile_no { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }
        public string tag_id { get; set; }
        public string ref_no { get; set; }
        public string house_no { get; set; }
        public string street { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string postcode { get; set; }
        public string country { get; set; }
        public int published { get; set; } = 1;
    }

    public class BackScan
    {
        public float width { get; set; }
        public float height { get; set; }
        public float width_inch { get; set; }
        public float height_inch { get; set; }
        public string format { get; set; } = "Metric";
        public float rotation { get; set; }
        public string image_name { get; set; }
        public BackScan Copy() => (BackScan)MemberwiseClone();
    }

    public class Design
    {
        public int id { get; set; }
        public int user_id { get; set; }
        public int client_id { get; set; }
        public string title { get; set; }
        public string desc { get; set; }
        public int is_template { get; set; }
        public int created_by { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }
        public string tag_id { get; set; }
        public int published { get; set; } = 1;
        /// <summary>In the seed: a path relative to seed.json; after loading: the saved XML text (null = never saved).</summary>
        public string xml { get; set; }
        public BackScan back_scan { get; set; }
        [JsonIgnore] public string Cart;
        [JsonIgnore] public DateTime SavedAt;
    }

    public class Photo
    {
        public int id { get; set; }
        public int user_id { get; set; }
        public int client_id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string add_date { get; set; }
        public int published { get; set; } = 1;
    }

    public class Share
    {
        public int id { get; set; }
        public int design_id { get; set; }
        public int from_user_id { get; set; }
        public int to_user_id { get; set; }
        public string add_date { get; set; }
        public int active { get; set; } = 1;
    }

    public class Seed
    {
        public List<User> users { get; set; } = new List<User>();
        public List<Tag> tags { get; set; } = new List<Tag>();
        public List<Client> clients { get; set; } = new List<Client>();
        public List<Design> designs { get; set; } = new List<Design>();
        public List<Photo> photos { get; set; } = new List<Photo>();
        public List<Share> shares { get; set; } = new List<Share>();
    }

    public sealed class StoredFile
    {
        public byte[] Bytes;
        public string ContentType;
    }

    /// <summary>All the server's data; every handler works under lock(Gate).</summary>
    public sealed class Store
    {
        public readonly object Gate = new object();
        public List<User> Users;
        public List<Tag> Tags;
        public List<Client> Clients;
        public List<Design> Designs;
        public List<Photo> Photos;
        public List<Share> Shares;
        public readonly Dictionary<string, int> Tokens = new Dictionary<string, int>();
        public readonly Dictionary<int, HashSet<int>> Favourites = new Dictionary<int, HashSet<int>>();
        /// <summary>Uploaded files by URL path without the leading slash, e.g. "images/backscan/102.png".</summary>
        public readonly Dictionary<string, StoredFile> Files = new Dictionary<string, StoredFile>(StringComparer.OrdinalIgnoreCase);
        public string CataloguePath;

        public static Store Load(string seedPath)
        {
            var opts = new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            Seed seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), opts);
            string dir = Path.GetDirectoryName(Path.GetFullPath(seedPath));
            foreach (Design d in seed.designs)
            {
                if (!string.IsNullOrEmpty(d.xml))
                {
                    string p = Path.Combine(dir, d.xml);
                    d.xml = File.Exists(p) ? File.ReadAllText(p) : null;
                }
                else d.xml = null;
                if (d.xml != null) d.SavedAt = DateTime.UtcNow.AddDays(-d.id % 50);
            }
            return new Store
            {
                Users = seed.users, Tags = seed.tags, Clients = seed.clients,
                Designs = seed.designs, Photos = seed.photos, Shares = seed.shares,
            };
        }

        public User UserById(int id) => Users.FirstOrDefault(u => u.id == id);
        public User UserByEmail(string email) => string.IsNullOrWhiteSpace(email) ? null
            : Users.FirstOrDefault(u => string.Equals(u.email, email.Trim(), StringComparison.OrdinalIgnoreCase));
        public Design DesignById(int id) => Designs.FirstOrDefault(d => d.id == id);
        public int NextClientId() => Clients.Count == 0 ? 1 : Clients.Max(c => c.id) + 1;
        public int NextDesignId() => Designs.Count == 0 ? 1 : Designs.Max(d => d.id) + 1;
        public int NextPhotoId() => Photos.Count == 0 ? 1 : Photos.Max(p => p.id) + 1;
        public int NextShareId() => Shares.Count == 0 ? 1 : Shares.Max(s => s.id) + 1;

        public string NewToken(int userId)
        {
            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            Tokens[token] = userId;
            return token;
        }

        /// <summary>Copies a design (and its uploaded back scan and picture) to a new id owned by ownerId.</summary>
        public Design CopyDesign(Design src, int ownerId, int clientId, string title)
        {
            var d = new Design
            {
                id = NextDesignId(), user_id = ownerId, client_id = clientId, title = title ?? src.title, desc = src.desc,
                is_template = 0, created_by = src.created_by, start_date = src.start_date, end_date = src.end_date, tag_id = src.tag_id,
                published = 1, xml = src.xml, back_scan = src.back_scan?.Copy(), Cart = src.Cart, SavedAt = DateTime.UtcNow,
            };
            Designs.Add(d);
            CopyFile("images/backscan/" + src.id + ".png", "images/backscan/" + d.id + ".png");
            CopyFile("images/designs/" + src.id + ".png", "images/designs/" + d.id + ".png");
            return d;
        }

        public void CopyFile(string from, string to)
        {
            if (Files.TryGetValue(from, out StoredFile f)) Files[to] = f; else Files.Remove(to);
        }

        public static string Today() => DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>Dates arrive as yyyy-M-d (the dashboard's format); they are kept as yyyy-MM-dd like a DATE column.</summary>
        public static string NormDate(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return "";
            string[] formats = { "yyyy-M-d", "yyyy-MM-dd", "d-M-yyyy", "dd-MM-yyyy", "yyyy/M/d" };
            return DateTime.TryParseExact(s.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d)
                ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : s.Trim();
        }
    }

    /// <summary>A tiny valid PNG made in code: 8-bit RGB, stored through zlib, with CRC32 per chunk.</summary>
    public static class Png
    {
        static byte[] blank;
        public static byte[] Blank => blank ??= Make(4, 4, 255, 255, 255);

        public static byte[] Make(int w, int h, byte r, byte g, byte b)
        {
            var raw = new MemoryStream();
            for (int y = 0; y < h; y++)
            {
                raw.WriteByte(0);   // filter: none
                for (int x = 0; x < w; x++) { raw.WriteByte(r); raw.WriteByte(g); raw.WriteByte(b); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, (uint)w); WriteBE(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = 2; ihdr[10] = 0; ihdr[11] = 0; ihdr[12] = 0;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4]; WriteBE(len, 0, (uint)data.Length); s.Write(len);
            byte[] td = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
            Buffer.BlockCopy(data, 0, td, 4, data.Length);
            s.Write(td);
            var crc = new byte[4]; WriteBE(crc, 0, Crc32(td)); s.Write(crc);
        }

        static void WriteBE(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

        static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte x in data)
            {
                c ^= x;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }

        public static string SniffType(byte[] b)
        {
            if (b != null && b.Length > 3 && b[0] == 0x89 && b[1] == 0x50) return "image/png";
            if (b != null && b.Length > 2 && b[0] == 0xFF && b[1] == 0xD8) return "image/jpeg";
            return "application/octet-stream";
        }
    }
}
