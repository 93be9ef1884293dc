/*
 * Backs a list view test page: a refresh command drives a busy flag, and a grouped history
 * collection is exposed for binding.
 */
using System;
using System.Collections.ObjectModel;
using Valvadex.Interface;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Realms;
using Task = System.Threading.Tasks.Task;

namespace Valvadex.ViewModels.Tests
{
    public class ListViewTestPageViewModel : BindableBase
    {
        public DelegateCommand AddCommand { get; set; }
        public DelegateCommand ReverseCommand { get; set; }
        public DelegateCommand RefreshCommand { get; set; }

        public ListViewTestPageViewModel()
        {
            AddCommand = new DelegateCommand(Add);
            ReverseCommand = new DelegateCommand(Reverse);
            RefreshCommand = new DelegateCommand(Refresh);
        }

        private void Add()
        {
        }

        private void Reverse()
        {

        }

        /// <summary>
        /// Holds IsRefreshing true for one second so a bound refresh indicator shows and then
        /// clears; because the method is async void, the command returns at once.
        /// </summary>
        private async void Refresh()
        {
            IsRefreshing = true;
            await Task.Delay(1000);
            IsRefreshing = false;
        }

        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        private ObservableCollection<IHistoryListGroup> _groupedRunningHistoryList;
        /// <summary>
        /// Replacing the collection raises PropertyChanged; changes to its items are reported by
        /// the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<IHistoryListGroup> GroupedRunningHistoryList
        {
            get => _groupedRunningHistoryList;
            set => SetProperty(ref _groupedRunningHistoryList, value);
        }
    }
}
