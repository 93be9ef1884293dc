// Stand-in for Realm (not served here): live queries (LINQ to objects over the store), change notifications and dynamic rows of old schemas.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Realms
{
    public delegate void NotificationCallbackDelegate<T>(IRealmCollection<T> sender, ChangeSet changes, Exception error);

    public interface IRealmCollection<out T> : IReadOnlyList<T>
    {
    }

    public class ChangeSet
    {
        internal ChangeSet(int[] insertedIndices, int[] modifiedIndices, int[] deletedIndices)
        {
            InsertedIndices = insertedIndices;
            ModifiedIndices = modifiedIndices;
            DeletedIndices = deletedIndices;
        }

        public int[] InsertedIndices { get; }

        public int[] ModifiedIndices { get; }

        public int[] DeletedIndices { get; }
    }

    public static class CollectionExtensions
    {
        public static IDisposable SubscribeForNotifications<T>(this IQueryable<T> results, NotificationCallbackDelegate<T> callback) where T : RealmObject
        {
            var realmResults = results as RealmResults<T> ?? throw new ArgumentException("Only queries of a Realm can be subscribed to.", nameof(results));
            var subscription = new Subscription<T>(realmResults, callback);
            var token = realmResults.Store.Subscribe(subscription);
            subscription.Deliver(new List<T>(subscription.Last), null);
            return token;
        }
    }

    internal interface ISubscription
    {
        Action Check(HashSet<RealmObject> modified);
    }

    internal sealed class Subscription<T> : ISubscription where T : RealmObject
    {
        private readonly RealmResults<T> _results;
        private readonly NotificationCallbackDelegate<T> _callback;
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        public Subscription(RealmResults<T> results, NotificationCallbackDelegate<T> callback)
        {
            _results = results;
            _callback = callback;
            Last = results.ToList();
        }

        public List<T> Last { get; private set; }

        public Action Check(HashSet<RealmObject> modified)
        {
            var now = _results.ToList();
            var before = Last;
            Last = now;
            var oldSet = new HashSet<T>(before);
            var newSet = new HashSet<T>(now);
            var changes = new ChangeSet(
                Enumerable.Range(0, now.Count).Where(i => !oldSet.Contains(now[i])).ToArray(),
                Enumerable.Range(0, before.Count).Where(i => newSet.Contains(before[i]) && modified.Contains(before[i])).ToArray(),
                Enumerable.Range(0, before.Count).Where(i => !newSet.Contains(before[i])).ToArray());
            if (changes.InsertedIndices.Length + changes.ModifiedIndices.Length + changes.DeletedIndices.Length == 0)
            {
                return null;
            }
            return () => Deliver(now, changes);
        }

        public void Deliver(List<T> items, ChangeSet changes)
        {
            if (_context != null)
            {
                _context.Post(_ => _callback(new Snapshot(items), changes, null), null);
            }
            else
            {
                _callback(new Snapshot(items), changes, null);
            }
        }

        /// <summary>
        /// The callback's sender is a fixed list of the items as of this check. Realm passes the
        /// live collection itself, which keeps reflecting later writes.
        /// </summary>
        private sealed class Snapshot : IRealmCollection<T>
        {
            private readonly List<T> _items;

            public Snapshot(List<T> items)
            {
                _items = items;
            }

            public T this[int index] => _items[index];

            public int Count => _items.Count;

            public IEnumerator<T> GetEnumerator()
            {
                return _items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }

    internal sealed class RealmResults<T> : IOrderedQueryable<T>
    {
        private readonly IQueryable<T> _inner;

        public RealmResults(RealmStore store, Realm realm, Func<IEnumerable<T>> source)
            : this(store, realm, new EnumerableQuery<T>(new LiveSource(source)))
        {
        }

        public RealmResults(RealmStore store, Realm realm, IQueryable<T> inner)
        {
            Store = store;
            _inner = inner;
            Provider = new QueryProvider(store, realm, inner.Provider);
        }

        public RealmStore Store { get; }

        public Type ElementType => typeof(T);

        public Expression Expression => _inner.Expression;

        public IQueryProvider Provider { get; }

        public IEnumerator<T> GetEnumerator()
        {
            return _inner.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private sealed class LiveSource : IEnumerable<T>
        {
            private readonly Func<IEnumerable<T>> _source;

            public LiveSource(Func<IEnumerable<T>> source)
            {
                _source = source;
            }

            public IEnumerator<T> GetEnumerator()
            {
                return _source().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }

    internal sealed class QueryProvider : ExpressionVisitor, IQueryProvider
    {
        private static readonly System.Reflection.MethodInfo _bytesEqual = typeof(QueryProvider).GetMethod(nameof(BytesEqual));
        private readonly RealmStore _store;
        private readonly Realm _realm;
        private readonly IQueryProvider _inner;

        public QueryProvider(RealmStore store, Realm realm, IQueryProvider inner)
        {
            _store = store;
            _realm = realm;
            _inner = inner;
        }

        public static bool BytesEqual(byte[] a, byte[] b)
        {
            return a == null || b == null ? a == b : a.AsSpan().SequenceEqual(b);
        }

        /// <summary>
        /// Every LINQ operator and expression runs here through LINQ to objects. Realm's query
        /// translator throws NotSupportedException for any operator or expression it cannot
        /// translate.
        /// </summary>
        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new RealmResults<TElement>(_store, _realm, _inner.CreateQuery<TElement>(Visit(expression)));
        }

        public IQueryable CreateQuery(Expression expression)
        {
            return _inner.CreateQuery(Visit(expression));
        }

        public TResult Execute<TResult>(Expression expression)
        {
            return _inner.Execute<TResult>(Visit(expression));
        }

        public object Execute(Expression expression)
        {
            return _inner.Execute(Visit(expression));
        }

        // Realm compares byte arrays by content, LINQ to objects by reference.
        protected override Expression VisitBinary(BinaryExpression node)
        {
            if ((node.NodeType == ExpressionType.Equal || node.NodeType == ExpressionType.NotEqual) && node.Left.Type == typeof(byte[]) && node.Right.Type == typeof(byte[]))
            {
                Expression call = Expression.Call(_bytesEqual, Visit(node.Left), Visit(node.Right));
                return node.NodeType == ExpressionType.Equal ? call : Expression.Not(call);
            }
            return base.VisitBinary(node);
        }
    }

    internal sealed class DynamicRow : DynamicObject
    {
        private readonly RealmStore _store;
        private readonly JObject _row;
        private readonly string _className;

        public DynamicRow(RealmStore store, JObject row, string className)
        {
            _store = store;
            _row = row;
            _className = className;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var token = _row[binder.Name];
            result = token == null ? null : _store.FromToken(token, _className, binder.Name);
            return token != null;
        }
    }
}
