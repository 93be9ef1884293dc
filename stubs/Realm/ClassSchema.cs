// Stand-in for Realm (not served here): what of a model class is stored, found by reflection instead of by weaving.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Realms.Weaving;

namespace Realms
{
    internal enum PropertyKind
    {
        Value,
        Object,
        List
    }

    internal sealed class PersistedProperty
    {
        public PropertyInfo Info;
        public FieldInfo BackingField;
        public PropertyKind Kind;
        public Type ElementType;
        public Func<RealmObject, object> Getter;

        public string Name => Info.Name;

        public object Get(RealmObject obj)
        {
            if (obj._values != null)
            {
                return obj._values.TryGetValue(Name, out var value) ? value : null;
            }
            return Getter(obj);
        }

        public void Set(RealmObject obj, object value)
        {
            if (Kind == PropertyKind.List)
            {
                var list = (IList)Get(obj);
                if (list == null)
                {
                    list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(ElementType));
                    SetRaw(obj, list);
                }
                list.Clear();
                foreach (var item in (IEnumerable)value ?? Array.Empty<object>())
                {
                    list.Add(item);
                }
                return;
            }
            SetRaw(obj, value);
        }

        private void SetRaw(RealmObject obj, object value)
        {
            if (obj._values != null)
            {
                obj._values[Name] = value;
            }
            else if (Info.SetMethod != null)
            {
                Info.SetValue(obj, value);
            }
            else
            {
                BackingField.SetValue(obj, value);
            }
        }
    }

    internal sealed class ClassSchema
    {
        private static readonly ConcurrentDictionary<Type, ClassSchema> _cache = new ConcurrentDictionary<Type, ClassSchema>();

        public Type Type;
        public string Name;
        public PersistedProperty[] Properties;
        public PersistedProperty PrimaryKey;
        public IRealmObjectHelper Helper;
        public Func<RealmObject, object[], bool> Unchanged;
        public List<(FieldInfo Field, MethodInfo Make, string Property)> Backlinks = new List<(FieldInfo, MethodInfo, string)>();

        public static ClassSchema For(Type type)
        {
            return _cache.GetOrAdd(type, Build);
        }

        public RealmObject Create()
        {
            return Helper?.CreateInstance() ?? (RealmObject)Activator.CreateInstance(Type, true);
        }

        private static ClassSchema Build(Type type)
        {
            var schema = new ClassSchema { Type = type, Name = type.Name };
            var woven = type.GetCustomAttribute<WovenAttribute>();
            if (woven != null)
            {
                schema.Helper = (IRealmObjectHelper)Activator.CreateInstance(woven.HelperType, true);
            }
            var properties = new List<PersistedProperty>();
            for (var t = type; t != typeof(RealmObject) && t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (var info in t.GetProperties(flags))
                {
                    var field = t.GetField("<" + info.Name + ">k__BackingField", flags);
                    var backlink = info.GetCustomAttribute<BacklinkAttribute>();
                    if (backlink != null && field != null)
                    {
                        var make = typeof(RealmStore).GetMethod(nameof(RealmStore.Backlink), BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(info.PropertyType.GetGenericArguments()[0]);
                        schema.Backlinks.Add((field, make, backlink.Property));
                        continue;
                    }
                    var isWoven = info.IsDefined(typeof(WovenPropertyAttribute));
                    if (info.GetIndexParameters().Length > 0 || info.IsDefined(typeof(IgnoredAttribute)) || (field == null && !isWoven))
                    {
                        continue;
                    }
                    var property = new PersistedProperty { Info = info, BackingField = field };
                    var propertyType = info.PropertyType;
                    if (typeof(RealmObject).IsAssignableFrom(propertyType))
                    {
                        property.Kind = PropertyKind.Object;
                        property.ElementType = propertyType;
                    }
                    else if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(IList<>)
                        && typeof(RealmObject).IsAssignableFrom(propertyType.GetGenericArguments()[0]))
                    {
                        property.Kind = PropertyKind.List;
                        property.ElementType = propertyType.GetGenericArguments()[0];
                    }
                    else if (info.SetMethod == null)
                    {
                        continue;
                    }
                    if (info.IsDefined(typeof(PrimaryKeyAttribute)))
                    {
                        schema.PrimaryKey = property;
                    }
                    properties.Add(property);
                }
            }
            schema.Properties = properties.ToArray();
            var obj = Expression.Parameter(typeof(RealmObject), "obj");
            var row = Expression.Parameter(typeof(object[]), "row");
            Expression unchanged = Expression.Constant(true);
            for (var i = 0; i < schema.Properties.Length; i++)
            {
                var property = schema.Properties[i];
                var value = Expression.Property(Expression.Convert(obj, property.Info.DeclaringType), property.Info);
                property.Getter = Expression.Lambda<Func<RealmObject, object>>(Expression.Convert(value, typeof(object)), obj).Compile();
                var old = Expression.ArrayIndex(row, Expression.Constant(i));
                var propertyType = property.Info.PropertyType;
                Expression same = property.Kind == PropertyKind.Object ? Expression.ReferenceEqual(old, value)
                    : property.Kind == PropertyKind.List || propertyType == typeof(byte[]) ? Expression.Call(typeof(ClassSchema).GetMethod(nameof(SameItems)), old, Expression.Convert(value, typeof(IEnumerable)))
                    : Expression.Call(Expression.Property(null, typeof(EqualityComparer<>).MakeGenericType(propertyType).GetProperty("Default")), "Equals", null, Expression.Convert(old, propertyType), value);
                unchanged = Expression.AndAlso(unchanged, same);
            }
            schema.Unchanged = Expression.Lambda<Func<RealmObject, object[], bool>>(unchanged, obj, row).Compile();
            return schema;
        }

        // Lists of objects compare by identity, byte arrays by content.
        public static bool SameItems(object old, IEnumerable now)
        {
            if (old == null || now == null)
            {
                return old == null && now == null;
            }
            var enumerator = now.GetEnumerator();
            foreach (var item in (IEnumerable)old)
            {
                if (!enumerator.MoveNext() || !(item is RealmObject ? ReferenceEquals(item, enumerator.Current) : Equals(item, enumerator.Current)))
                {
                    return false;
                }
            }
            return !enumerator.MoveNext();
        }
    }
}
