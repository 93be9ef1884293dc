// Stand-in for Realm (not served here): the Realm instance, its configuration, transactions and migrations.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Realms
{
    public class Realm : IDisposable
    {
        private readonly RealmStore _store;

        internal Realm(RealmStore store, RealmConfigurationBase config)
        {
            _store = store;
            Config = config;
        }

        internal RealmConfigurationBase Config { get; }

        public static Realm GetInstance(RealmConfigurationBase config = null)
        {
            config = config ?? RealmConfigurationBase.DefaultConfiguration;
            return new Realm(RealmStore.Open((RealmConfiguration)config), config);
        }

        public static Task<Realm> GetInstanceAsync(RealmConfigurationBase config = null)
        {
            return Task.FromResult(GetInstance(config));
        }

        public IQueryable<T> All<T>() where T : RealmObject
        {
            return new RealmResults<T>(_store, this, () => _store.Snapshot<T>(this));
        }

        public IQueryable<dynamic> All(string className)
        {
            return _store.AllDynamic(className);
        }

        public T Find<T>(long? primaryKey) where T : RealmObject
        {
            return _store.Find<T>(primaryKey, this);
        }

        public T Find<T>(string primaryKey) where T : RealmObject
        {
            return _store.Find<T>(primaryKey, this);
        }

        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            return _store.Add(obj, update, this);
        }

        public void Remove(RealmObject obj)
        {
            _store.Remove(new[] { obj });
        }

        public void RemoveRange<T>(IQueryable<T> range) where T : RealmObject
        {
            _store.Remove(range.ToList());
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            _store.RemoveAll(typeof(T), this);
        }

        public void RemoveAll()
        {
            _store.RemoveAll(null, this);
        }

        public Transaction BeginWrite()
        {
            return _store.BeginWrite(this);
        }

        public void Write(Action action)
        {
            using (var transaction = BeginWrite())
            {
                action();
                transaction.Commit();
            }
        }

        public Task WriteAsync(Action<Realm> action)
        {
            return Task.Run(() =>
            {
                using (var realm = GetInstance(Config))
                {
                    realm.Write(() => action(realm));
                }
            });
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Realm, where it closes the instance.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Transaction : IDisposable
    {
        private readonly RealmStore _store;
        private bool _done;

        /// <summary>
        /// A nested transaction starts out done, so its Commit, Rollback and Dispose do nothing.
        /// Realm itself throws when a write is begun on an instance already in one.
        /// </summary>
        internal Transaction(RealmStore store, bool nested)
        {
            _store = store;
            _done = nested;
        }

        public void Commit()
        {
            End(true);
        }

        public void Rollback()
        {
            End(false);
        }

        public void Dispose()
        {
            End(false);
        }

        private void End(bool commit)
        {
            if (!_done)
            {
                _done = true;
                _store.EndWrite(commit);
            }
        }
    }

    public abstract class RealmConfigurationBase
    {
        private static RealmConfigurationBase _default;

        public static RealmConfigurationBase DefaultConfiguration
        {
            get => _default ?? (_default = new RealmConfiguration());
            set => _default = value;
        }

        public string DatabasePath { get; protected set; }

        /// <summary>
        /// This stub keeps the key but never reads it, so the JSON file is not encrypted. Realm
        /// encrypts its file with the key.
        /// </summary>
        public byte[] EncryptionKey { get; set; }

        public ulong SchemaVersion { get; set; }
    }

    public class RealmConfiguration : RealmConfigurationBase
    {
        public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);

        public RealmConfiguration(string optionalPath = null)
        {
            var folder = Environment.GetEnvironmentVariable("VALVADEX_DATA_DIR");
            folder = string.IsNullOrEmpty(folder) ? ".valvadex-data" : folder;
            DatabasePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, optionalPath ?? "default.realm"));
        }

        public MigrationCallbackDelegate MigrationCallback { get; set; }
    }

    public class Migration
    {
        internal Migration(Realm oldRealm, Realm newRealm)
        {
            OldRealm = oldRealm;
            NewRealm = newRealm;
        }

        public Realm OldRealm { get; }

        public Realm NewRealm { get; }
    }
}
