// Stand-in for Prism.AppModel and Prism's IActiveAware/IPlatformInitializer (Prism 7.x, not served here).
using System;
using Prism.Ioc;

namespace Prism.AppModel
{
    public interface IPageLifecycleAware
    {
        void OnAppearing();

        void OnDisappearing();
    }

    public interface IApplicationLifecycleAware
    {
        void OnResume();

        void OnSleep();
    }
}

namespace Prism
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }

    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}
