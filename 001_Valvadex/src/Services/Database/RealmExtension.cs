/*
 * Extension methods on a Realm that treat the stored User objects as one local user record. The
 * first stored User is reused, or a new one is created and committed if none exist. SaveUser
 * copies a given user's fields onto that record inside its own write transaction. GetUserStrava
 * reads the Strava link from the same record.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using Realms;
namespace Valvadex.Services.Database
{
    public static class RealmExtension
    {
        public static Valvadex.Core.Models.Domains.User GetOrMakeUser(this Realm realm)
        {
            Valvadex.Core.Models.Domains.User user = null;
            // If no User exists, one is created; otherwise the first in query order is returned,
            // so any extra User objects are ignored.
            if (!realm.All<Valvadex.Core.Models.Domains.User>().Any())
            {
                using (var transaction = realm.BeginWrite())
                {
                    try
                    {
                        user = new Valvadex.Core.Models.Domains.User();

                        // update: false adds the object as new rather than upserting it.
                        realm.Add(user, update: false);
                        transaction.Commit();
                    }
                    catch
                    {
                        // The exception is swallowed and the add is undone, but the method still
                        // returns the newly built object, which is then not stored.
                        transaction.Rollback();
                    }
                }
            }
            else
            {
                user = realm.All<Valvadex.Core.Models.Domains.User>().First();
            }
            return user;
        }
        public static void SaveUser(this Realm realm, Valvadex.Core.Models.Domains.User user)
        {
            // This is fetched, and created if needed, before this method opens its own write,
            // because GetOrMakeUser may commit a write of its own first.
            var potentialUser = GetOrMakeUser(realm);
            using (var transaction = realm.BeginWrite())
            {
                try
                {
                    // The fields are copied one by one onto the stored record, so the argument can
                    // be an unmanaged object. Strava and any field not listed here keep their
                    // stored values.
                    potentialUser.Email = user.Email;
                    potentialUser.Phone = user.Phone;
                    potentialUser.Type = user.Type;
                    potentialUser.IsEmailVerified = user.IsEmailVerified;
                    potentialUser.IsPhoneVerified = user.IsPhoneVerified;
                    potentialUser.FirstName = user.FirstName;
                    potentialUser.LastName = user.LastName;
                    potentialUser.Role = user.Role;
                    potentialUser.UUID = user.UUID;
                    potentialUser.IsEnabled = user.IsEnabled;
                    potentialUser.Gender = user.Gender;
                    potentialUser.Height = user.Height;
                    potentialUser.Weight = user.Weight;
                    potentialUser.ServerUpdatedTime = user.ServerUpdatedTime;
                    potentialUser.ServerRegisteredTime = user.ServerRegisteredTime;
                    potentialUser.Age = user.Age;
                    potentialUser.DateOfBirth = user.DateOfBirth;
                    potentialUser.Country = user.Country;
                    potentialUser.City = user.City;
                    potentialUser.Best5km = user.Best5km;
                    potentialUser.Best10km = user.Best10km;
                    potentialUser.BestHalf = user.BestHalf;
                    potentialUser.BestFull = user.BestFull;
                    potentialUser.ScoreSpeed = user.ScoreSpeed;
                    potentialUser.ScorePosture = user.ScorePosture;
                    potentialUser.ScoreBalance = user.ScoreBalance;
                    potentialUser.ScoreImpact = user.ScoreImpact;
                    potentialUser.ScorePersistence = user.ScorePersistence;
                    transaction.Commit();
                }
                catch
                {
                    // A failed copy leaves the stored user unchanged, and the caller gets no
                    // signal of the failure.
                    transaction.Rollback();
                }
            }
        }

        public static Valvadex.Models.Domains.OAuth.UserStrava GetUserStrava(this Realm realm)
        {
            // Reading the link may still create and commit an empty user if none exists yet.
            var potentialUser = GetOrMakeUser(realm);
            return potentialUser.Strava;
        }
    }
}
