// Stand-in for Realm (not served here): the store shared by every Realm of one configuration, kept in memory and saved to a JSON file after each commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Realms
{
    internal sealed class RealmStore
    {
        private static readonly Dictionary<string, RealmStore> _stores = new Dictionary<string, RealmStore>();
        private static readonly object _nullKey = new object();

        private readonly object _sync = new object();
        private readonly string _path;
        private readonly Dictionary<string, ClassData> _classes = new Dictionary<string, ClassData>();
        private readonly Dictionary<string, JArray> _raw = new Dictionary<string, JArray>();
        private readonly Dictionary<long, (string ClassName, JObject Row)> _rawById = new Dictionary<long, (string, JObject)>();
        private readonly Dictionary<string, JObject> _types = new Dictionary<string, JObject>();
        private readonly Dictionary<long, RealmObject> _byId = new Dictionary<long, RealmObject>();
        private readonly List<ISubscription> _subscriptions = new List<ISubscription>();
        private readonly List<RealmObject> _txRemoved = new List<RealmObject>();
        private readonly List<(RealmObject Alias, RealmObject Target, object[] Row)> _txAliases = new List<(RealmObject, RealmObject, object[])>();
        private Dictionary<string, JArray> _txRawRemoved;
        private ulong _schemaVersion;
        private long _nextId = 1;
        private Thread _writeThread;
        private Realm _writeRealm;

        private RealmStore(string path)
        {
            _path = path;
        }

        public bool IsInWrite => _writeThread != null;

        public static RealmStore Open(RealmConfiguration config)
        {
            lock (_stores)
            {
                var path = Path.GetFullPath(config.DatabasePath);
                if (_stores.TryGetValue(path, out var store))
                {
                    return store;
                }
                store = new RealmStore(path) { _schemaVersion = config.SchemaVersion };
                _stores[path] = store;
                if (File.Exists(path))
                {
                    var file = JObject.Parse(File.ReadAllText(path));
                    store._schemaVersion = (ulong)file["SchemaVersion"];
                    store._nextId = (long)file["NextId"];
                    foreach (var entry in (JObject)file["Classes"])
                    {
                        store.AddRaw(entry.Key, (JArray)entry.Value, (JObject)file["Types"]?[entry.Key]);
                    }
                    if (store._schemaVersion > config.SchemaVersion)
                    {
                        throw new InvalidOperationException($"Provided schema version {config.SchemaVersion} is less than last set version {store._schemaVersion}.");
                    }
                    if (store._schemaVersion < config.SchemaVersion)
                    {
                        store.Migrate(config);
                    }
                }
                return store;
            }
        }

        private void AddRaw(string className, JArray rows, JObject types)
        {
            _raw[className] = rows;
            _types[className] = types ?? new JObject();
            foreach (JObject row in rows)
            {
                _rawById[(long)row["$id"]] = (className, row);
            }
        }

        private void Migrate(RealmConfiguration config)
        {
            var oldStore = new RealmStore(null) { _schemaVersion = _schemaVersion };
            foreach (var entry in _raw)
            {
                oldStore.AddRaw(entry.Key, entry.Value, _types[entry.Key]);
            }
            var newRealm = new Realm(this, config);
            using (var transaction = newRealm.BeginWrite())
            {
                config.MigrationCallback?.Invoke(new Migration(new Realm(oldStore, config), newRealm), _schemaVersion);
                _schemaVersion = config.SchemaVersion;
                transaction.Commit();
            }
            lock (_sync)
            {
                Save();
            }
        }

        public Transaction BeginWrite(Realm realm)
        {
            lock (_sync)
            {
                while (_writeThread != null && _writeThread != Thread.CurrentThread)
                {
                    Monitor.Wait(_sync);
                }
                if (_writeThread != null)
                {
                    return new Transaction(this, true);
                }
                _writeThread = Thread.CurrentThread;
                _writeRealm = realm;
                return new Transaction(this, false);
            }
        }

        private void RequireWrite()
        {
            if (!IsInWrite)
            {
                throw new InvalidOperationException("Cannot modify managed objects outside of a write transaction.");
            }
        }

        private ClassData Materialize(Type type, Realm realm)
        {
            var schema = ClassSchema.For(type);
            if (_classes.TryGetValue(schema.Name, out var data))
            {
                if (data.Schema != schema)
                {
                    throw new InvalidOperationException($"Two model classes are named {schema.Name}.");
                }
                return data;
            }
            data = new ClassData { Schema = schema };
            _classes[schema.Name] = data;
            if (!_raw.Remove(schema.Name, out var rows))
            {
                return data;
            }
            var loaded = new List<(RealmObject, JObject)>();
            foreach (JObject row in rows)
            {
                var obj = schema.Create();
                Manage(obj, data, realm, (long)row["$id"]);
                foreach (var property in schema.Properties.Where(p => p.Kind == PropertyKind.Value))
                {
                    var token = row[property.Name];
                    if (token != null)
                    {
                        // A stored value that no longer converts to the property's type is
                        // skipped, and the property keeps its default. Realm instead refuses to
                        // open a changed schema without a migration.
                        try
                        {
                            property.Set(obj, token.ToObject(property.Info.PropertyType));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                loaded.Add((obj, row));
            }
            foreach (var (obj, row) in loaded)
            {
                foreach (var property in schema.Properties.Where(p => p.Kind != PropertyKind.Value))
                {
                    var token = row[property.Name];
                    if (token == null || token.Type == JTokenType.Null)
                    {
                        continue;
                    }
                    var target = Materialize(property.ElementType, realm);
                    var items = (token is JArray array ? array.ToArray() : new[] { token })
                        .Select(t => _byId.TryGetValue((long)t["$ref"], out var o) && o._store == this && !o._removed ? o : null)
                        .Where(o => o != null && target.Schema.Type.IsInstanceOfType(o)).ToList();
                    property.Set(obj, property.Kind == PropertyKind.List ? items : items.FirstOrDefault());
                }
            }
            foreach (var (obj, row) in loaded)
            {
                obj._committed = Capture(obj);
            }
            RebuildKeys(data);
            return data;
        }

        private void Manage(RealmObject obj, ClassData data, Realm realm, long id)
        {
            obj._store = this;
            obj._id = id;
            obj.Realm = realm;
            _nextId = Math.Max(_nextId, id + 1);
            _byId[id] = obj;
            data.Objects.Add(obj);
            data.Json = null;
            if (data.Schema.Helper != null)
            {
                obj._values = new Dictionary<string, object>();
            }
            foreach (var backlink in data.Schema.Backlinks)
            {
                backlink.Field.SetValue(obj, backlink.Make.Invoke(this, new object[] { obj, backlink.Property }));
            }
        }

        internal IQueryable<T> Backlink<T>(RealmObject owner, string propertyName) where T : RealmObject
        {
            var property = ClassSchema.For(typeof(T)).Properties.First(p => p.Name == propertyName);
            return new RealmResults<T>(this, owner.Realm, () => Snapshot<T>(owner.Realm).Where(o => ReferenceEquals(property.Get(o), owner)));
        }

        public T[] Snapshot<T>(Realm realm) where T : RealmObject
        {
            lock (_sync)
            {
                return Materialize(typeof(T), realm).Objects.Cast<T>().ToArray();
            }
        }

        public IQueryable<dynamic> AllDynamic(string className)
        {
            lock (_sync)
            {
                if (_classes.TryGetValue(className, out var data))
                {
                    return data.Objects.Cast<object>().ToArray().AsQueryable();
                }
                var rows = _raw.TryGetValue(className, out var raw) ? raw.Cast<JObject>() : Enumerable.Empty<JObject>();
                return rows.Select(r => (object)new DynamicRow(this, r, className)).ToArray().AsQueryable();
            }
        }

        // Old rows are read by name; each value comes back as the CLR type its class had when it was saved.
        public object FromToken(JToken token, string className, string propertyName)
        {
            var typeName = (string)_types[className][propertyName];
            switch (token)
            {
                case JArray array when typeName == null:
                    return array.Select(t => FromToken(t, className, propertyName)).ToList();
                case JObject obj when obj["$ref"] != null:
                    return _rawById.TryGetValue((long)obj["$ref"], out var target) ? new DynamicRow(this, target.Row, target.ClassName) : null;
                case JValue value:
                    return typeName == null || value.Value == null ? value.Value : value.ToObject(Type.GetType(typeName));
                default:
                    return null;
            }
        }

        public T Find<T>(object key, Realm realm) where T : RealmObject
        {
            lock (_sync)
            {
                var data = Materialize(typeof(T), realm);
                if (data.Schema.PrimaryKey == null)
                {
                    throw new InvalidOperationException($"{data.Schema.Name} has no primary key.");
                }
                return data.ByKey.TryGetValue(NormalizeKey(key), out var obj) ? (T)obj : null;
            }
        }

        private static object NormalizeKey(object key)
        {
            switch (key)
            {
                case null:
                    return _nullKey;
                case string text:
                    return text;
                default:
                    return Convert.ToInt64(key);
            }
        }

        private void RebuildKeys(ClassData data)
        {
            data.ByKey.Clear();
            if (data.Schema.PrimaryKey != null)
            {
                foreach (var obj in data.Objects)
                {
                    data.ByKey[NormalizeKey(data.Schema.PrimaryKey.Get(obj))] = obj;
                }
            }
        }

        public T Add<T>(T obj, bool update, Realm realm) where T : RealmObject
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            RequireWrite();
            lock (_sync)
            {
                if (obj._aliasOf != null)
                {
                    return (T)obj._aliasOf;
                }
                if (obj._store == this)
                {
                    FixGraph(obj, update, realm);
                    return obj;
                }
                if (obj._store != null)
                {
                    // This stub throws InvalidOperationException here, where Realm throws
                    // RealmObjectManagedByAnotherRealmException.
                    throw new InvalidOperationException("The object is already managed by another Realm.");
                }
                var data = Materialize(obj.GetType(), realm);
                var schema = data.Schema;
                var key = schema.PrimaryKey?.Get(obj);
                if (schema.PrimaryKey != null && data.ByKey.TryGetValue(NormalizeKey(key), out var existing))
                {
                    if (!update)
                    {
                        // This stub throws InvalidOperationException for a duplicate key, where
                        // Realm throws RealmDuplicatePrimaryKeyValueException.
                        throw new InvalidOperationException($"An object of class {schema.Name} with primary key {key} already exists.");
                    }
                    Merge(obj, existing, realm);
                    return (T)existing;
                }
                Manage(obj, data, realm, _nextId);
                if (schema.PrimaryKey != null)
                {
                    data.ByKey[NormalizeKey(key)] = obj;
                }
                if (schema.Helper != null)
                {
                    if (schema.PrimaryKey != null)
                    {
                        obj._values[schema.PrimaryKey.Name] = key;
                    }
                    schema.Helper.CopyToRealm(obj, update, false);
                }
                FixGraph(obj, update, realm);
                return obj;
            }
        }

        private void Merge(RealmObject source, RealmObject target, Realm realm)
        {
            var schema = ClassSchema.For(target.GetType());
            foreach (var property in schema.Properties.Where(p => p != schema.PrimaryKey))
            {
                property.Set(target, Resolved(property, property.Get(source), true, realm));
            }
            source._aliasOf = target;
            source._store = this;
            source.Realm = realm;
            if (schema.Helper != null)
            {
                source._values = target._values;
            }
            else
            {
                _txAliases.Add((source, target, Capture(source)));
            }
        }

        public RealmObject Resolve(RealmObject obj, bool update, Realm realm)
        {
            if (obj == null || (obj._store == this && obj._removed))
            {
                return null;
            }
            return obj._aliasOf ?? (obj._store == this ? obj : Add(obj, update, realm));
        }

        private object Resolved(PersistedProperty property, object value, bool update, Realm realm)
        {
            switch (property.Kind)
            {
                case PropertyKind.Object:
                    return Resolve((RealmObject)value, update, realm);
                case PropertyKind.List:
                    return value == null ? null : ((IEnumerable)value).Cast<RealmObject>().Select(o => Resolve(o, update, realm)).Where(o => o != null).ToList();
                default:
                    return value;
            }
        }

        private void FixGraph(RealmObject obj, bool update, Realm realm)
        {
            foreach (var property in ClassSchema.For(obj.GetType()).Properties)
            {
                if (property.Kind == PropertyKind.Value)
                {
                    continue;
                }
                var value = property.Get(obj);
                var items = property.Kind == PropertyKind.List ? ((IEnumerable)value)?.Cast<RealmObject>() : new[] { (RealmObject)value };
                if (items != null && items.Any(o => o != null && (o._store != this || o._removed || o._aliasOf != null)))
                {
                    property.Set(obj, Resolved(property, value, update, realm));
                }
            }
        }

        public void Remove(IEnumerable<RealmObject> objects)
        {
            RequireWrite();
            lock (_sync)
            {
                var removed = new HashSet<RealmObject>(objects.Select(o => o._aliasOf ?? o).Where(o => o._store == this && !o._removed));
                foreach (var data in _classes.Values)
                {
                    if (data.Objects.RemoveAll(removed.Contains) > 0)
                    {
                        data.Json = null;
                        RebuildKeys(data);
                    }
                }
                foreach (var obj in removed)
                {
                    obj._removed = true;
                    _byId.Remove(obj._id);
                    _txRemoved.Add(obj);
                }
            }
        }

        public void RemoveAll(Type type, Realm realm)
        {
            RequireWrite();
            lock (_sync)
            {
                if (type != null)
                {
                    Remove(Materialize(type, realm).Objects.ToList());
                    return;
                }
                Remove(_classes.Values.SelectMany(d => d.Objects).ToList());
                _txRawRemoved = _txRawRemoved ?? new Dictionary<string, JArray>();
                foreach (var entry in _raw)
                {
                    _txRawRemoved[entry.Key] = entry.Value;
                }
                _raw.Clear();
            }
        }

        private static object[] Capture(RealmObject obj)
        {
            var properties = ClassSchema.For(obj.GetType()).Properties;
            var row = new object[properties.Length];
            for (var i = 0; i < row.Length; i++)
            {
                var value = properties[i].Get(obj);
                row[i] = properties[i].Kind == PropertyKind.List && value != null ? ((IEnumerable)value).Cast<object>().ToArray() : value is byte[] bytes ? bytes.Clone() : value;
            }
            return row;
        }

        private static bool Same(object a, object b)
        {
            if (a is Array x && b is Array y)
            {
                return x.Length == y.Length && x.Cast<object>().SequenceEqual(y.Cast<object>(), ItemComparer.Instance);
            }
            return ItemComparer.Instance.Equals(a, b);
        }

        public void EndWrite(bool commit)
        {
            var deliveries = new List<Action>();
            lock (_sync)
            {
                try
                {
                    if (commit)
                    {
                        try
                        {
                            Commit(deliveries);
                        }
                        catch
                        {
                            Rollback();
                            throw;
                        }
                    }
                    else
                    {
                        Rollback();
                    }
                }
                finally
                {
                    _txRemoved.Clear();
                    _txAliases.Clear();
                    _txRawRemoved = null;
                    _writeThread = null;
                    _writeRealm = null;
                    Monitor.PulseAll(_sync);
                }
            }
            // Notifications run here on the committing thread as soon as the lock is released.
            // Realm delivers them later, on the thread that subscribed.
            foreach (var delivery in deliveries)
            {
                delivery();
            }
        }

        private void Commit(List<Action> deliveries)
        {
            foreach (var (alias, target, row) in _txAliases)
            {
                var properties = ClassSchema.For(target.GetType()).Properties;
                var now = Capture(alias);
                for (var i = 0; i < properties.Length; i++)
                {
                    if (!Same(now[i], row[i]))
                    {
                        properties[i].Set(target, Resolved(properties[i], properties[i].Get(alias), true, _writeRealm));
                    }
                }
            }
            foreach (var data in _classes.Values.ToList())
            {
                for (var i = 0; i < data.Objects.Count; i++)
                {
                    FixGraph(data.Objects[i], true, _writeRealm);
                }
            }
            var modified = new HashSet<RealmObject>();
            var changed = _txRemoved.Count > 0 || _txRawRemoved != null;
            foreach (var data in _classes.Values)
            {
                var dirty = false;
                foreach (var obj in data.Objects)
                {
                    if (obj._committed == null || !data.Schema.Unchanged(obj, obj._committed))
                    {
                        var row = Capture(obj);
                        if (obj._committed != null)
                        {
                            modified.Add(obj);
                        }
                        obj._committed = row;
                        dirty = true;
                    }
                }
                if (dirty)
                {
                    data.Json = null;
                    RebuildKeys(data);
                    changed = true;
                }
            }
            if (changed)
            {
                Save();
                foreach (var subscription in _subscriptions.ToList())
                {
                    var delivery = subscription.Check(modified);
                    if (delivery != null)
                    {
                        deliveries.Add(delivery);
                    }
                }
            }
        }

        private void Rollback()
        {
            foreach (var data in _classes.Values)
            {
                var added = data.Objects.Where(o => o._committed == null).ToList();
                data.Objects.RemoveAll(o => o._committed == null);
                foreach (var obj in added.Concat(_txRemoved.Where(o => o._committed == null && o.GetType() == data.Schema.Type)))
                {
                    _byId.Remove(obj._id);
                    obj._store = null;
                    obj.Realm = null;
                    obj._values = null;
                    obj._removed = false;
                }
                foreach (var obj in _txRemoved.Where(o => o._committed != null && data.Schema.Type == o.GetType()))
                {
                    obj._removed = false;
                    _byId[obj._id] = obj;
                    data.Objects.Add(obj);
                }
                data.Objects.Sort((a, b) => a._id.CompareTo(b._id));
                foreach (var obj in data.Objects.Where(o => !data.Schema.Unchanged(o, o._committed)))
                {
                    var row = Capture(obj);
                    for (var i = 0; i < row.Length; i++)
                    {
                        if (!Same(row[i], obj._committed[i]))
                        {
                            data.Schema.Properties[i].Set(obj, obj._committed[i]);
                        }
                    }
                }
                RebuildKeys(data);
                data.Json = null;
            }
            foreach (var entry in _txRawRemoved ?? new Dictionary<string, JArray>())
            {
                _raw[entry.Key] = entry.Value;
            }
            foreach (var (alias, target, row) in _txAliases)
            {
                alias._aliasOf = null;
                alias._store = null;
                alias.Realm = null;
            }
        }

        // Unchanged classes keep their serialised bytes, so a commit costs the classes it changed plus one file write.
        private void Save()
        {
            if (_path == null)
            {
                return;
            }
            // The whole store is written as one plain JSON text rather than in Realm's own file
            // format.
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            using (var stream = new FileStream(_path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None, 1 << 16))
            {
                void Write(string text)
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    stream.Write(bytes, 0, bytes.Length);
                }
                var types = new JObject();
                Write($"{{\"SchemaVersion\":{_schemaVersion},\"NextId\":{_nextId},\"Classes\":{{");
                var separator = "";
                foreach (var data in _classes.Values)
                {
                    data.Json = data.Json ?? ToJson(data.Objects);
                    Write(separator + JsonConvert.ToString(data.Schema.Name) + ":");
                    stream.Write(data.Json, 0, data.Json.Length);
                    types[data.Schema.Name] = new JObject(data.Schema.Properties.Where(p => p.Kind == PropertyKind.Value)
                        .Select(p => new JProperty(p.Name, (Nullable.GetUnderlyingType(p.Info.PropertyType) ?? p.Info.PropertyType).FullName)));
                    separator = ",";
                }
                foreach (var entry in _raw)
                {
                    Write(separator + JsonConvert.ToString(entry.Key) + ":" + entry.Value.ToString(Formatting.None));
                    types[entry.Key] = _types[entry.Key];
                    separator = ",";
                }
                Write("},\"Types\":" + types.ToString(Formatting.None) + "}");
                stream.SetLength(stream.Position);
            }
        }

        private static byte[] ToJson(List<RealmObject> objects)
        {
            var buffer = new MemoryStream();
            using (var writer = new JsonTextWriter(new StreamWriter(buffer, new UTF8Encoding(false))))
            {
                writer.WriteStartArray();
                foreach (var obj in objects)
                {
                    writer.WriteStartObject();
                    writer.WritePropertyName("$id");
                    writer.WriteValue(obj._id);
                    var properties = ClassSchema.For(obj.GetType()).Properties;
                    for (var i = 0; i < properties.Length; i++)
                    {
                        writer.WritePropertyName(properties[i].Name);
                        var value = obj._committed[i];
                        if (value == null)
                        {
                            writer.WriteNull();
                        }
                        else if (properties[i].Kind == PropertyKind.Value)
                        {
                            writer.WriteValue(value is char c ? c.ToString() : value);
                        }
                        else if (properties[i].Kind == PropertyKind.Object)
                        {
                            WriteRef(writer, (RealmObject)value);
                        }
                        else
                        {
                            writer.WriteStartArray();
                            foreach (RealmObject item in (object[])value)
                            {
                                WriteRef(writer, item);
                            }
                            writer.WriteEndArray();
                        }
                    }
                    writer.WriteEndObject();
                }
                writer.WriteEndArray();
            }
            return buffer.ToArray();
        }

        private static void WriteRef(JsonWriter writer, RealmObject target)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("$ref");
            writer.WriteValue(target._id);
            writer.WriteEndObject();
        }

        public IDisposable Subscribe(ISubscription subscription)
        {
            lock (_sync)
            {
                _subscriptions.Add(subscription);
            }
            return new Unsubscriber(() =>
            {
                lock (_sync)
                {
                    _subscriptions.Remove(subscription);
                }
            });
        }

        private sealed class ClassData
        {
            public ClassSchema Schema;
            public readonly List<RealmObject> Objects = new List<RealmObject>();
            public readonly Dictionary<object, RealmObject> ByKey = new Dictionary<object, RealmObject>();
            public byte[] Json;
        }

        private sealed class ItemComparer : IEqualityComparer<object>
        {
            public static readonly ItemComparer Instance = new ItemComparer();

            public new bool Equals(object a, object b)
            {
                return a is RealmObject || b is RealmObject ? ReferenceEquals(a, b) : object.Equals(a, b);
            }

            public int GetHashCode(object obj)
            {
                return 0;
            }
        }

        private sealed class Unsubscriber : IDisposable
        {
            private Action _dispose;

            public Unsubscriber(Action dispose)
            {
                _dispose = dispose;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref _dispose, null)?.Invoke();
            }
        }
    }
}
