/*
 * Reads and writes the single local User in Realm. GetUser returns the first stored User, creating
 * one with default height, weight and age when none exists, and both SaveUser overloads start from
 * its result. One overload copies a server User field by field; the other merges only the non-null
 * fields of a V1UserUpdate and stamps the local update time. Each write runs in its own
 * transaction, which rolls back on any exception without rethrowing.
 */
using System;
using System.Linq;

using Realms;

using Valvadex.Core.Models;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Support;
using Valvadex.Support.Extensions;
using Xamarin.Forms.Internals;

namespace Valvadex.Core.Database
{
    public static class RealmUserExtension
    {
        public static void SaveUser(this Realm realm, User user, string username = null)
        {
            // GetUser is called before BeginWrite because it may open its own write transaction,
            // and Realm does not allow one write transaction inside another. If it returns null,
            // the first assignment below throws and the rollback leaves the stored data unchanged.
            var localUser = realm.GetUser();
            using (var trans = realm.BeginWrite())
            {
                try {
                    localUser.Index = user.Index;
                    // A supplied username replaces the server Id; otherwise user.Id is kept.
                    localUser.Id = username ?? user.Id;
                    // Unlike the other fields, a null incoming token keeps the stored token.
                    localUser.RememberMeToken = user.RememberMeToken ?? localUser.RememberMeToken;
                    localUser.IsTempSigned = user.IsTempSigned;
                    localUser.Name = user.Name;
                    localUser.Role = user.Role;
                    localUser.UUID = user.UUID;
                    localUser.IsEnabled = user.IsEnabled;
                    localUser.Gender = user.Gender;
                    localUser.Height = user.Height;
                    localUser.Weight = user.Weight;
                    localUser.ServerUpdatedTime = user.ServerUpdatedTime;
                    localUser.ServerRegisteredTime = user.ServerRegisteredTime;
                    localUser.Age = user.Age;
                    localUser.DateOfBirth = user.DateOfBirth;
                    localUser.Country = user.Country;
                    localUser.City = user.City;
                    localUser.Best5km = user.Best5km;
                    localUser.Best10km = user.Best10km;
                    localUser.BestHalf = user.BestHalf;
                    localUser.BestFull = user.BestFull;
                    localUser.ScoreSpeed = user.ScoreSpeed;
                    localUser.ScorePosture = user.ScorePosture;
                    localUser.ScoreBalance = user.ScoreBalance;
                    localUser.ScoreImpact = user.ScoreImpact;
                    localUser.ScorePersistence = user.ScorePersistence;

                    trans.Commit();
                }
                catch
                {
                    // The exception is not rethrown, so the method returns normally with the
                    // previous values kept.
                    trans.Rollback();
                }
            }
        }

        public static void SaveUser(this Realm realm, V1UserUpdate userUpdate)
        {
            var localUser = realm.GetUser();
            using (var trans = realm.BeginWrite())
            {
                try
                {
                    // Each field falls back to its stored value, so a null in the update means no
                    // change. For example, an update with only Weight set changes Weight alone.
                    localUser.Name = userUpdate.Name ?? localUser.Name;
                    localUser.Age = userUpdate.Age ?? localUser.Age;
                    localUser.DateOfBirth = userUpdate.DateOfBirth ?? localUser.DateOfBirth;
                    localUser.Height = userUpdate.Height ?? localUser.Height;
                    localUser.Weight = userUpdate.Weight ?? localUser.Weight;
                    localUser.Gender = userUpdate.Gender ?? localUser.Gender;
                    localUser.Country = userUpdate.Country ?? localUser.Country;
                    localUser.City = userUpdate.City ?? localUser.City;

                    // Local edits are stamped with the current UTC time in ToPosixMill form, kept
                    // separate from ServerUpdatedTime.
                    localUser.LocalUpdatedTime = DateTime.UtcNow.ToPosixMill();

                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                }
            }
        }

        public static User GetUser(this Realm realm)
        {
            User user = null;

            if (!realm.All<User>().Any())
            {
                using (var trans = realm.BeginWrite())
                {
                    try
                    {
                        user = new User {
                            Height = User.DEFAULT_HEIGHT,
                            Weight = User.DEFAULT_WEIGHT,
                            Age = User.DEFAULT_AGE,
                            Gender = true
                        };
                        // With update: false the object is added as a new one rather than merged
                        // with an existing one.
                        realm.Add(user, update: false);

                        trans.Commit();
                    }
                    catch
                    {
                        // If creation fails, user stays null and null is returned.
                        trans.Rollback();
                    }
                }

                return user;
            }

            // Later calls return the first User found; any other Users are ignored.
            user = realm.All<User>().First();

            return user;
        }
    }
}
