/*
 * Realm helpers for app settings and for wiping stored data. GetSetting returns the first Setting,
 * creating one with voice off and outdoor on when none exists. Clear removes the user and all
 * running data, while ClearTempRunning removes only the temporary running data. Each runs in one
 * transaction that rolls back on error without rethrowing.
 */
using System;
using System.Linq;

using Realms;

using Valvadex.Core.Models;
using Valvadex.Core.Models.Domains;

namespace Valvadex.Core.Database
{
    public static class RealmUtilExtension
    {
        public static Setting GetSetting(this Realm realm)
        {
            Setting setting = null;
            if (!realm.All<Setting>().Any())
            {
                using (var trans = realm.BeginWrite())
                {
                    try
                    {
                        setting = new Setting {
                            IsVoiceEnabled = false,
                            IsOutdoor = true
                        };
                        realm.Add(setting);
                        
                        trans.Commit();
                    }
                    catch
                    {
                        trans.Rollback();
                    }
                }

                // If the write fails, setting stays null and null is returned.
                return setting;
            }

            setting = realm.All<Setting>().First();
            return setting;
        }

        public static void Clear(this Realm realm)
        {
            using (var trans = realm.BeginWrite())
            {
                try
                {
                    // All removals share one transaction, so a failure in any of them leaves every
                    // table as it was. Setting objects are not removed.
                    realm.RemoveAll<User>();
                    
                    realm.RemoveAll<RunningRecord>();
                    realm.RemoveAll<RunningMetric>();
                    realm.RemoveAll<RunningLocation>();
                    realm.RemoveAll<RunningLocationPath>();
                    
                    realm.RemoveAll<TempRunningRecord>();
                    realm.RemoveAll<TempRunningMetric>();
                    realm.RemoveAll<TempRunningLocation>();
                    
                    trans.Commit();
                }
                catch(Exception)
                {
                    trans.Rollback();
                }
            }
        }

        public static void ClearTempRunning(this Realm realm)
        {
            using (var trans = realm.BeginWrite())
            {
                try
                {
                    // User and the non-temporary running tables are left untouched.
                    realm.RemoveAll<TempRunningRecord>();
                    realm.RemoveAll<TempRunningMetric>();
                    realm.RemoveAll<TempRunningLocation>();

                    trans.Commit();
                }
                catch (Exception)
                {
                    trans.Rollback();
                }
            }
        }
    }
}
