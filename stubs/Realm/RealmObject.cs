// Stand-in for Realm (not served here): the base of every stored model; plain auto-properties are the storage, woven ones keep their values here.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Realms
{
    public class RealmObject : INotifyPropertyChanged
    {
        internal RealmStore _store;
        internal long _id;
        internal object[] _committed;
        internal Dictionary<string, object> _values;
        internal RealmObject _aliasOf;
        internal bool _removed;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsManaged => _store != null;

        public bool IsValid => !_removed;

        public Realm Realm { get; internal set; }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected T GetRealmIntegerValue<T>(string propertyName) where T : struct
        {
            return Read(propertyName) is T value ? value : default;
        }

        protected T? GetNullableRealmIntegerValue<T>(string propertyName) where T : struct
        {
            return (T?)Read(propertyName);
        }

        protected void SetRealmIntegerValueUnique<T>(string propertyName, T value) where T : struct
        {
            Write(propertyName, value);
        }

        protected void SetNullableRealmIntegerValue<T>(string propertyName, T? value) where T : struct
        {
            Write(propertyName, value);
        }

        protected bool? GetNullableBooleanValue(string propertyName)
        {
            return (bool?)Read(propertyName);
        }

        protected void SetNullableBooleanValue(string propertyName, bool? value)
        {
            Write(propertyName, value);
        }

        protected float? GetNullableSingleValue(string propertyName)
        {
            return (float?)Read(propertyName);
        }

        protected void SetNullableSingleValue(string propertyName, float? value)
        {
            Write(propertyName, value);
        }

        protected T GetObjectValue<T>(string propertyName) where T : RealmObject
        {
            return (T)Read(propertyName);
        }

        protected void SetObjectValue<T>(string propertyName, T value) where T : RealmObject
        {
            Write(propertyName, _store.Resolve(value, true, Realm));
        }

        private object Read(string propertyName)
        {
            return _values != null && _values.TryGetValue(propertyName, out var value) ? value : null;
        }

        private void Write(string propertyName, object value)
        {
            if (!_store.IsInWrite)
            {
                // This stub throws InvalidOperationException here, where Realm throws its own
                // RealmInvalidTransactionException.
                throw new InvalidOperationException("Cannot modify managed objects outside of a write transaction.");
            }
            _values[propertyName] = value;
        }
    }
}
