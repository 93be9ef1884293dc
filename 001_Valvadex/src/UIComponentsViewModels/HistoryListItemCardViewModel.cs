/*
 * Bindable view model for one entry in a running history list, holding the record index, title,
 * start time, duration, distance, pace, a loaded flag and a collection of path points. Every
 * property raises change notifications through SetProperty. Edits to the point collection are
 * forwarded as a change of PathCollection itself, so views bound to that property see points being
 * added or removed.
 */
using System;
using System.Collections.ObjectModel;
using Valvadex.Interface;
using Valvadex.Support.Extensions;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Valvadex.UIComponentsViewModels
{
    public class HistoryListItemCardViewModel : BindableBase, IHistoryListItem
    {
        private long _runningRecordIndex;
        private ImageSource _path;
        private string _runningTitle;
        private DateTime _startDateTime;
        private TimeSpan _duration;
        private double _distance;
        private TimeSpan _pace;
        private bool _isLoaded;
        
        public long RunningRecordIndex {
            get => _runningRecordIndex;
            set => SetProperty(ref _runningRecordIndex, value);
        }

        public string RunningTitle {
            get => _runningTitle;
            set => SetProperty(ref _runningTitle, value);
        }

        public DateTime StartDateTime {
            get => _startDateTime;
            set => SetProperty(ref _startDateTime, value);
        }

        public TimeSpan Duration {
            get => _duration;
            set => SetProperty(ref _duration, value);
        }

        public double Distance {
            get => _distance;
            set => SetProperty(ref _distance, value);
        }

        public TimeSpan Pace {
            get => _pace;
            set => SetProperty(ref _pace, value);
        }

        public bool IsLoaded {
            get => _isLoaded;
            set => SetProperty(ref _isLoaded, value);
        }

        private ObservableCollection<Point> _pathCollection;

        public ObservableCollection<Point> PathCollection
        {
            get => _pathCollection;
            set
            {
                // Detaching from the old collection before replacing it keeps a discarded
                // collection from still raising PathCollection changes on this object; a null
                // value leaves no handler attached.
                if (_pathCollection != null)
                    _pathCollection.CollectionChanged -= PathCollectionOnCollectionChanged;
                SetProperty(ref _pathCollection, value);
                if (_pathCollection != null)
                    _pathCollection.CollectionChanged += PathCollectionOnCollectionChanged;
            }
        }

        private void PathCollectionOnCollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Raising the property name instead of passing collection details along makes any
            // binding on PathCollection re-read the whole collection after each add, remove or
            // reset.
            RaisePropertyChanged(nameof(PathCollection));
        }

        public HistoryListItemCardViewModel()
        {
            StartDateTime = DateTimeExtension.Origin;
            // A new card starts with a dash as its title and zero duration, pace and distance
            // until real values are assigned.
            RunningTitle = "-";
            Duration = TimeSpan.Zero;
            Pace = TimeSpan.Zero;
            Distance = 0;
            IsLoaded = false;
            PathCollection = new ObservableCollection<Point>();
        }
    }
}
