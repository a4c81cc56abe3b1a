// Stand-in (replacement) of the product's web API, written from the callers in src/.
// Dashboard: POST /API_demo/<name>.php with form fields, JSON replies shaped for JsonUtility (Login_API.RootObject,
// Client_Design_JSONData, DesignList_JsonData, DesignResponse_JSONData, TagList_JSON, ...).
// Planner: /webservice2/<name> with form or query fields, XML replies shaped for ApisXML.Response.
// Files: /images/** (uploads, else a blank PNG), /media/designxml/<id>.xml (saved design XML), /media/catalogue/*.obj|mtl
// (the catalogue's models; its images are blank PNGs), /media/** extras.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    /// <summary>
    /// Builds the server. Tests: var app = ApiApp.Build(new[]{"--urls","http://127.0.0.1:0"}); await app.StartAsync();
    /// then app.Urls.First() is the bound address. Options: --seed PATH (default seed.json beside the assembly),
    /// --catalogue PATH (catalogue XML for webservice2/index; default: the nearest StreamingAssets/index.xml above).
    /// </summary>
    public static class ApiApp
    {
        static readonly JsonSerializerOptions Jopt = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.Configure<FormOptions>(o =>
            {
                o.ValueLengthLimit = int.MaxValue;
                o.MultipartBodyLengthLimit = long.MaxValue;
                o.ValueCountLimit = 100000;
            });
            builder.Services.Configure<KestrelServerOptions>(o => o.Limits.MaxRequestBodySize = 512L * 1024 * 1024);

            string seedPath = builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
            Store store = Store.Load(seedPath);
            store.CataloguePath = builder.Configuration["catalogue"] ?? FindUp("StreamingAssets/index.xml");
            builder.Services.AddSingleton(store);

            WebApplication app = builder.Build();
            // The planner asks for serverIP + "/webservice2/index?..." (a double slash): collapse it before routing.
            app.Use((ctx, next) =>
            {
                string p = ctx.Request.Path.Value;
                if (p != null && p.Contains("//")) ctx.Request.Path = new PathString(Regex.Replace(p, "/{2,}", "/"));
                return next();
            });
            app.UseRouting();
            MapDashboard(app, store);
            MapPlanner(app, store);
            MapFiles(app, store);
            return app;
        }

        static string FindUp(string relative)
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string p = Path.Combine(dir.FullName, relative);
                    if (File.Exists(p)) return p;
                }
            }
            return null;
        }

        // ------------------------------------------------------------------ request and reply helpers

        sealed class Req
        {
            public HttpContext Ctx;
            public IFormCollection Form;
            public readonly List<(string Field, string FileName, byte[] Bytes)> Files = new List<(string, string, byte[])>();

            public static async Task<Req> Read(HttpContext ctx)
            {
                var r = new Req { Ctx = ctx };
                if (ctx.Request.HasFormContentType)
                {
                    r.Form = await ctx.Request.ReadFormAsync();
                    foreach (IFormFile f in r.Form.Files)
                    {
                        var ms = new MemoryStream();
                        await f.CopyToAsync(ms);
                        r.Files.Add((f.Name, f.FileName, ms.ToArray()));
                    }
                }
                return r;
            }

            /// <summary>A form field, else a query field; with repeated fields the last one wins (as PHP's $_POST).</summary>
            public string this[string key]
            {
                get
                {
                    if (Form != null && Form.TryGetValue(key, out var v) && v.Count > 0) return v[v.Count - 1];
                    var q = Ctx.Request.Query[key];
                    return q.Count > 0 ? q[q.Count - 1] : null;
                }
            }

            public bool Has(string key) => (Form != null && Form.ContainsKey(key)) || Ctx.Request.Query.ContainsKey(key);
            public int Int(string key, int def = 0) => ParseInt(this[key], def);
            public string Base => Ctx.Request.Scheme + "://" + Ctx.Request.Host + Ctx.Request.PathBase + "/";
            public (string Field, string FileName, byte[] Bytes) File(string field)
            {
                foreach (var f in Files) if (f.Field == field) return f;
                return Files.Count > 0 ? Files[0] : (null, null, null);
            }
        }

        static int ParseInt(string s, int def = 0) =>
            int.TryParse(s?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : def;

        static string F(float f) => f.ToString(CultureInfo.InvariantCulture);
        static string S(string s) => s ?? "";

        static IResult J(object o) => Results.Text(JsonSerializer.Serialize(o, Jopt), "application/json", Encoding.UTF8);
        static IResult Ok(object rows) => J(new Dictionary<string, object> { ["responseCode"] = "success", ["result"] = rows });
        static IResult Fail(string msg) => J(new Dictionary<string, object>
        {
            ["responseCode"] = "fail",
            ["result"] = new[] { new Dictionary<string, object> { ["_message"] = msg } },
        });
        static Dictionary<string, object> Row(params (string k, object v)[] kv)
        {
            var d = new Dictionary<string, object>();
            foreach (var (k, v) in kv) d[k] = v ?? "";
            return d;
        }

        static IResult X(XElement e) => Results.Text(e.ToString(SaveOptions.DisableFormatting), "text/xml", Encoding.UTF8);
        static XElement Resp(bool ok, string msg, params object[] more) =>
            new XElement("response", new XElement("result", ok ? "true" : "false"), new XElement("msg", msg), more);

        // ------------------------------------------------------------------ dashboard (API_demo/)

        delegate IResult Handler(Req r, Store s);
        delegate IResult AuthHandler(Req r, Store s, User u);

        static void Post(WebApplication app, Store s, string path, Handler h)
        {
            app.MapPost(path, async (HttpContext ctx) =>
            {
                Req r = await Req.Read(ctx);
                lock (s.Gate) return h(r, s);
            });
        }

        /// <summary>Every dashboard call but login and forgot_* must carry user_id and that user's API_token.</summary>
        static void Dash(WebApplication app, Store s, string name, AuthHandler h, Func<string, IResult> fail = null)
        {
            Post(app, s, "/API_demo/" + name, (r, st) => Session(r, st, out User u, fail) ?? h(r, st, u));
        }

        /// <summary>The refusal when the call carries no valid user_id and API_token, else null with the user.</summary>
        static IResult Session(Req r, Store st, out User u, Func<string, IResult> fail = null)
        {
            u = null;
            string uid = r["user_id"], token = r["API_token"];
            if (string.IsNullOrWhiteSpace(uid) || string.IsNullOrWhiteSpace(token))
                return (fail ?? Fail)("You are not logged in (user_id or API_token missing). Please log in again.");
            if (!st.Tokens.TryGetValue(token.Trim(), out int owner) || owner != ParseInt(uid, -1) || st.UserById(owner) == null)
                return (fail ?? Fail)("Your session is not valid or has expired. Please log in again.");
            u = st.UserById(owner);
            return null;
        }

        static Dictionary<string, object> ClientRow(Client c) => Row(
            ("_client_id", c.id.ToString()), ("_title", c.title), ("_firstname", c.firstname), ("_lastname", c.lastname),
            ("_landline_no", c.landline_no), ("_mobile_no", c.mobile_no), ("_start_date", c.start_date), ("_end_date", c.end_date),
            ("_parent_id", c.user_id.ToString()), ("_tag_id", c.tag_id), ("_ref_no", c.ref_no), ("_house_no", c.house_no),
            ("_street", c.street), ("_address2", c.address2), ("_city", c.city), ("_state", c.state),
            ("_postcode", c.postcode), ("_country", c.country));

        static Dictionary<string, object> DesignRow(Store s, Design d, string bas) => Row(
            ("_message", "Record found"), ("_client_owner_id", d.user_id.ToString()), ("_design_id", d.id.ToString()),
            ("_client_id", d.client_id.ToString()), ("_title", d.title), ("_desc", d.desc),
            ("_created_by", s.UserById(d.created_by)?.DisplayName ?? d.created_by.ToString()),
            ("_start_date", d.start_date), ("_end_date", d.end_date), ("_image", bas + "images/designs/" + d.id + ".png"),
            ("_tag_id", d.tag_id), ("_is_template", d.is_template));

        static Dictionary<string, object> DesignResult(string msg, int id) => Row(("_message", msg), ("_design_id", id));

        static Dictionary<string, object> ShareRow(Store s, Share sh)
        {
            Design d = s.DesignById(sh.design_id);
            User to = s.UserById(sh.to_user_id), from = s.UserById(sh.from_user_id);
            return Row(("_id", sh.id.ToString()), ("_design_id", sh.design_id.ToString()), ("_design_title", d?.title),
                ("_to_user_id", sh.to_user_id.ToString()), ("_to_username", to?.username), ("_add_date", sh.add_date),
                ("_to_email", to?.email), ("_from_email", from?.email));
        }

        static bool IsNewId(string s) => string.IsNullOrWhiteSpace(s) || s.Trim() == "-1" || s.Trim() == "0";

        static void MapDashboard(WebApplication app, Store store)
        {
            // ---- login / forgot (no token yet)
            Post(app, store, "/API_demo/login.php", (r, s) =>
            {
                string un = r["username"]?.Trim(), pw = r["password"];
                Dictionary<string, object> LoginFail(string m) => Row(("_message", m), ("_user_ID", ""), ("_API_token", ""));
                if (string.IsNullOrEmpty(un) || string.IsNullOrEmpty(pw))
                    return J(new Dictionary<string, object> { ["responseCode"] = "fail", ["result"] = new[] { LoginFail("Please enter your username and password.") } });
                User u = s.Users.FirstOrDefault(x => string.Equals(x.username, un, StringComparison.OrdinalIgnoreCase)
                                                  || string.Equals(x.email, un, StringComparison.OrdinalIgnoreCase));
                if (u == null || u.password != pw)
                    return J(new Dictionary<string, object> { ["responseCode"] = "fail", ["result"] = new[] { LoginFail("Invalid username or password.") } });
                return Ok(new[] { Row(("_message", "Login successful."), ("_user_ID", u.id.ToString()), ("_API_token", s.NewToken(u.id))) });
            });

            // result is an object {userForgotUsername} for both forgot_* endpoints (ForgotUsername_password_JsonData).
            IResult Forgot(Req r, Store s, bool password)
            {
                IResult Reply(string code, string msg) => J(new Dictionary<string, object>
                    { ["responseCode"] = code, ["result"] = new Dictionary<string, object> { ["userForgotUsername"] = msg } });
                string email = r["email"]?.Trim();
                if (string.IsNullOrEmpty(email)) return Reply("fail", "Please enter your e-mail address.");
                User u = s.UserByEmail(email);
                if (u == null) return Reply("fail", "No account is registered with the e-mail " + email + ".");
                // Both replies only report an e-mail: this stub sends none and changes no password
                // or account, so the reply text is the whole effect of the call.
                return password
                    ? Reply("success", "Instructions to reset your password have been sent to " + u.email + ".")
                    : Reply("success", "Your username is \"" + u.username + "\". A reminder has been sent to " + u.email + ".");
            }
            Post(app, store, "/API_demo/forgot_username.php", (r, s) => Forgot(r, s, false));
            Post(app, store, "/API_demo/forgot_password.php", (r, s) => Forgot(r, s, true));

            // ---- tags: the array key is tagList, not result
            Dash(app, store, "get_tags.php", (r, s, u) => J(new Dictionary<string, object>
            {
                ["responseCode"] = "success",
                ["tagList"] = s.Tags.Select(t => Row(("_id", t.id.ToString()), ("_title", t.title), ("_tag_type", t.type))).ToList(),
            }), m => J(new Dictionary<string, object>
            {
                ["responseCode"] = "fail", ["tagList"] = new object[0],
                ["result"] = new[] { Row(("_message", m)) },
            }));

            // ---- clients
            IResult ClientList(Store s, User u, int published) => Ok(s.Clients
                .Where(c => c.user_id == u.id && c.published == published)
                .OrderBy(c => S(c.lastname), StringComparer.OrdinalIgnoreCase).ThenBy(c => S(c.firstname), StringComparer.OrdinalIgnoreCase)
                .Select(ClientRow).ToList());
            Dash(app, store, "client_list.php", (r, s, u) => ClientList(s, u, 1));
            Dash(app, store, "client_deleted_list.php", (r, s, u) => ClientList(s, u, 0));

            Dash(app, store, "create_edit_client.php", (r, s, u) =>
            {
                string cid = r["client_id"];
                Client c;
                if (IsNewId(cid))
                {
                    c = new Client { id = s.NextClientId(), user_id = u.id, published = 1 };
                }
                else
                {
                    c = s.Clients.FirstOrDefault(x => x.id == ParseInt(cid, -1));
                    if (c == null || c.user_id != u.id) return Fail("Client " + cid + " was not found in your client list.");
                }
                if (string.IsNullOrWhiteSpace(r["firstname"]) || string.IsNullOrWhiteSpace(r["lastname"]))
                    return Fail("The client's first name and last name are required.");
                c.title = S(r["title"]).Trim(); c.firstname = r["firstname"].Trim(); c.lastname = r["lastname"].Trim();
                c.landline_no = S(r["landline_no"]); c.mobile_no = S(r["mobile_no"]);
                c.start_date = Store.NormDate(r["start_date"]); if (c.start_date == "") c.start_date = Store.Today();
                c.end_date = Store.NormDate(r["end_date"]);
                c.ref_no = S(r["ref_no"]); c.house_no = S(r["house_no"]); c.street = S(r["street"]); c.address2 = S(r["address2"]);
                c.city = S(r["city"]); c.state = S(r["state"]); c.country = S(r["country"]); c.postcode = S(r["postcode"]);
                c.tag_id = S(r["tag_id"]);
                bool added = !s.Clients.Contains(c);
                if (added) s.Clients.Add(c);
                return Ok(new[] { Row(("_client_id", c.id.ToString()), ("_message", added ? "Client created." : "Client updated.")) });
            });

            Dash(app, store, "delete_restore_client.php", (r, s, u) =>
            {
                if (!r.Has("client_id")) return Fail("No client was selected.");
                Client c = s.Clients.FirstOrDefault(x => x.id == r.Int("client_id", -1));
                if (c == null || c.user_id != u.id) return Fail("Client " + r["client_id"] + " was not found in your client list.");
                c.published = r["published"]?.Trim() == "1" ? 1 : 0;
                return Ok(new[] { Row(("_client_id", c.id.ToString()), ("_message", c.published == 1 ? "Client restored." : "Client deleted.")) });
            });

            // ---- designs
            IResult DesignList(Req r, Store s, User u, int published)
            {
                int cid = r.Int("client_id", 0);
                if (cid != 0 && !s.Clients.Any(c => c.id == cid && c.user_id == u.id))
                    return Fail("Client " + cid + " was not found in your client list.");
                var rows = s.Designs.Where(d => d.user_id == u.id && d.client_id == cid && d.published == published)
                    .OrderByDescending(d => d.id).Select(d => DesignRow(s, d, r.Base)).ToList();
                return rows.Count > 0 ? Ok(rows) : Fail(published == 1 ? "No designs found." : "No deleted designs found.");
            }
            Dash(app, store, "design_list.php", (r, s, u) => DesignList(r, s, u, 1));
            Dash(app, store, "design_deleted_list.php", (r, s, u) => DesignList(r, s, u, 0));

            Dash(app, store, "create_new_design.php", (r, s, u) =>
            {
                int cid = r.Int("client_id", 0);
                if (cid != 0 && !s.Clients.Any(c => c.id == cid && c.user_id == u.id))
                    return Fail("Client " + cid + " was not found in your client list.");
                if (string.IsNullOrWhiteSpace(r["title"])) return Fail("The design title is required.");
                Design d;
                string did = r["design_id"];
                if (IsNewId(did))
                    d = new Design { id = s.NextDesignId(), user_id = u.id, created_by = u.id, published = 1 };
                else
                {
                    d = s.DesignById(ParseInt(did, -1));
                    if (d == null || d.user_id != u.id) return Fail("Design " + did + " was not found in your designs.");
                }
                d.client_id = cid; d.title = r["title"].Trim(); d.desc = S(r["desc"]);
                d.is_template = r["is_template"]?.Trim() == "1" ? 1 : 0;
                d.start_date = Store.NormDate(r["start_date"]); if (d.start_date == "") d.start_date = Store.Today();
                d.end_date = Store.NormDate(r["end_date"]); d.tag_id = S(r["tag_id"]);
                bool added = !s.Designs.Contains(d);
                if (added) s.Designs.Add(d);
                return Ok(new[] { DesignResult(added ? "Design created." : "Design updated.", d.id) });
            });

            Dash(app, store, "delete_restore_design.php", (r, s, u) =>
            {
                Design d = s.DesignById(r.Int("design_id", -1));
                if (d == null || d.user_id != u.id) return Fail("Design " + r["design_id"] + " was not found in your designs.");
                d.published = r["published"]?.Trim() == "1" ? 1 : 0;
                return Ok(new[] { DesignResult(d.published == 1 ? "Design restored." : "Design deleted.", d.id) });
            });

            // Panel_assignadesign_UI shows result[0]._design_id as the message of a failure.
            Func<string, IResult> moveFail = m => J(new Dictionary<string, object>
                { ["responseCode"] = "fail", ["result"] = new[] { Row(("_design_id", m), ("_message", m)) } });
            Dash(app, store, "move_desgn.php", (r, s, u) =>
            {
                Design d = s.DesignById(r.Int("design_id", -1));
                if (d == null || d.user_id != u.id) return moveFail("Design " + r["design_id"] + " was not found in your designs.");
                int cid = r.Int("client_id", -1);
                if (cid != 0 && !s.Clients.Any(c => c.id == cid && c.user_id == u.id && c.published == 1))
                    return moveFail("Client " + r["client_id"] + " was not found in your client list.");
                d.client_id = cid;
                return Ok(new[] { Row(("_design_id", d.id.ToString()), ("_message", "Design moved.")) });
            }, moveFail);

            // ---- sharing
            Dash(app, store, "share_stop_sharing_design.php", (r, s, u) =>
            {
                int did = r.Int("design_id", -1);
                Design d = s.DesignById(did);
                string email = r["email"]?.Trim();
                User target = s.UserByEmail(email);
                string status = r["status"]?.Trim();
                if (status == "1")
                {
                    if (d == null || d.user_id != u.id) return Fail("Design " + r["design_id"] + " was not found in your designs.");
                    if (string.IsNullOrEmpty(email)) return Fail("Please enter the e-mail address of the user to share with.");
                    if (target == null) return Fail("No user is registered with the e-mail " + email + ".");
                    if (target.id == u.id) return Fail("You cannot share a design with yourself.");
                    Share sh = s.Shares.FirstOrDefault(x => x.active == 1 && x.design_id == did && x.from_user_id == u.id && x.to_user_id == target.id);
                    string msg = "The design is already shared with " + target.username + ".";
                    if (sh == null)
                    {
                        sh = new Share { id = s.NextShareId(), design_id = did, from_user_id = u.id, to_user_id = target.id, add_date = Store.Today(), active = 1 };
                        s.Shares.Add(sh);
                        msg = "Design shared with " + target.username + ".";
                    }
                    return Ok(new[] { Row(("_message", msg), ("_plan_id", did.ToString()), ("_to_user_id", target.id.ToString())) });
                }
                if (status == "0")
                {
                    Share sh = s.Shares.FirstOrDefault(x => x.active == 1 && x.design_id == did &&
                        ((x.from_user_id == u.id && target != null && x.to_user_id == target.id) || x.to_user_id == u.id));
                    if (sh == null) return Fail("Design " + did + " is not shared with " + (string.IsNullOrEmpty(email) ? "that user" : email) + ".");
                    sh.active = 0;
                    return Ok(new[] { Row(("_message", "Sharing stopped."), ("_plan_id", did.ToString()), ("_to_user_id", sh.to_user_id.ToString())) });
                }
                return Fail("Unknown sharing status \"" + status + "\" (1 shares, 0 stops sharing).");
            });

            Dash(app, store, "shared_design_list.php", (r, s, u) =>
                Ok(s.Shares.Where(x => x.active == 1 && x.from_user_id == u.id && s.DesignById(x.design_id) != null)
                    .OrderByDescending(x => x.id).Select(x => ShareRow(s, x)).ToList()));
            Dash(app, store, "shared_design_list_with_me.php", (r, s, u) =>
                Ok(s.Shares.Where(x => x.active == 1 && x.to_user_id == u.id && s.DesignById(x.design_id) != null)
                    .OrderByDescending(x => x.id).Select(x => ShareRow(s, x)).ToList()));

            Dash(app, store, "import_design.php", (r, s, u) =>
            {
                int did = r.Int("design_id", -1);
                Design d = s.DesignById(did);
                if (d == null || !s.Shares.Any(x => x.active == 1 && x.design_id == did && x.to_user_id == u.id))
                    return Fail("Design " + r["design_id"] + " is not shared with you.");
                Design copy = s.CopyDesign(d, u.id, 0, d.title);
                return Ok(new[] { DesignResult("Design imported as design " + copy.id + ".", copy.id) });
            });

            // ---- photos
            Dash(app, store, "photo_list.php", (r, s, u) =>
            {
                int cid = r.Int("client_id", 0);
                var rows = s.Photos.Where(p => p.user_id == u.id && p.client_id == cid && p.published == 1).OrderByDescending(p => p.id)
                    .Select(p => Row(("_message", "Record found"), ("_id", p.id.ToString()), ("_title", p.title), ("_description", p.description),
                        ("_add_date", p.add_date), ("_image", r.Base + "images/photos/" + p.id + ".png"))).ToList();
                return rows.Count > 0 ? Ok(rows) : Fail("No photos found.");
            });

            Dash(app, store, "edit_photo_list.php", (r, s, u) =>
            {
                Photo p = s.Photos.FirstOrDefault(x => x.id == r.Int("photo_id", -1) && x.published == 1);
                if (p == null || p.user_id != u.id) return Fail("Photo " + r["photo_id"] + " was not found in your photos.");
                if (string.IsNullOrWhiteSpace(r["title"])) return Fail("The photo title is required.");
                p.title = r["title"].Trim(); p.description = S(r["description"]);
                return Ok(new[] { Row(("_message", "Photo updated."), ("_photo_id", p.id.ToString())) });
            });

            Dash(app, store, "delete_photo.php", (r, s, u) =>
            {
                Photo p = s.Photos.FirstOrDefault(x => x.id == r.Int("photo_id", -1) && x.published == 1);
                if (p == null || p.user_id != u.id) return Fail("Photo " + r["photo_id"] + " was not found in your photos.");
                p.published = 0;
                return Ok(new[] { Row(("_photo_id", p.id.ToString()), ("_message", "Photo deleted.")) });
            });

            // ---- templates
            Dash(app, store, "templete_list.php", (r, s, u) =>
                Ok(s.Designs.Where(d => d.user_id == u.id && d.is_template == 1 && d.published == 1).OrderByDescending(d => d.id)
                    .Select(d => Row(("_id", d.id.ToString()), ("_title", d.title), ("_design_creator_id", d.created_by.ToString()),
                        ("_design_creator", s.UserById(d.created_by)?.DisplayName), ("_start_date", d.start_date),
                        ("_image", r.Base + "images/designs/" + d.id + ".png"), ("_tag_id", d.tag_id))).ToList()));

            // LoadTemplate_UI posts design_id (the new design) and template_design_id, without user_id or token, and only
            // tests the body with Contains("success") / Contains("fail"): fail messages never say "success" and back.
            // A double-click on a template row posts _design_id (the template), user_id and API_token, and opens that
            // template's plan: it succeeds when the template is the user's and has a plan.
            Post(app, store, "/API_demo/new_design_templete.php", (r, s) =>
            {
                if (r.Has("_design_id"))
                {
                    IResult refused = Session(r, s, out User u);
                    if (refused != null) return refused;
                    Design own = s.DesignById(r.Int("_design_id", -1));
                    if (own == null || own.user_id != u.id || own.xml == null) return Fail("There is no plan saved under that template.");
                    return Ok(new[] { DesignResult("The template's plan is opened.", own.id) });
                }
                if (!r.Has("design_id") || !r.Has("template_design_id"))
                    return Fail("Both design_id (the new design) and template_design_id are needed.");
                Design target = s.DesignById(r.Int("design_id", -1));
                Design tpl = s.DesignById(r.Int("template_design_id", -1));
                if (tpl == null || tpl.xml == null)
                    return Fail("There is no plan saved under that template.");
                if (target == null) return Fail("Design " + r["design_id"] + " was not found.");
                if (target.user_id != tpl.user_id) return Fail("The template belongs to another user.");
                if (r.Has("user_id") && r.Has("API_token") &&
                    (!s.Tokens.TryGetValue(r["API_token"].Trim(), out int owner) || owner != r.Int("user_id", -1) || owner != target.user_id))
                    return Fail("Your session is not valid or has expired. Please log in again.");
                target.xml = tpl.xml;
                target.SavedAt = DateTime.UtcNow;
                if (tpl.back_scan != null) { target.back_scan = tpl.back_scan.Copy(); s.CopyFile("images/backscan/" + tpl.id + ".png", "images/backscan/" + target.id + ".png"); }
                return Ok(new[] { DesignResult("The template's plan was copied to design " + target.id + ".", target.id) });
            });

            // ---- upload a plan image: multipart, binary part image_name, fields API_token and user_id; the query
            // string carries user_id, design_id, image_name, format, width and height (the image's pixels).
            Dash(app, store, "backing_scan.php", (r, s, u) =>
            {
                Design d = s.DesignById(r.Int("design_id", -1));
                if (d == null || d.user_id != u.id) return Fail("Design " + r["design_id"] + " was not found in your designs.");
                var file = r.File("image_name");
                if (file.Bytes == null || file.Bytes.Length == 0) return Fail("No plan image was uploaded.");
                SetBackScan(s, d, file.Bytes, r["image_name"] ?? file.FileName, r["format"], r.Int("width"), r.Int("height"));
                return Ok(new[] { DesignResult("The plan image was saved as the back scan of design " + d.id + ".", d.id) });
            });
        }

        /// <summary>
        /// The planner scales the back scan by width/height metres ×0.4 (LoadScene.CreateBackScanning); the uploads send the
        /// image's pixel size, so the stand-in keeps 1 px = 1 cm (a 1000×800 image is a 10 m × 8 m plan).
        /// </summary>
        static void SetBackScan(Store s, Design d, byte[] bytes, string name, string format, int widthPx, int heightPx)
        {
            s.Files["images/backscan/" + d.id + ".png"] = new StoredFile { Bytes = bytes, ContentType = Png.SniffType(bytes) };
            bool imperial = string.Equals(format, "imperial", StringComparison.OrdinalIgnoreCase);
            d.back_scan = new BackScan
            {
                width = widthPx > 0 ? widthPx / 100f : 10, height = heightPx > 0 ? heightPx / 100f : 10,
                format = imperial ? "imperial" : (string.IsNullOrEmpty(format) ? "Metric" : format), image_name = name, rotation = 0,
            };
            if (imperial) { d.back_scan.width = widthPx > 0 ? widthPx / 30.48f : 30; d.back_scan.height = heightPx > 0 ? heightPx / 30.48f : 30; }
        }

        // ------------------------------------------------------------------ planner (webservice2/)

        static XElement DesignXml(Design d, string bas) => new XElement("design",
            new XElement("design_id", d.id), new XElement("title", S(d.title)), new XElement("desc", S(d.desc)),
            // A design never saved has no xml_path element: LoadScene then skips the XML load (xml_path stays null).
            d.xml != null ? new XElement("xml_path", bas + "media/designxml/" + d.id + ".xml") : null,
            new XElement("image_path", bas + "images/designs/" + d.id + ".png"));

        static bool ValidXml(string xml, string root)
        {
            try { return XDocument.Parse(xml).Root?.Name.LocalName == root; }
            catch (System.Xml.XmlException) { return false; }
        }

        static void Any(WebApplication app, Store s, string path, Handler h)
        {
            app.MapMethods(path, new[] { "GET", "POST" }, async (HttpContext ctx) =>
            {
                Req r = await Req.Read(ctx);
                lock (s.Gate) return h(r, s);
            });
        }

        static void MapPlanner(WebApplication app, Store store)
        {
            const string W = "/webservice2/";

            Any(app, store, W + "getcurrentdesign/design_id/{id}/user_id/{uid}", (r, s) =>
            {
                int id = ParseInt(r.Ctx.Request.RouteValues["id"]?.ToString(), -1);
                int uid = ParseInt(r.Ctx.Request.RouteValues["uid"]?.ToString(), -1);
                Design d = s.DesignById(id);
                if (d == null || (d.user_id != uid && !s.Shares.Any(x => x.active == 1 && x.design_id == id && x.to_user_id == uid)))
                    return X(Resp(false, "Design " + id + " was not found for user " + uid + "."));
                BackScan b = d.back_scan;
                return X(Resp(true, "Design found.",
                    new XElement("designs", DesignXml(d, r.Base)),
                    b == null ? null : new XElement("back_scan",
                        new XElement("backscan_image", r.Base + "images/backscan/" + d.id + ".png"),
                        new XElement("height", F(b.height)), new XElement("width", F(b.width)),
                        new XElement("height_inch", F(b.height_inch)), new XElement("width_inch", F(b.width_inch)),
                        new XElement("format", S(b.format)), new XElement("rotation", F(b.rotation))),
                    new XElement("user_id", d.user_id), new XElement("design_id", d.id)));
            });

            Any(app, store, W + "GetLastSavedDesigns", (r, s) =>
            {
                User u = s.UserById(r.Int("user_id", -1));
                if (u == null) return X(Resp(false, "User " + r["user_id"] + " was not found."));
                var list = s.Designs.Where(d => d.user_id == u.id && d.published == 1)
                    .OrderByDescending(d => d.SavedAt).ThenByDescending(d => d.id).ToList();
                return X(Resp(true, list.Count + " designs.", new XElement("designs", list.Select(d => DesignXml(d, r.Base))),
                    new XElement("user_id", u.id)));
            });

            // SaveScene.SaveApi: fields xml and design_id (LoadScene.currentId).
            Any(app, store, W + "saveplan", (r, s) =>
            {
                Design d = s.DesignById(r.Int("design_id", -1));
                if (d == null) return X(Resp(false, "Design " + r["design_id"] + " was not found."));
                string xml = r["xml"];
                if (string.IsNullOrWhiteSpace(xml) || !ValidXml(xml, "save")) return X(Resp(false, "The design XML is missing or not valid."));
                d.xml = xml; d.SavedAt = DateTime.UtcNow;
                return X(Resp(true, "Design saved successfully.", new XElement("design_id", d.id)));
            });

            // SaveScene.SaveAsApi: fields preDesignId, title, xml, user_id; reads result and new_design_id (an int).
            Any(app, store, W + "saveplanas", (r, s) =>
            {
                Design pre = s.DesignById(r.Int("preDesignId", -1));
                User u = s.UserById(r.Int("user_id", -1)) ?? (pre != null ? s.UserById(pre.user_id) : null);
                if (u == null) return X(Resp(false, "User " + r["user_id"] + " was not found."));
                string xml = r["xml"];
                if (string.IsNullOrWhiteSpace(xml) || !ValidXml(xml, "save")) return X(Resp(false, "The design XML is missing or not valid."));
                string title = string.IsNullOrWhiteSpace(r["title"]) ? "Untitled design" : r["title"].Trim();
                Design d;
                if (pre != null) d = s.CopyDesign(pre, u.id, pre.user_id == u.id ? pre.client_id : 0, title);
                else
                {
                    d = new Design { id = s.NextDesignId(), user_id = u.id, created_by = u.id, title = title, desc = "", start_date = Store.Today(), end_date = "", tag_id = "", published = 1 };
                    s.Designs.Add(d);
                }
                d.created_by = u.id; d.xml = xml; d.SavedAt = DateTime.UtcNow;
                return X(Resp(true, "Design saved as \"" + title + "\".", new XElement("new_design_id", d.id), new XElement("design_id", d.id)));
            });

            // ShoppingCart: field xml (a <shopping_cart> with design_id) and user_id.
            IResult Cart(Req r, Store s, bool print)
            {
                string xml = r["xml"];
                XDocument doc;
                try { doc = XDocument.Parse(xml ?? ""); }
                catch (System.Xml.XmlException) { return X(Resp(false, "The cart XML is missing or not valid.")); }
                Design d = s.DesignById(ParseInt(doc.Root?.Element("design_id")?.Value, -1));
                if (d == null) return X(Resp(false, "The cart's design was not found."));
                d.Cart = xml;
                int items = doc.Descendants("product").Count();
                return X(Resp(true, print ? "The cart is ready to print." : "Cart saved.",
                    print ? new XElement("pdfurl", r.Base + "media/cart/" + d.id + ".html") : null,
                    new XElement("design_id", d.id), new XElement("item_count", items)));
            }
            Any(app, store, W + "savecart", (r, s) => Cart(r, s, false));
            Any(app, store, W + "printcart", (r, s) => Cart(r, s, true));

            // clicker.CallSaveSnapshotApi: title, design_id, file (PNG) -> becomes the design's picture.
            Any(app, store, W + "savesnapshot", (r, s) =>
            {
                Design d = s.DesignById(r.Int("design_id", -1));
                var f = r.File("file");
                if (d == null) return X(Resp(false, "Design " + r["design_id"] + " was not found."));
                if (f.Bytes == null || f.Bytes.Length == 0) return X(Resp(false, "No snapshot image was sent."));
                s.Files["images/designs/" + d.id + ".png"] = new StoredFile { Bytes = f.Bytes, ContentType = Png.SniffType(f.Bytes) };
                return X(Resp(true, "Snapshot saved.", new XElement("url", r.Base + "images/designs/" + d.id + ".png")));
            });

            Any(app, store, W + "ShareSnapshotByMail", (r, s) =>
            {
                string email = r["email"]?.Trim();
                if (string.IsNullOrEmpty(email) || !email.Contains('@')) return X(Resp(false, "Please enter a valid e-mail address."));
                // No mail leaves this stub: any address containing an @ gets a success reply
                // naming it, and no snapshot image is read or kept.
                return X(Resp(true, "The snapshot has been sent to " + email + " as " + (r["sendas"] ?? "image") + ".", new XElement("mail", email)));
            });

            // clicker.ShareDesignSelvitoUser: design_id, email, user_id; an unknown e-mail gives result false and <mail>.
            Any(app, store, W + "sharedesign", (r, s) =>
            {
                int did = r.Int("design_id", -1);
                Design d = s.DesignById(did);
                string email = (r["email"] ?? r["user_email"])?.Trim();
                if (d == null) return X(Resp(false, "Design " + did + " was not found."));
                User target = s.UserByEmail(email);
                if (target == null) return X(Resp(false, "User not found.", new XElement("mail", S(email))));
                if (target.id == d.user_id) return X(Resp(false, "You cannot share a design with yourself."));
                if (!s.Shares.Any(x => x.active == 1 && x.design_id == did && x.to_user_id == target.id))
                    s.Shares.Add(new Share { id = s.NextShareId(), design_id = did, from_user_id = d.user_id, to_user_id = target.id, add_date = Store.Today(), active = 1 });
                return X(Resp(true, "Design shared with " + target.username + ".", new XElement("design_id", did)));
            });

            Any(app, store, W + "SendMailToInvite", (r, s) =>
            {
                string email = r["email"]?.Trim();
                if (string.IsNullOrEmpty(email) || !email.Contains('@')) return X(Resp(false, "Please enter a valid e-mail address."));
                // The invitation is only reported in the reply: this stub sends nothing and stores
                // nothing for the address.
                return X(Resp(true, "An invitation has been sent to " + email + ".", new XElement("mail", email)));
            });

            IResult Fav(Req r, Store s, bool add)
            {
                int uid = r.Int("user_id", -1), pid = r.Int("product_id", -1);
                if (s.UserById(uid) == null) return X(Resp(false, "User " + r["user_id"] + " was not found."));
                if (pid < 0) return X(Resp(false, "No product was given."));
                if (!s.Favourites.TryGetValue(uid, out var set)) s.Favourites[uid] = set = new HashSet<int>();
                if (add) set.Add(pid); else set.Remove(pid);
                return X(Resp(true, add ? "Product added to your favourites." : "Product removed from your favourites."));
            }
            Any(app, store, W + "addtofev", (r, s) => Fav(r, s, true));
            Any(app, store, W + "removefromfev", (r, s) => Fav(r, s, false));

            // webservice2/index: the catalogue (?user_id=N, zipped with &z), favourites (callback=getFavourites) and the
            // file browser's uploads (callback=uploadPlan / uploadPhoto / uploadLogo, file part "file").
            Any(app, store, W + "index", (r, s) =>
            {
                string cb = r["callback"];
                int uid = r.Int("user_id", -1);
                if (cb == "getFavourites")
                {
                    var ids = s.Favourites.TryGetValue(uid, out var set) ? set : new HashSet<int>();
                    var products = new List<XElement>();
                    XDocument cat = Catalogue(s, uid, r.Base);
                    foreach (int id in ids)
                    {
                        XElement p = cat.Descendants("product").FirstOrDefault(e => ParseInt(e.Element("id")?.Value, -2) == id);
                        if (p != null) products.Add(new XElement(p));
                    }
                    return X(new XElement("Favourites", products));
                }
                if (cb == "uploadPlan" || cb == "uploadPhoto" || cb == "uploadLogo")
                {
                    var f = r.File("file");
                    if (f.Bytes == null || f.Bytes.Length == 0) return X(Resp(false, "No file was uploaded."));
                    if (cb == "uploadPlan")
                    {
                        Design d = s.DesignById(r.Int("design_id", -1));
                        if (d == null) return X(Resp(false, "Design " + r["design_id"] + " was not found."));
                        SetBackScan(s, d, f.Bytes, f.FileName, "Metric", r.Int("width"), r.Int("height"));
                        return X(Resp(true, "Plan uploaded.", new XElement("url", r.Base + "images/backscan/" + d.id + ".png"), new XElement("design_id", d.id)));
                    }
                    if (s.UserById(uid) == null) return X(Resp(false, "User " + r["user_id"] + " was not found."));
                    if (cb == "uploadPhoto")
                    {
                        var p = new Photo { id = s.NextPhotoId(), user_id = uid, client_id = 0, title = Path.GetFileNameWithoutExtension(f.FileName ?? "photo"), description = "", add_date = Store.Today(), published = 1 };
                        s.Photos.Add(p);
                        s.Files["images/photos/" + p.id + ".png"] = new StoredFile { Bytes = f.Bytes, ContentType = Png.SniffType(f.Bytes) };
                        return X(Resp(true, "Photo uploaded.", new XElement("url", r.Base + "images/photos/" + p.id + ".png")));
                    }
                    s.Files["images/logos/" + uid + ".png"] = new StoredFile { Bytes = f.Bytes, ContentType = Png.SniffType(f.Bytes) };
                    return X(Resp(true, "Logo uploaded.", new XElement("url", r.Base + "images/logos/" + uid + ".png")));
                }
                string text = Catalogue(s, uid, r.Base).ToString(SaveOptions.DisableFormatting);
                if (r.Has("z"))
                {
                    var ms = new MemoryStream();
                    using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    using (var w = new StreamWriter(zip.CreateEntry("index.xml").Open(), new UTF8Encoding(false)))
                        w.Write(text);
                    return Results.Bytes(ms.ToArray(), "application/zip", "index.zip");
                }
                return Results.Text(text, "text/xml", Encoding.UTF8);
            });

            // clicker.PrintToFileApi: file (PNG), xml (print settings), user_id, plan_id; reads result, msg and pdfurl.
            Any(app, store, W + "printimage", (r, s) =>
            {
                var f = r.File("file");
                if (f.Bytes == null || f.Bytes.Length == 0) return X(Resp(false, "No print image was sent."));
                string key = "media/print/" + r.Int("plan_id", 0) + "-" + DateTime.UtcNow.Ticks + ".png";
                s.Files[key] = new StoredFile { Bytes = f.Bytes, ContentType = Png.SniffType(f.Bytes) };
                // The pdfurl links straight to the uploaded image under media/print: no PDF is
                // made, and the print settings in the xml field are not read.
                return X(Resp(true, "Your print is ready.", new XElement("pdfurl", r.Base + key)));
            });

            // IPADApp (dead) logs in against webservice2/loginxml with username and password.
            Any(app, store, W + "loginxml", (r, s) =>
            {
                User u = s.Users.FirstOrDefault(x => string.Equals(x.username, r["username"]?.Trim(), StringComparison.OrdinalIgnoreCase));
                return u != null && u.password == r["password"]
                    ? X(Resp(true, "Login successful.", new XElement("user_id", u.id)))
                    : X(Resp(false, "Invalid username or password."));
            });
        }

        /// <summary>The catalogue: the file found at start (StreamingAssets/index.xml), else an empty one.</summary>
        static XDocument Catalogue(Store s, int uid, string bas)
        {
            if (s.CataloguePath != null && File.Exists(s.CataloguePath))
            {
                try { return XDocument.Parse(Rebase(File.ReadAllText(s.CataloguePath), bas)); }
                catch (System.Xml.XmlException) { }
            }
            return new XDocument(new XElement("response", new XElement("user_id", Math.Max(uid, 0)), new XElement("result", "true"),
                new XElement("msg", "Catalogue"), new XElement("categories")));
        }

        // ------------------------------------------------------------------ files

        /// <summary>The catalogue's files (catalogue/ beside the assembly: OBJ, MTL, the mask product's favIndex.xml)
        /// name the default address; a server on another address answers with its own.</summary>
        const string DefaultBase = "http://127.0.0.1:5080/";
        static readonly string CatalogueDir = Path.Combine(AppContext.BaseDirectory, "catalogue");
        static string Rebase(string text, string bas) => bas == DefaultBase ? text : text.Replace(DefaultBase, bas);

        static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg", ".gif", ".bmp" };

        static void MapFiles(WebApplication app, Store store)
        {
            app.MapGet("/", () => Results.Text("Planner web API stand-in. Dashboard: POST /API_demo/*.php; planner: /webservice2/*.\n", "text/plain"));

            // Uploaded images by path, else a blank 4x4 PNG (design pictures, photos, back scans, logos, thumbnails).
            app.MapGet("/images/{**path}", (string path) =>
            {
                lock (store.Gate)
                    if (store.Files.TryGetValue("images/" + path, out StoredFile f)) return Results.Bytes(f.Bytes, f.ContentType);
                return Results.Bytes(Png.Blank, "image/png");
            });

            app.MapGet("/media/{**path}", (HttpContext ctx, string path) =>
            {
                string bas = ctx.Request.Scheme + "://" + ctx.Request.Host + ctx.Request.PathBase + "/";
                lock (store.Gate)
                {
                    if (store.Files.TryGetValue("media/" + path, out StoredFile f)) return Results.Bytes(f.Bytes, f.ContentType);
                    Match m = Regex.Match(path, @"^designxml/(\d+)\.xml$", RegexOptions.IgnoreCase);
                    if (m.Success)
                    {
                        Design d = store.DesignById(ParseInt(m.Groups[1].Value, -1));
                        // XmlSerializer over a StringWriter declares utf-16; the bytes sent are UTF-8, so the declaration says so.
                        return d?.xml != null ? Results.Text(Regex.Replace(d.xml, @"^(\s*<\?xml[^>]*encoding=[""'])utf-16", "$1utf-8", RegexOptions.IgnoreCase), "text/xml", Encoding.UTF8) : Results.NotFound();
                    }
                    m = Regex.Match(path, @"^cart/(\d+)\.html$", RegexOptions.IgnoreCase);
                    if (m.Success)
                    {
                        Design d = store.DesignById(ParseInt(m.Groups[1].Value, -1));
                        return d?.Cart != null ? Results.Text(CartHtml(d), "text/html", Encoding.UTF8) : Results.NotFound();
                    }
                    // media/catalogue/<name>.obj|.mtl: the products' models (their textures and thumbnails are blank PNGs below).
                    m = Regex.Match(path, @"^catalogue/([\w\-]+\.(obj|mtl))$", RegexOptions.IgnoreCase);
                    if (m.Success && File.Exists(Path.Combine(CatalogueDir, m.Groups[1].Value)))
                        return Results.Text(File.ReadAllText(Path.Combine(CatalogueDir, m.Groups[1].Value)), "text/plain", Encoding.UTF8);
                    // The mask product (the last <product> is taken) is read from media/player/Raw/asset_bundles/webgl/favIndex.xml.
                    string maskFile = Path.Combine(CatalogueDir, "favIndex.xml");
                    if (path.EndsWith("favIndex.xml", StringComparison.OrdinalIgnoreCase))
                        return File.Exists(maskFile) ? Results.Text(Rebase(File.ReadAllText(maskFile), bas), "text/xml", Encoding.UTF8) : X(new XElement("Favourites"));
                    // In this stub, any other image path under media gets the same blank PNG,
                    // including a product's texture or thumbnail, not the product's own picture.
                    if (ImageExt.Any(e => path.EndsWith(e, StringComparison.OrdinalIgnoreCase))) return Results.Bytes(Png.Blank, "image/png");
                    // Asset bundles (media/player/Raw/asset_bundles/..., media/product/asset_bundles/...): placeholder bytes.
                    if (path.Contains("asset_bundles/", StringComparison.OrdinalIgnoreCase))
                        return Results.Bytes(Encoding.ASCII.GetBytes("UnityFS asset bundle stand-in: " + path), "application/octet-stream");
                    return Results.NotFound();
                }
            });

            // clicker.save (Facebook share) uploads the screenshot here; the feed link points at media/player/test/<name>.
            app.MapPost("/images/design_image/save_player_data.php", async (HttpContext ctx) =>
            {
                Req r = await Req.Read(ctx);
                var f = r.File("file");
                if (f.Bytes == null) return Results.Text("fail: no file", "text/plain");
                string name = Path.GetFileName(f.FileName ?? "upload.png");
                lock (store.Gate)
                {
                    var sf = new StoredFile { Bytes = f.Bytes, ContentType = Png.SniffType(f.Bytes) };
                    store.Files["media/player/test/" + name] = sf;
                    store.Files["images/design_image/" + name] = sf;
                }
                return Results.Text("success", "text/plain");
            });
            app.MapPost("/media/player/index.html", () => Results.Text("<html><body>ok</body></html>", "text/html"));
            app.MapPost("/media/player/saveImage.php", async (HttpContext ctx) =>
            {
                Req r = await Req.Read(ctx);
                var f = r.File("file");
                if (f.Bytes != null) lock (store.Gate) store.Files["media/player/test/" + Path.GetFileName(f.FileName ?? "print.png")] = new StoredFile { Bytes = f.Bytes, ContentType = Png.SniffType(f.Bytes) };
                return Results.Text("success", "text/plain");
            });
        }

        static string CartHtml(Design d)
        {
            var sb = new StringBuilder();
            sb.Append("<html><head><title>Cart of ").Append(System.Net.WebUtility.HtmlEncode(d.title)).Append("</title></head><body>");
            sb.Append("<h1>").Append(System.Net.WebUtility.HtmlEncode(d.title)).Append("</h1>");
            try
            {
                XElement root = XDocument.Parse(d.Cart).Root;
                string cur = root.Element("currency")?.Value ?? "";
                foreach (XElement room in root.Descendants("room"))
                {
                    sb.Append("<h2>").Append(System.Net.WebUtility.HtmlEncode(room.Element("name")?.Value)).Append("</h2><table>");
                    foreach (XElement p in room.Descendants("product"))
                        sb.Append("<tr><td>").Append(System.Net.WebUtility.HtmlEncode(p.Element("title")?.Value)).Append("</td><td>")
                          .Append(p.Element("qty")?.Value).Append("</td><td>").Append(cur).Append(p.Element("price_total")?.Value).Append("</td></tr>");
                    sb.Append("</table><p>Room total: ").Append(cur).Append(room.Element("total")?.Value).Append("</p>");
                }
                sb.Append("<p><b>Total: ").Append(cur).Append(root.Element("cart_total")?.Value).Append("</b></p>");
            }
            catch (System.Xml.XmlException) { sb.Append("<p>The cart could not be read.</p>"); }
            return sb.Append("</body></html>").ToString();
        }
    }
}
