/*
 * Upgrades a Realm database file from any older schema version to version 16 by copying or filling
 * data between the old and new schemas. The migration callback runs each step through an if-chain,
 * and each step's out parameter overwrites the callback's version variable, so one step falls into
 * the next. For example, a file at version 5 runs the steps from 5→6 through 15→16 in turn, and a
 * file at 0 runs all sixteen. Some steps also copy old values into application preferences held
 * outside the database.
 */
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Preferences;
using Realms;
using System.Linq;
using static Realms.Realm;

namespace Valvadex.Services.Database
{
    public class RealmConfig
    {
        /// <summary>
        /// Shared static configuration; nothing here assigns it, so callers must set it before
        /// using it.
        /// </summary>
        public static RealmConfiguration Config { get; set; }

        /// <summary>
        /// Allocates a new 64-byte array on every call, so a caller that changes the returned array
        /// can't affect later callers.
        /// </summary>
        public static byte[] GetKey()
        {
            byte[] key = new byte[]{
                0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00 };

            return key;
        }

        /// <summary>
        /// Realm calls this with the file's stored version when that is lower than the configured
        /// schema version. The property has a setter, so the callback can be swapped out.
        /// </summary>
        public static RealmConfiguration.MigrationCallbackDelegate MigrationCallback { get; set; } = (Migration migration, ulong oldSchemaVersion) =>
        {
            // Each branch runs only for the exact version left by the step before it, so the order
            // of these checks is what makes the upgrade sequential. A version of 16 or higher
            // matches no branch and changes nothing.
            if (oldSchemaVersion == 0)
            {
                Migrate0To1(migration, out oldSchemaVersion);
            }


            // V1 Version [Initial VERSION]
            if (oldSchemaVersion == 1)
            {
                Migrate1To2(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 2)
            {
                Migrate2To3(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 3)
            {
                Migrate3To4(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 4)
            {
                Migrate4To5(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 5)
            {
                Migrate5To6(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 6)
            {
                Migrate6To7(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 7)
            {
                Migrate7To8(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 8)
            {
                Migrate8To9(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 9)
            {
                Migrate9To10(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 10)
            {
                Migrate10To11(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 11)
            {
                Migrate11To12(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 12)
            {
                Migrate12To13(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 13)
            {
                Migrate13To14(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 14)
            {
                Migrate14To15(migration, out oldSchemaVersion);
            }
            if (oldSchemaVersion == 15)
            {
                Migrate15To16(migration, out oldSchemaVersion);
            }
        };

        /// <summary>
        /// Only advances the version number; Realm handles added or removed properties on its own
        /// when no data needs copying.
        /// </summary>
        private static void Migrate0To1(Migration migration, out ulong schemaVersion)
        {
            // Version 0 To 1
            schemaVersion = 1;
        }

        private static void Migrate1To2(Migration migration, out ulong schemaVersion)
        {
            // Skips the copy when the old file has no User, so no user is created just for the
            // migration.
            if (migration.OldRealm.All(nameof(User)).Any())
            {
                /// Step 1. Get or Seed Class use NewRealm(Updated schmea migration) Instead of GetOrSeedClass method
                var user = migration.NewRealm.GetOrMakeUser();

                // First User object of the old schema
                dynamic firstUser = migration.OldRealm.All(nameof(User)).First();

                // Only the first old User is read, so if several exist, any after the first are
                // not copied.
                user.Height = firstUser.Height;
                user.Weight = firstUser.Weight;
                user.Gender = firstUser.Gender;
            }

            // Version 1 To 2
            schemaVersion = 2;
        }

        private static void Migrate2To3(Migration migration, out ulong schemaVersion)
        {
            if (migration.OldRealm.All(nameof(User)).Any())
            {
                /// Step 1. Get or Seed Class use NewRealm(Updated schmea migration) Instead of GetOrSeedClass method
                var user = migration.NewRealm.GetOrMakeUser();

                // First User object of the old schema
                dynamic firstUser = migration.OldRealm.All(nameof(User)).First();

                // The new Email property is filled from the old object's Id value.
                user.Email = firstUser.Id;
            }

            // Version 2 To 3
            schemaVersion = 3;
        }

        private static void Migrate3To4(Migration migration, out ulong schemaVersion)
        {
            if (migration.OldRealm.All(nameof(Setting)).Any())
            {
                var setting = migration.OldRealm.All(nameof(Setting))?.First();
                // Falls back to true when the setting or its IsOutdoor value is null.
                var bIsOutdoor = setting?.IsOutdoor ?? true;

                // The value moves out of the database into preferences.
                PreferencesHelper.IsOutdoor = bIsOutdoor;
            }

            // Version 3 To 4
            schemaVersion = 4;
        }

        private static void Migrate4To5(Migration migration, out ulong schemaVersion)
        {
            // Version 4 To 5
            schemaVersion = 5;
        }

        private static void Migrate5To6(Migration migration, out ulong schemaVersion)
        {
            if (migration.OldRealm.All(nameof(RunningRecord)).Any())
            {
                foreach (var runningRecord in migration.OldRealm.All(nameof(RunningRecord)))
                {
                    // Matches each old record to its new counterpart by the LocalIndex key, then
                    // copies the old Overstride value into the property spelled OverStride.
                    var newRunningRecord = migration.NewRealm.Find<RunningRecord>(runningRecord.LocalIndex);
                    newRunningRecord.OverStride = runningRecord.Overstride;
                }

            }

            // Version 5 To 6
            schemaVersion = 6;
        }

        private static void Migrate6To7(Migration migration, out ulong schemaVersion)
        {
            if (migration.OldRealm.All(nameof(Preference)).Any())
            {
                foreach (var oldPreference in migration.OldRealm.All(nameof(Preference)))
                {
                    // Looks up the new Preference by the old object's Index key.
                    var newPreference = migration.NewRealm.Find<Preference>(oldPreference.Index);

                    // Preferences missing from the new realm are skipped rather than created.
                    if (newPreference != null)
                    {
                        // Copies the address from the old property spelled DeviceAddres. Every
                        // preference that is found also gets the same fixed ModelNo and
                        // FirmwareVersion.
                        newPreference.DeviceAddress = oldPreference.DeviceAddres;
                        newPreference.ModelNo = 100;
                        newPreference.FirmwareVersion = 'A';
                    }
                }
            }


            // Version 6 To 7
            schemaVersion = 7;
        }

        private static void Migrate7To8(Migration migration, out ulong schemaVersion)
        {
            // Unlike most steps, this one reads only the new realm and changes records in place,
            // without looking at old data.
            var runningRecords = migration.NewRealm.All<RunningRecord>();

            foreach (var record in runningRecords)
            {
                // Every existing running record gets Loaded set to true, whatever its earlier
                // state.
                record.Loaded = true;
            }

            // Version 7 To 8
            schemaVersion = 8;
        }

        private static void Migrate8To9(Migration migration, out ulong schemaVersion)
        {

            // Version 8 To 9
            schemaVersion = 9;
        }

        private static void Migrate9To10(Migration migration, out ulong schemaVersion)
        {
            // Version 9 To 10
            schemaVersion = 10;
        }

        private static void Migrate10To11(Migration migration, out ulong schemaVersion)
        {
            // Version 10 To 11
            schemaVersion = 11;
        }

        private static void Migrate11To12(Migration migration, out ulong schemaVersion)
        {
            // Version 11 To 12
            schemaVersion = 12;
        }

        private static void Migrate12To13(Migration migration, out ulong schemaVersion)
        {
            // Version 12 To 13
            schemaVersion = 13;
        }

        private static void Migrate13To14(Migration migration, out ulong schemaVersion)
        {
            if (migration.OldRealm.All(nameof(User)).Any())
            {
                // Reads the login token and temporary-sign flag from the first old User and moves
                // them into preferences.
                dynamic user = migration.OldRealm.All(nameof(User)).First();

                PreferencesHelper.Token = user.Token;
                PreferencesHelper.IsTempSigned = user.IsTempSigned;

                // host setting as china server setting.
                PreferencesHelper.Host = "https://cn.app-host.example";
                // The region code is set together with the host, so both preferences change
                // together for any migrated user.
                PreferencesHelper.HostingRegion = "cn";
            }

            // Version 13 To 14
            schemaVersion = 14;
        }

        private static void Migrate14To15(Migration migration, out ulong schemaVersion)
        {
            // Checks the new realm first so that GetOrMakeUser runs only when a user already
            // exists and never makes one.
            if (migration.NewRealm.All<User>().Any()) // null check for admin case.
            {
                var user = migration.NewRealm.GetOrMakeUser();
                user.Type = "EMAIL"; // Old Version is Email Login Method
            }

            // Version 14 To 15
            schemaVersion = 15;
        }

        /// <summary>
        /// Final step; reaching it leaves the version at 16, which no branch in the callback
        /// handles further.
        /// </summary>
        private static void Migrate15To16(Migration migration, out ulong schemaVersion)
        {
            // Version 15 To 16
            schemaVersion = 16;
        }
    }
}
