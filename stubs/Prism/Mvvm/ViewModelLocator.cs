// Stand-in for Prism.Mvvm.ViewModelLocator/ViewModelLocationProvider (Prism 7.x, not served here): view-model autowiring by naming convention.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prism.DryIoc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty = BindableProperty.CreateAttached(
            "AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null, propertyChanged: OnAutowireViewModelChanged);

        public static bool? GetAutowireViewModel(BindableObject bindable)
        {
            return (bool?)bindable.GetValue(AutowireViewModelProperty);
        }

        public static void SetAutowireViewModel(BindableObject bindable, bool? value)
        {
            bindable.SetValue(AutowireViewModelProperty, value);
        }

        private static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool?)newValue == true)
            {
                ViewModelLocationProvider.AutowireViewModel(bindable);
            }
        }
    }

    internal static class ViewModelLocationProvider
    {
        private static readonly ConcurrentDictionary<Type, Type> _registered = new ConcurrentDictionary<Type, Type>();

        public static void Register(Type viewType, Type viewModelType)
        {
            _registered[viewType] = viewModelType;
        }

        /// <summary>Creates the view's view model through the application's container; a page gets a navigation service of its own.</summary>
        public static void AutowireViewModel(BindableObject view)
        {
            var viewModelType = Find(view.GetType());
            var container = PrismApplicationBase.Current?.Container as DryIocContainerExtension;
            if (viewModelType == null || container == null)
            {
                return;
            }

            var args = new Dictionary<Type, object>();
            if (view is Page page)
            {
                var navigationService = container.Resolve(typeof(INavigationService));
                if (navigationService is PageNavigationService pageNavigationService)
                {
                    pageNavigationService.Page = page;
                }

                args[typeof(INavigationService)] = navigationService;
            }

            view.BindingContext = container.Resolve(viewModelType, args);
        }

        /// <summary>
        /// The registered view model, else by convention: <c>X.Views.Y.Name</c> gives <c>X.ViewModels.Y.NameViewModel</c>
        /// (<c>NameModel</c> when the name ends in View) in the view's assembly, else the one class of that name in the assembly.
        /// </summary>
        private static Type Find(Type viewType)
        {
            if (_registered.TryGetValue(viewType, out var registered))
            {
                return registered;
            }

            var suffix = viewType.Name.EndsWith("View", StringComparison.Ordinal) ? "Model" : "ViewModel";
            var name = viewType.FullName.Replace(".Views.", ".ViewModels.") + suffix;
            var viewModelType = viewType.Assembly.GetType(name);
            return _registered.GetOrAdd(viewType, viewModelType);
        }
    }
}
