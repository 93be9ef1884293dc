// Stand-in for Xamarin.FFImageLoading (not served here): preloading reports success at once, as nothing is drawn.
using System;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public Work.TaskParameter LoadCompiledResource(string resourceName)
        {
            return new Work.TaskParameter(resourceName);
        }
    }
}

namespace FFImageLoading.Work
{
    public interface IScheduledWork
    {
        bool IsCompleted { get; }
    }

    public class TaskParameter : IScheduledWork
    {
        private Action _success;
        private Action<Exception> _error;
        private Action<IScheduledWork> _finish;

        internal TaskParameter(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public bool IsCompleted { get; private set; }

        public TaskParameter Success(Action action)
        {
            _success = action;
            return this;
        }

        public TaskParameter Error(Action<Exception> action)
        {
            _error = action;
            return this;
        }

        public TaskParameter Finish(Action<IScheduledWork> action)
        {
            _finish = action;
            return this;
        }

        /// <summary>
        /// Marks the work complete and runs Success then Finish at once, never Error, whereas the
        /// real library loads the resource in the background.
        /// </summary>
        public IScheduledWork Preload()
        {
            IsCompleted = true;
            _success?.Invoke();
            _finish?.Invoke(this);
            return this;
        }
    }
}
