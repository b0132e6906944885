// Stand-in for Prism 5's regions (Microsoft.Practices.Prism.Regions): a RegionManager holds named regions,
// adds views registered with a region, and navigates a region to a view registered by name in the Unity
// container, calling INavigationAware on the views (and on their DataContext) as Prism does. A region is
// shown in the ContentControl that names it with RegionManager.RegionName, below an element that carries
// the region manager (RegionManager.SetRegionManager).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        void RequestNavigate(string regionName, string source);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegion
    {
        string Name { get; }

        IEnumerable<object> Views { get; }

        IEnumerable<object> ActiveViews { get; }

        void Add(object view);

        void Activate(object view);

        void Remove(object view);
    }

    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);

        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public class NavigationContext
    {
        public NavigationContext(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    /// <summary>A region with one active view at a time, shown as the Content of its host.</summary>
    public class Region : IRegion
    {
        private readonly List<object> _views = new List<object>();
        private readonly Dictionary<object, string> _viewNames = new Dictionary<object, string>();
        private object _activeView;
        private ContentControl _host;

        public Region(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public IEnumerable<object> Views
        {
            get { return _views; }
        }

        public IEnumerable<object> ActiveViews
        {
            get { return _activeView == null ? new object[0] : new[] { _activeView }; }
        }

        internal ContentControl Host
        {
            get { return _host; }
            set
            {
                _host = value;
                _host.Content = _activeView;
            }
        }

        public void Add(object view)
        {
            Add(view, null);
        }

        internal void Add(object view, string viewName)
        {
            // Adding a view already in the region adds it again here, whereas Prism throws
            // InvalidOperationException.
            _views.Add(view);
            if (viewName != null)
                _viewNames[view] = viewName;
            if (_activeView == null)
                Activate(view);
        }

        public void Activate(object view)
        {
            if (!_views.Contains(view))
                throw new ArgumentException("The view is not in the region " + Name + ".", nameof(view));
            _activeView = view;
            if (_host != null)
                _host.Content = view;
        }

        public void Remove(object view)
        {
            // A view that is not in the region is ignored here, whereas Prism throws
            // ArgumentException.
            _views.Remove(view);
            _viewNames.Remove(view);
            if (_activeView == view)
            {
                _activeView = null;
                if (_host != null)
                    _host.Content = null;
            }
        }

        internal bool HasName(object view, string viewName)
        {
            string name;
            return (_viewNames.TryGetValue(view, out name) && name == viewName)
                   || view.GetType().Name == viewName || view.GetType().FullName == viewName;
        }
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        private readonly IUnityContainer _container;
        private readonly RegionCollection _regions = new RegionCollection();

        public RegionManager(IUnityContainer container)
        {
            _container = container;
        }

        public IRegionCollection Regions
        {
            get { return _regions; }
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        /// <summary>Resolves the view type from the container and adds it to the region.</summary>
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            // The view is resolved at once, even before any host names the region, whereas Prism
            // resolves it when the region is created.
            _regions.GetOrAdd(regionName).Add(_container.Resolve(viewType, null));
            return this;
        }

        /// <summary>
        /// Activates the region's view of that name if it is a navigation target, else resolves a new view
        /// registered under that name (RegisterType&lt;object, TView&gt;(name)) and adds it.
        /// </summary>
        public void RequestNavigate(string regionName, string source)
        {
            Region region = _regions.GetOrAdd(regionName);
            // A query string in source stays part of the view name here; Prism parses it into
            // NavigationContext.Parameters, which this stub lacks.
            NavigationContext context = new NavigationContext(new Uri(source, UriKind.RelativeOrAbsolute));
            object view = region.Views.FirstOrDefault(v => region.HasName(v, source)
                                                           && NavigationAware(v).All(n => n.IsNavigationTarget(context)));
            foreach (object active in region.ActiveViews.Where(v => v != view).ToList())
                foreach (INavigationAware aware in NavigationAware(active))
                    aware.OnNavigatedFrom(context);
            if (view == null)
            {
                view = _container.Resolve(typeof(object), source);
                region.Add(view, source);
            }
            region.Activate(view);
            foreach (INavigationAware aware in NavigationAware(view))
                aware.OnNavigatedTo(context);
        }

        private static IEnumerable<INavigationAware> NavigationAware(object view)
        {
            if (view is INavigationAware)
                yield return (INavigationAware)view;
            FrameworkElement element = view as FrameworkElement;
            if (element != null && element.DataContext is INavigationAware)
                yield return (INavigationAware)element.DataContext;
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContentControl host = d as ContentControl;
            // Only a ContentControl can host a region here, whereas Prism's adapters also take
            // ItemsControl and Selector hosts.
            if (host == null || e.NewValue == null)
                return;
            // The manager is set on an ancestor, often only after the host was created: try again once loaded.
            if (!AttachToManager(host))
                host.Loaded += (sender, args) => AttachToManager(host);
        }

        private static bool AttachToManager(ContentControl host)
        {
            for (DependencyObject element = host; element != null; element = LogicalTreeHelper.GetParent(element)
                     ?? (element is Visual ? VisualTreeHelper.GetParent(element) : null))
            {
                RegionManager manager = GetRegionManager(element) as RegionManager;
                if (manager != null)
                {
                    manager._regions.GetOrAdd(GetRegionName(host)).Host = host;
                    return true;
                }
            }
            return false;
        }

        private sealed class RegionCollection : IRegionCollection
        {
            private readonly Dictionary<string, Region> _regions = new Dictionary<string, Region>();

            public IRegion this[string regionName]
            {
                get
                {
                    Region region;
                    if (!_regions.TryGetValue(regionName, out region))
                        throw new KeyNotFoundException("The region manager does not contain the " + regionName + " region.");
                    return region;
                }
            }

            public bool ContainsRegionWithName(string regionName)
            {
                return _regions.ContainsKey(regionName);
            }

            /// <summary>A region comes into being when a host, a view or a navigation first names it.</summary>
            internal Region GetOrAdd(string regionName)
            {
                Region region;
                if (!_regions.TryGetValue(regionName, out region))
                    _regions[regionName] = region = new Region(regionName);
                return region;
            }

            public IEnumerator<IRegion> GetEnumerator()
            {
                return _regions.Values.Cast<IRegion>().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
