// Stand-in for Prism's region manager: a region shows one view at a time in a ContentControl.
// Views are created by their registered name the first time and reused after; navigation is
// synchronous.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Prism.Regions
{
    public interface IRegionManager
    {
        IDictionary<string, IRegion> Regions { get; }
    }

    public interface IRegion
    {
        IEnumerable<object> ActiveViews { get; }

        void RequestNavigate(string viewName);

        void RemoveAll();
    }

    public class RegionManager : IRegionManager
    {
        private readonly Dictionary<string, Func<object>> viewFactories = new Dictionary<string, Func<object>>();

        public IDictionary<string, IRegion> Regions { get; } = new Dictionary<string, IRegion>();

        public void RegisterViewWithName(string viewName, Func<object> factory)
        {
            viewFactories[viewName] = factory;
        }

        public void AddRegion(string regionName, ContentControl host)
        {
            Regions[regionName] = new Region(host, viewFactories);
        }

        private class Region : IRegion
        {
            private readonly ContentControl host;
            private readonly Dictionary<string, Func<object>> viewFactories;
            private readonly Dictionary<string, object> views = new Dictionary<string, object>();

            public Region(ContentControl host, Dictionary<string, Func<object>> viewFactories)
            {
                this.host = host;
                this.viewFactories = viewFactories;
            }

            public IEnumerable<object> ActiveViews => host.Content == null ? Enumerable.Empty<object>() : new[] { host.Content };

            public void RequestNavigate(string viewName)
            {
                if (!views.TryGetValue(viewName, out var view))
                {
                    // An unregistered name throws KeyNotFoundException to the caller here, while
                    // Prism reports the failed navigation through its callback.
                    view = viewFactories[viewName]();
                    views[viewName] = view;
                }
                host.Content = view;
            }

            public void RemoveAll()
            {
                views.Clear();
                host.Content = null;
            }
        }
    }
}
