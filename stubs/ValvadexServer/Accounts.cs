// Stand-in for the Valvadex backend (not available here): accounts, hashed passwords, JWT tokens and device records.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ValvadexServer
{
    public class Account
    {
        public string Uuid = Guid.NewGuid().ToString();
        public string Email;
        public string Type;
        public string PasswordHash;
        public string TempPasswordHash;
        public string GoogleId;
        public string FacebookId;
        public string AppleId;
        public bool EmailVerified;
        public string VerificationCode;
        public string FirstName;
        public string LastName;
        public string DateOfBirth;
        public int? Age;
        public float? Height;
        public float? Weight;
        public bool? Gender;
        public string Country;
        public string City;
        public long RegisteredTime = Accounts.NowMillis();
        public long UpdatedTime = Accounts.NowMillis();
        public readonly Dictionary<string, JsonObject> Devices = new Dictionary<string, JsonObject>();
    }

    public class Accounts
    {
        private readonly object _lock = new object();
        /// <summary>
        /// Accounts, like the signing key below, are kept only in memory, so a server restart drops
        /// every account and makes every token issued before it fail Authenticate.
        /// </summary>
        private readonly List<Account> _accounts = new List<Account>();
        private readonly byte[] _signingKey = RandomNumberGenerator.GetBytes(32);

        public static long NowMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public Account Add(Account account)
        {
            lock (_lock)
            {
                _accounts.Add(account);
                return account;
            }
        }

        public Account Find(Func<Account, bool> predicate)
        {
            lock (_lock)
            {
                return _accounts.FirstOrDefault(predicate);
            }
        }

        public void Remove(Account account)
        {
            lock (_lock)
            {
                _accounts.Remove(account);
            }
        }

        public static string HashPassword(string password)
        {
            var salt = RandomNumberGenerator.GetBytes(16);
            var hash = Rfc2898DeriveBytes.Pbkdf2(password, salt, 100_000, HashAlgorithmName.SHA256, 32);
            return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(hash);
        }

        public static bool VerifyPassword(string password, string stored)
        {
            if (stored == null || password == null)
            {
                return false;
            }
            var parts = stored.Split(':');
            var hash = Rfc2898DeriveBytes.Pbkdf2(password, Convert.FromBase64String(parts[0]), 100_000, HashAlgorithmName.SHA256, 32);
            return CryptographicOperations.FixedTimeEquals(hash, Convert.FromBase64String(parts[1]));
        }

        public string IssueToken(Account account)
        {
            var header = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            var iat = NowMillis();
            var payload = Base64Url(JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, object>
            {
                ["uuid"] = account.Uuid, ["iat"] = iat, ["exp"] = iat + 365L * 24 * 3600 * 1000
            }));
            return header + "." + payload + "." + Sign(header + "." + payload);
        }

        public Account Authenticate(string token)
        {
            var parts = token?.Split('.');
            if (parts == null || parts.Length != 3 || parts[2] != Sign(parts[0] + "." + parts[1]))
            {
                return null;
            }
            var base64 = parts[1].Replace('-', '+').Replace('_', '/');
            using var payload = JsonDocument.Parse(Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=')));
            if (payload.RootElement.GetProperty("exp").GetInt64() < NowMillis())
            {
                return null;
            }
            var uuid = payload.RootElement.GetProperty("uuid").GetString();
            return Find(a => a.Uuid == uuid);
        }

        private string Sign(string data)
        {
            return Base64Url(HMACSHA256.HashData(_signingKey, Encoding.UTF8.GetBytes(data)));
        }

        private static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
