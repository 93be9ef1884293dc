// Stand-in for the Valvadex backend (not available here): the account, e-mail verification, device and notice endpoints
// the BranoLia SDK calls, answered as the SDK parses them (compact JSON bodies, errors as {"errorCode": name}, booleans
// as text). Runs are in Runs.cs; Strava's own routes, kept apart, in Strava.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace ValvadexServer
{
    public static class Program
    {
        private static readonly string[] SoulFitLicenses = { "Terms and Conditions", "Privacy Policy", "Agreement to Share and Transfer Personal Information" };
        private static readonly string[] RunspectLicenses = { "Terms and Conditions", "Privacy Policy", "Agreement to Share and Transfer Personal Information", "Agreement to Treat Personal Sensitive Information", "Agreement to Use of Personal Location Information" };

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            var app = builder.Build();
            var accounts = new Accounts();
            MapAccounts(app, accounts);
            MapDevicesAndNotices(app, accounts);
            Runs.Map(app, accounts);
            Strava.Map(app);
            return app;
        }

        private static void MapAccounts(WebApplication app, Accounts accounts)
        {
            app.MapPost("/v2/signup", async ctx =>
            {
                var body = await JsonBody(ctx);
                var email = Str(body, "id");
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(Str(body, "password")))
                {
                    await Error(ctx, "NotAllowAuthOperationError");
                    return;
                }
                if (accounts.Find(a => SameEmail(a.Email, email)) != null)
                {
                    await Error(ctx, "AlreadyExistsIDError");
                    return;
                }
                var account = NewAccount(body, email, "EMAIL");
                account.PasswordHash = Accounts.HashPassword(Str(body, "password"));
                await AccessInfo(ctx, accounts, accounts.Add(account), false);
            });
            app.MapPost("/v2/signup/google", ctx => SignUpSocial(ctx, accounts, "GOOGLE", "googleId", "DuplicateUserInformation"));
            app.MapPost("/v2/signup/facebook", ctx => SignUpSocial(ctx, accounts, "FACEBOOK", "facebookId", "DuplicateUserInformation"));
            app.MapPost("/v2/signup/apple", ctx => SignUpSocial(ctx, accounts, "APPLE", "appleId", "AlreadyExistsIDError"));

            app.MapPost("/v2/signin", async ctx =>
            {
                var form = await ctx.Request.ReadFormAsync();
                var account = accounts.Find(a => a.Type == "EMAIL" && SameEmail(a.Email, form["id"]));
                string password = form["password"];
                if (account != null && Accounts.VerifyPassword(password, account.PasswordHash))
                {
                    await AccessInfo(ctx, accounts, account, false);
                }
                else if (account != null && Accounts.VerifyPassword(password, account.TempPasswordHash))
                {
                    await AccessInfo(ctx, accounts, account, true);
                }
                else
                {
                    await Error(ctx, "IncorrectUsernameOrPassword");
                }
            });
            app.MapPost("/v2/signin/google", ctx => SignInSocial(ctx, accounts, "googleId", a => a.GoogleId));
            app.MapPost("/v2/signin/facebook", ctx => SignInSocial(ctx, accounts, "facebookId", a => a.FacebookId));
            app.MapPost("/v2/signin/apple", ctx => SignInSocial(ctx, accounts, "appleId", a => a.AppleId));

            app.MapGet("/v2/token/refresh", async ctx =>
            {
                var account = Caller(ctx, accounts, null);
                if (account == null)
                {
                    await Error(ctx, "EC_1001_AUTHENTICATION_FAILED", 401);
                    return;
                }
                await AccessInfo(ctx, accounts, account, false);
            });
            app.MapGet("/v2/token/check", async ctx =>
            {
                if (Caller(ctx, accounts, null) == null)
                {
                    await Error(ctx, "EC_1001_AUTHENTICATION_FAILED", 401);
                    return;
                }
                await ctx.Response.WriteAsync("true");
            });

            app.MapGet("/v2/users/{uuid}", async (HttpContext ctx, string uuid) =>
            {
                var account = Caller(ctx, accounts, uuid);
                if (account == null)
                {
                    await Error(ctx, "EC_1001_AUTHENTICATION_FAILED", 401);
                    return;
                }
                await Json(ctx, UserJson(account));
            });
            app.MapPut("/v2/users/{uuid}", async (HttpContext ctx, string uuid) =>
            {
                var account = Caller(ctx, accounts, uuid);
                if (account == null)
                {
                    await Error(ctx, "NullUserOrPassword", 401);
                    return;
                }
                var body = await JsonBody(ctx);
                account.Age = Int(body, "age") ?? account.Age;
                account.DateOfBirth = Str(body, "dateOfBirth") ?? account.DateOfBirth;
                account.Height = Float(body, "height") ?? account.Height;
                account.Weight = Float(body, "weight") ?? account.Weight;
                account.Gender = Bool(body, "gender") ?? account.Gender;
                account.Country = Str(body, "country") ?? account.Country;
                account.UpdatedTime = Accounts.NowMillis();
                await Json(ctx, UserJson(account));
            });
            app.MapPut("/v2/users/{uuid}/password/change", async (HttpContext ctx, string uuid) =>
            {
                var account = Caller(ctx, accounts, uuid);
                var body = await JsonBody(ctx);
                if (account == null || !Accounts.VerifyPassword(Str(body, "password"), account.PasswordHash))
                {
                    await Error(ctx, "EC_1001_AUTHENTICATION_FAILED", 401);
                    return;
                }
                account.PasswordHash = Accounts.HashPassword(Str(body, "newPassword"));
                account.UpdatedTime = Accounts.NowMillis();
                await Json(ctx, UserJson(account));
            });
            app.MapPost("/v2/users/password/reset", async ctx =>
            {
                var account = Caller(ctx, accounts, null);
                var form = await ctx.Request.ReadFormAsync();
                if (account == null || !Accounts.VerifyPassword(form["token"], account.TempPasswordHash) || string.IsNullOrEmpty(form["password"]))
                {
                    await Error(ctx, "ResError");
                    return;
                }
                account.PasswordHash = Accounts.HashPassword(form["password"]);
                account.TempPasswordHash = null;
                account.UpdatedTime = Accounts.NowMillis();
                await Json(ctx, UserJson(account));
            });
            app.MapPost("/v1/users/password/reset_mail", async ctx =>
            {
                var form = await ctx.Request.ReadFormAsync();
                var account = accounts.Find(a => a.Type == "EMAIL" && SameEmail(a.Email, form["email"]));
                if (account == null)
                {
                    await Error(ctx, "NoInfo");
                    return;
                }
                var temporary = Convert.ToHexString(RandomNumberGenerator.GetBytes(4)).ToLowerInvariant();
                account.TempPasswordHash = Accounts.HashPassword(temporary);
                // The temporary password is only printed to the server console, not mailed to the
                // account's address.
                Console.WriteLine($"mail to {account.Email} ({form["appCode"]}): your temporary password is {temporary}");
                await ctx.Response.WriteAsync("true");
            });
            app.MapPost("/v1/verification", async ctx =>
            {
                var form = await ctx.Request.ReadFormAsync();
                var account = await Authorized(ctx, accounts, form["uuid"]);
                if (account == null)
                {
                    return;
                }
                account.VerificationCode = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
                // The verification link is only printed to the server console, not mailed; opening
                // it in a browser marks the account verified.
                Console.WriteLine($"mail to {account.Email} ({form["appCode"]}): confirm your e-mail address at {ctx.Request.Scheme}://{ctx.Request.Host}/v1/verification/{account.VerificationCode}");
                await ctx.Response.WriteAsync("true");
            });
            app.MapGet("/v1/verification/{code}", async (HttpContext ctx, string code) =>
            {
                var account = accounts.Find(a => a.VerificationCode == code);
                if (account == null)
                {
                    ctx.Response.StatusCode = 404;
                    await ctx.Response.WriteAsync("This link is not valid.");
                    return;
                }
                account.EmailVerified = true;
                account.VerificationCode = null;
                account.UpdatedTime = Accounts.NowMillis();
                await ctx.Response.WriteAsync($"{account.Email} is verified.");
            });
            app.MapGet("/v1/users/{uuid}/verification", async (HttpContext ctx, string uuid) =>
            {
                var account = await Authorized(ctx, accounts, uuid);
                if (account != null)
                {
                    await ctx.Response.WriteAsync(account.EmailVerified ? "true" : "false");
                }
            });
            app.MapDelete("/v2/users/{uuid}", async (HttpContext ctx, string uuid) =>
            {
                var account = Caller(ctx, accounts, uuid);
                if (account == null)
                {
                    await Error(ctx, "EC_2001_USER_NOT_FOUND", 404);
                    return;
                }
                accounts.Remove(account);
                await Json(ctx, UserJson(account));
            });

            app.MapGet("/v1/license", async (HttpContext ctx, string appCode, int page) =>
            {
                var titles = appCode == "SOUL_FIT" ? SoulFitLicenses : appCode == "Runspect" ? RunspectLicenses : null;
                if (titles == null || page < 1 || page > titles.Length)
                {
                    await Error(ctx, "BadParameter");
                    return;
                }
                // Each license page is a one-line placeholder built from its title, not the text
                // of the document it names.
                await ctx.Response.WriteAsync($"<h1>{titles[page - 1]}</h1><p>{appCode} {titles[page - 1]}, served by the local Valvadex server.</p>");
            });
        }

        private static void MapDevicesAndNotices(WebApplication app, Accounts accounts)
        {
            app.MapGet("/v1/users/{uuid}/devices", async (HttpContext ctx, string uuid) =>
            {
                var account = await Authorized(ctx, accounts, uuid);
                if (account != null)
                {
                    await Json(ctx, Locked(account.Devices, () => account.Devices.Values.Select(d => d.DeepClone()).ToList()));
                }
            });
            app.MapPost("/v1/users/{uuid}/devices", async (HttpContext ctx, string uuid) =>
            {
                var account = await Authorized(ctx, accounts, uuid);
                var device = account == null ? null : (await JsonNode.ParseAsync(ctx.Request.Body)).AsObject();
                if (device != null && (string)device["uuid"] == null)
                {
                    await Error(ctx, "BadParameter");
                }
                else if (device != null)
                {
                    await Json(ctx, Locked(account.Devices, () => (account.Devices[(string)device["uuid"]] = device).DeepClone()));
                }
            });
            app.MapGet("/v1/users/{uuid}/devices/{deviceUuid}", (HttpContext ctx, string uuid, string deviceUuid) => ChangeDevice(ctx, accounts, uuid, deviceUuid, null));
            app.MapPut("/v1/users/{uuid}/devices/{deviceUuid}", async (HttpContext ctx, string uuid, string deviceUuid) =>
            {
                var changes = await JsonNode.ParseAsync(ctx.Request.Body);
                await ChangeDevice(ctx, accounts, uuid, deviceUuid, changes.AsObject());
            });

            // The notices the operators post: a JSON file named by VALVADEX_NOTICES holding BeanNotice objects, each with the
            // "appCode" and "platformCode" it is meant for; read on every request.
            app.MapGet("/v1/notices", async (HttpContext ctx, string appCode, string platformCode) =>
            {
                if (await Authorized(ctx, accounts, null) == null)
                {
                    return;
                }
                var path = Environment.GetEnvironmentVariable("VALVADEX_NOTICES");
                var notices = path == null || !File.Exists(path) ? new JsonArray() : JsonNode.Parse(File.ReadAllText(path)).AsArray();
                await Json(ctx, notices.Where(n => (string)n["appCode"] == appCode && (string)n["platformCode"] == platformCode).ToList());
            });
        }

        // Reads (changes == null) or updates a device record: the fields sent non-null replace the stored ones.
        private static async Task ChangeDevice(HttpContext ctx, Accounts accounts, string uuid, string deviceUuid, JsonObject changes)
        {
            var account = await Authorized(ctx, accounts, uuid);
            if (account == null)
            {
                return;
            }
            var device = Locked(account.Devices, () =>
            {
                if (!account.Devices.TryGetValue(deviceUuid, out var stored))
                {
                    return null;
                }
                foreach (var change in changes ?? new JsonObject())
                {
                    if (change.Value != null && change.Key != "uuid")
                    {
                        stored[change.Key] = change.Value.DeepClone();
                    }
                }
                return stored.DeepClone();
            });
            await (device == null ? Error(ctx, "BadParameter", 404) : Json(ctx, device));
        }

        internal static T Locked<T>(object gate, Func<T> work)
        {
            lock (gate)
            {
                return work();
            }
        }

        private static async Task SignUpSocial(HttpContext ctx, Accounts accounts, string type, string idName, string duplicateError)
        {
            var body = await JsonBody(ctx);
            var email = Str(body, type == "APPLE" ? "email" : "id");
            var socialId = Str(body, idName);
            if (string.IsNullOrEmpty(socialId))
            {
                await Error(ctx, "NotAllowAuthOperationError");
                return;
            }
            if (accounts.Find(a => socialId == (type == "GOOGLE" ? a.GoogleId : type == "FACEBOOK" ? a.FacebookId : a.AppleId)
                || (!string.IsNullOrEmpty(email) && SameEmail(a.Email, email))) != null)
            {
                await Error(ctx, duplicateError);
                return;
            }
            var account = NewAccount(body, email, type);
            account.GoogleId = type == "GOOGLE" ? socialId : null;
            account.FacebookId = type == "FACEBOOK" ? socialId : null;
            account.AppleId = type == "APPLE" ? socialId : null;
            account.EmailVerified = type == "APPLE" ? Bool(body, "emailVerified") ?? false : true;
            await AccessInfo(ctx, accounts, accounts.Add(account), false);
        }

        private static async Task SignInSocial(HttpContext ctx, Accounts accounts, string idName, Func<Account, string> idOf)
        {
            var form = await ctx.Request.ReadFormAsync();
            string socialId = form[idName];
            var account = string.IsNullOrEmpty(socialId) ? null : accounts.Find(a => idOf(a) == socialId);
            if (account == null)
            {
                await Error(ctx, "IncorrectUsernameOrPassword");
                return;
            }
            await AccessInfo(ctx, accounts, account, false);
        }

        private static Account NewAccount(JsonElement body, string email, string type)
        {
            return new Account
            {
                Email = email,
                Type = type,
                FirstName = Str(body, "firstName"),
                LastName = Str(body, "lastName"),
                DateOfBirth = Str(body, "dateOfBirth"),
                Height = Float(body, "height"),
                Weight = Float(body, "weight"),
                Gender = Bool(body, "gender"),
                Country = Str(body, "country"),
                City = Str(body, "city")
            };
        }

        internal static Account Caller(HttpContext ctx, Accounts accounts, string uuid)
        {
            var account = accounts.Authenticate(ctx.Request.Headers["x-auth-token"]);
            return account != null && (uuid == null || account.Uuid == uuid) ? account : null;
        }

        // The caller for a user-scoped route; when the token is not that user's, the refusal is answered and null returned.
        internal static async Task<Account> Authorized(HttpContext ctx, Accounts accounts, string uuid)
        {
            var account = Caller(ctx, accounts, uuid);
            if (account == null)
            {
                await Error(ctx, "EC_1001_AUTHENTICATION_FAILED", 401);
            }
            return account;
        }

        private static bool SameEmail(string a, string b)
        {
            return a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static Task AccessInfo(HttpContext ctx, Accounts accounts, Account account, bool tempSigned)
        {
            return Json(ctx, new Dictionary<string, object>
            {
                ["token"] = accounts.IssueToken(account),
                ["uuid"] = account.Uuid,
                ["tempSigned"] = tempSigned,
                ["host"] = ctx.Request.Scheme + "://" + ctx.Request.Host,
                ["hostingRegion"] = null
            });
        }

        private static Dictionary<string, object> UserJson(Account a)
        {
            return new Dictionary<string, object>
            {
                ["email"] = a.Email, ["type"] = a.Type, ["emailVerified"] = a.EmailVerified, ["phoneVerified"] = false,
                ["tempSigned"] = a.TempPasswordHash != null, ["firstName"] = a.FirstName, ["lastName"] = a.LastName,
                ["role"] = "USER", ["uuid"] = a.Uuid, ["enabled"] = true, ["gender"] = a.Gender, ["height"] = a.Height,
                ["weight"] = a.Weight, ["updatedTime"] = a.UpdatedTime, ["registeredTime"] = a.RegisteredTime, ["age"] = a.Age,
                ["dateOfBirth"] = a.DateOfBirth, ["country"] = a.Country, ["city"] = a.City
            };
        }

        internal static async Task<JsonElement> JsonBody(HttpContext ctx)
        {
            using var document = await JsonDocument.ParseAsync(ctx.Request.Body);
            return document.RootElement.Clone();
        }

        private static string Str(JsonElement body, string name)
        {
            return body.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }

        private static float? Float(JsonElement body, string name)
        {
            return body.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : null;
        }

        private static int? Int(JsonElement body, string name)
        {
            return body.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : null;
        }

        private static bool? Bool(JsonElement body, string name)
        {
            return body.TryGetProperty(name, out var v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) ? v.GetBoolean() : null;
        }

        internal static Task Json(HttpContext ctx, object value)
        {
            ctx.Response.ContentType = "application/json";
            return ctx.Response.WriteAsync(JsonSerializer.Serialize(value));
        }

        internal static Task Error(HttpContext ctx, string errorCode, int status = 400)
        {
            ctx.Response.StatusCode = status;
            return Json(ctx, new Dictionary<string, object>
            {
                ["timeStamp"] = Accounts.NowMillis(), ["status"] = status, ["errorCode"] = errorCode,
                ["message"] = errorCode, ["path"] = ctx.Request.Path.Value
            });
        }
    }
}
