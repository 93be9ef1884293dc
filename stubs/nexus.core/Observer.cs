// Stand-in for nexus.core (not served here): the Subscribe(Action) extension its importers call.
using System;

namespace nexus.core
{
    public static class Observer
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError = null, Action onCompleted = null)
        {
            return source.Subscribe(new ActionObserver<T>(onNext, onError, onCompleted));
        }

        private sealed class ActionObserver<T> : IObserver<T>
        {
            private readonly Action<T> _onNext;
            private readonly Action<Exception> _onError;
            private readonly Action _onCompleted;

            public ActionObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
            {
                _onNext = onNext;
                _onError = onError;
                _onCompleted = onCompleted;
            }

            public void OnNext(T value)
            {
                _onNext?.Invoke(value);
            }

            public void OnError(Exception error)
            {
                _onError?.Invoke(error);
            }

            public void OnCompleted()
            {
                _onCompleted?.Invoke();
            }
        }
    }
}
