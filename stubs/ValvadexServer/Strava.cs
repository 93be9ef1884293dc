// Stand-in for Strava (www.strava.com, not reachable here), kept apart from the Valvadex routes: the OAuth routes the
// app's StravaOAuthClient calls (authorize, token, deauthorize) and the activity and upload routes the SDK's
// StravaManager calls, written from those callers. Codes, grants, uploads and activities are kept in memory; each stored
// activity is printed on the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ValvadexServer
{
    public static class Strava
    {
        private const string Processing = "Your activity is still being processed.";
        private const long TokenLifeSeconds = 6 * 3600;

        // The application registered with this Strava: the app's placeholder client id and its secret.
        private static readonly Dictionary<string, string> Clients = new Dictionary<string, string> { ["STRAVA_CLIENT_ID"] = "STRAVA_CLIENT_SECRET" };

        private class Grant
        {
            public string ClientId;
            public string AccessToken;
            public string RefreshToken;
            public long ExpiresAt;
        }

        private class Upload
        {
            public long Id;
            public string Status = Processing;
            public string Error;
            public long? ActivityId;
        }

        public static void Map(WebApplication app)
        {
            var gate = new object();
            var codes = new Dictionary<string, string>();
            var grants = new List<Grant>();
            var uploads = new Dictionary<long, Upload>();
            var activities = new Dictionary<long, Dictionary<string, object>>();

            // The athlete approves at once: back to the app's redirect_uri with a fresh code for this client.
            app.MapGet("/oauth/mobile/authorize", async (HttpContext ctx, string client_id, string redirect_uri, string response_type, string scope) =>
            {
                // Only the client id and response_type are checked here, while Strava also refuses
                // a redirect_uri that is not under the callback domain registered for the
                // application.
                if (client_id == null || !Clients.ContainsKey(client_id) || redirect_uri == null || response_type != "code")
                {
                    await Fail(ctx, 400, "Bad Request", "client_id, redirect_uri or response_type");
                    return;
                }
                var code = NewToken();
                Program.Locked(gate, () => codes[code] = client_id);
                // No consent page is shown, and the redirect carries whatever scope was asked for,
                // or read if none was given; Strava lets the athlete approve or decline, and sends
                // back only the scopes accepted or an access_denied error.
                ctx.Response.Redirect(redirect_uri + (redirect_uri.Contains('?') ? "&" : "?") + "code=" + code + "&scope=" + Uri.EscapeDataString(scope ?? "read"));
            });

            // A code is exchanged once, by the client it was issued to; a refresh token gives a new access token.
            app.MapPost("/oauth/token", async ctx =>
            {
                var form = await ctx.Request.ReadFormAsync();
                string clientId = form["client_id"], code = form["code"], refreshToken = form["refresh_token"];
                var answer = Program.Locked(gate, () =>
                {
                    Grant grant = null;
                    if (clientId != null && Clients.TryGetValue(clientId, out var secret) && secret == form["client_secret"])
                    {
                        if (form["grant_type"] == "authorization_code" && code != null && codes.Remove(code, out var issuedTo) && issuedTo == clientId)
                        {
                            grants.Add(grant = new Grant { ClientId = clientId, RefreshToken = NewToken() });
                        }
                        else if (form["grant_type"] == "refresh_token")
                        {
                            grant = grants.FirstOrDefault(g => g.ClientId == clientId && g.RefreshToken == refreshToken);
                        }
                    }
                    if (grant == null)
                    {
                        return null;
                    }
                    grant.AccessToken = NewToken();
                    grant.ExpiresAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + TokenLifeSeconds;
                    return new Dictionary<string, object>
                    {
                        ["token_type"] = "Bearer", ["access_token"] = grant.AccessToken, ["refresh_token"] = grant.RefreshToken,
                        ["expires_at"] = grant.ExpiresAt, ["expires_in"] = TokenLifeSeconds
                    };
                });
                await (answer == null ? Fail(ctx, 400, "Bad Request", "client, code or refresh_token") : Program.Json(ctx, answer));
            });

            app.MapPost("/oauth/deauthorize", async ctx =>
            {
                var form = await ctx.Request.ReadFormAsync();
                string accessToken = form["access_token"];
                if (!Program.Locked(gate, () => grants.RemoveAll(g => g.AccessToken == accessToken && Live(g)) > 0))
                {
                    await Fail(ctx, 401, "Authorization Error", "access_token");
                    return;
                }
                await Program.Json(ctx, new Dictionary<string, object> { ["access_token"] = accessToken });
            });

            app.MapPost("/api/v3/activities", async ctx =>
            {
                if (!Authorized(ctx, gate, grants))
                {
                    await Fail(ctx, 401, "Authorization Error", "access_token");
                    return;
                }
                var form = await ctx.Request.ReadFormAsync();
                if (string.IsNullOrEmpty(form["name"]) || string.IsNullOrEmpty(form["type"]) || string.IsNullOrEmpty(form["start_date_local"])
                    || !long.TryParse(form["elapsed_time"], out var elapsed))
                {
                    await Fail(ctx, 400, "Bad Request", "name, type, start_date_local or elapsed_time");
                    return;
                }
                double.TryParse(form["distance"], NumberStyles.Float, CultureInfo.InvariantCulture, out var distance);
                ctx.Response.StatusCode = 201;
                await Program.Json(ctx, Store(gate, activities, form["name"], form["type"], form["start_date_local"], elapsed, distance));
            });

            // A GPX file is read in the background; the upload's status tells when its activity is made.
            app.MapPost("/api/v3/uploads", async ctx =>
            {
                if (!Authorized(ctx, gate, grants))
                {
                    await Fail(ctx, 401, "Authorization Error", "access_token");
                    return;
                }
                var form = await ctx.Request.ReadFormAsync();
                var file = new MemoryStream();
                await (form.Files["file"]?.CopyToAsync(file) ?? Task.CompletedTask);
                string name = form["name"], dataType = form["data_type"];
                var upload = Program.Locked(gate, () => uploads[uploads.Count + 1] = new Upload { Id = uploads.Count + 1 });
                _ = Task.Run(() =>
                {
                    try
                    {
                        // Only GPX is read in this stub, while Strava also takes FIT and TCX
                        // files, plain or gzipped, as data_type fit, fit.gz, tcx, tcx.gz, gpx or
                        // gpx.gz.
                        if (dataType != "gpx")
                        {
                            throw new FormatException("data_type is not gpx");
                        }
                        file.Position = 0;
                        var activity = FromGpx(gate, activities, XDocument.Load(file), name);
                        lock (gate)
                        {
                            upload.ActivityId = (long)activity["id"];
                            upload.Status = "Your activity is ready.";
                        }
                    }
                    catch (Exception e)
                    {
                        lock (gate)
                        {
                            upload.Error = e.Message;
                            upload.Status = "There was an error processing your activity.";
                        }
                    }
                });
                ctx.Response.StatusCode = 201;
                await Program.Json(ctx, Program.Locked(gate, () => UploadJson(upload)));
            });
            app.MapGet("/api/v3/uploads/{id}", async (HttpContext ctx, long id) =>
            {
                if (!Authorized(ctx, gate, grants))
                {
                    await Fail(ctx, 401, "Authorization Error", "access_token");
                    return;
                }
                var upload = Program.Locked(gate, () => uploads.TryGetValue(id, out var u) ? UploadJson(u) : null);
                await (upload == null ? Fail(ctx, 404, "Record Not Found", "id") : Program.Json(ctx, upload));
            });
        }

        // Distance along the track points (haversine), elapsed time from the first to the last point.
        private static Dictionary<string, object> FromGpx(object gate, Dictionary<long, Dictionary<string, object>> activities, XDocument gpx, string name)
        {
            var points = gpx.Descendants().Where(e => e.Name.LocalName == "trkpt").Select(p => (
                Lat: double.Parse(p.Attribute("lat").Value, NumberStyles.Float, CultureInfo.InvariantCulture) * Math.PI / 180,
                Lon: double.Parse(p.Attribute("lon").Value, NumberStyles.Float, CultureInfo.InvariantCulture) * Math.PI / 180,
                Time: DateTimeOffset.Parse(p.Elements().First(e => e.Name.LocalName == "time").Value, CultureInfo.InvariantCulture))).ToList();
            if (points.Count == 0)
            {
                throw new FormatException("no track points");
            }
            var distance = points.Zip(points.Skip(1), (a, b) => 2 * 6371000 * Math.Asin(Math.Sqrt(
                Math.Pow(Math.Sin((b.Lat - a.Lat) / 2), 2) + Math.Cos(a.Lat) * Math.Cos(b.Lat) * Math.Pow(Math.Sin((b.Lon - a.Lon) / 2), 2)))).Sum();
            var elapsed = (long)(points.Last().Time - points[0].Time).TotalSeconds;
            return Store(gate, activities, name, "Run", points[0].Time.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'"), elapsed, distance);
        }

        private static Dictionary<string, object> Store(object gate, Dictionary<long, Dictionary<string, object>> activities, string name, string type, string start, long elapsed, double distance)
        {
            var activity = Program.Locked(gate, () => activities[activities.Count + 1] = new Dictionary<string, object>
            {
                ["id"] = (long)activities.Count + 1, ["name"] = name, ["type"] = type, ["start_date_local"] = start,
                ["elapsed_time"] = elapsed, ["distance"] = Math.Round(distance, 1)
            });
            Console.WriteLine($"strava: activity {activity["id"]} \"{name}\" {type} from {start}, {elapsed} s, {activity["distance"]} m");
            return activity;
        }

        private static Dictionary<string, object> UploadJson(Upload u)
        {
            return new Dictionary<string, object>
            {
                ["id"] = u.Id, ["id_str"] = u.Id.ToString(), ["external_id"] = "running.gpx", ["error"] = u.Error, ["status"] = u.Status, ["activity_id"] = u.ActivityId
            };
        }

        // Only a live access token, sent as "Authorization: Bearer <token>", is let in.
        private static bool Authorized(HttpContext ctx, object gate, List<Grant> grants)
        {
            string header = ctx.Request.Headers["Authorization"];
            // Any live access token is let in here, whatever scope was granted, while Strava turns
            // away creating activities or uploads unless the token holds activity:write.
            return header != null && header.StartsWith("Bearer ") && Program.Locked(gate, () => grants.Any(g => g.AccessToken == header.Substring(7) && Live(g)));
        }

        private static bool Live(Grant grant)
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds() < grant.ExpiresAt;
        }

        private static string NewToken()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(20)).ToLowerInvariant();
        }

        private static Task Fail(HttpContext ctx, int status, string message, string field)
        {
            ctx.Response.StatusCode = status;
            return Program.Json(ctx, new Dictionary<string, object>
            {
                ["message"] = message, ["errors"] = new[] { new Dictionary<string, object> { ["resource"] = "Application", ["field"] = field, ["code"] = "invalid" } }
            });
        }
    }
}
