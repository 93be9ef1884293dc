/*
 * Finds the next integer key for a Realm object by reading the highest LocalIndex or Index already
 * stored for that object's type and adding one, or 0 when none is stored. One shared instance is
 * created lazily, and NextKey locks on it so that concurrent key lookups run one at a time. The
 * returned value is not reserved: it becomes the stored maximum only once an object carrying it is
 * added to the realm.
 */
using System.Linq;
using System;
using Realms;

namespace Valvadex.Services.Database
{
    /// <summary>
    /// LocalIndex, Index를 제공하는 역할
    /// </summary>
    public class PrimaryKeyFactory
    {
        private static PrimaryKeyFactory _instance;

        public static PrimaryKeyFactory GetInstance()
        {
            // Creates the shared instance on the first call and returns that same instance
            // afterward.
            return _instance ?? (_instance = new PrimaryKeyFactory());
        }

        public long NextKey(RealmObject obj, Realm realm)
        {
            long next;
            // Locks on the shared instance, so GetInstance must have run first, because locking on
            // a null field throws ArgumentNullException.
            lock (_instance)
            {
                // Only the runtime type of obj is used, not its current key. For example,
                // RunningLocation rows with Index 0 to 4 give 5, and an empty table gives 0.
                switch (obj)
                {
                    case Core.Models.Domains.RunningRecord _: // Int64
                        // RunningRecord is the only case ordered by LocalIndex rather than Index.
                        next = realm.All<Core.Models.Domains.RunningRecord>().Any() ? realm.All<Core.Models.Domains.RunningRecord>().OrderByDescending(source => source.LocalIndex).First().LocalIndex + 1 : 0;
                        break;
                    case Core.Models.Domains.RunningLocation _: // Int64
                        next = realm.All<Core.Models.Domains.RunningLocation>().Any() ? realm.All<Core.Models.Domains.RunningLocation>().OrderByDescending(source => source.Index).First().Index + 1 : 0;
                        break;
                    case Core.Models.Domains.RunningMetric _: // Int64
                        next = realm.All<Core.Models.Domains.RunningMetric>().Any() ? realm.All<Core.Models.Domains.RunningMetric>().OrderByDescending(source => source.Index).First().Index + 1 : 0;
                        break;
                    case Core.Models.Domains.TempRunningRecord _: // Int64
                        next = realm.All<Core.Models.Domains.TempRunningRecord>().Any() ? realm.All<Core.Models.Domains.TempRunningRecord>().OrderByDescending(source => source.Index).First().Index + 1 : 0;
                        break;
                    case Core.Models.Domains.TempRunningLocation _: // Int64
                        next = realm.All<Core.Models.Domains.TempRunningLocation>().Any() ? realm.All<Core.Models.Domains.TempRunningLocation>().OrderByDescending(source => source.Index).First().Index + 1 : 0;
                        break;
                    case Core.Models.Domains.TempRunningMetric _: // Int64
                        next = realm.All<Core.Models.Domains.TempRunningMetric>().Any() ? realm.All<Core.Models.Domains.TempRunningMetric>().OrderByDescending(source => source.Index).First().Index + 1 : 0;
                        break;
                    case Models.Domains.LinkedStrava _: // Int64
                        next = realm.All<Models.Domains.LinkedStrava>().Any() ? realm.All<Models.Domains.LinkedStrava>().OrderByDescending(source => source.Index).First().Index + 1 : 0;
                        break;
                    case Models.Domains.LinkedHealthKit _: // Int64
                        next = realm.All<Models.Domains.LinkedHealthKit>().Any() ? realm.All<Models.Domains.LinkedHealthKit>().OrderByDescending(source => source.Index).First().Index + 1 : 0;
                        break;
                    default:
                        // Any type not listed above is rejected, so a new model needs its own
                        // case.
                        throw new InvalidCastException();
                }
            }

            return next;
        }
    }
}
