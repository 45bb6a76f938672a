// Stand-in for the ModernUI library (not served here): a window whose menu groups of links open
// pages, and the IContent callbacks of the pages it leaves and opens. Only what the program calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using FirstFloor.ModernUI.Presentation;
using FirstFloor.ModernUI.Windows.Navigation;

[assembly: XmlnsDefinition("http://firstfloorsoftware.com/ModernUI", "FirstFloor.ModernUI.Presentation")]
[assembly: XmlnsDefinition("http://firstfloorsoftware.com/ModernUI", "FirstFloor.ModernUI.Windows.Controls")]

namespace FirstFloor.ModernUI.Presentation
{
    public class Link
    {
        public string DisplayName { get; set; }
        public Uri Source { get; set; }
    }

    public class LinkCollection : ObservableCollection<Link> { }

    public class LinkGroup
    {
        public string DisplayName { get; set; }
        public LinkCollection Links { get; } = new LinkCollection();
    }

    public class LinkGroupCollection : ObservableCollection<LinkGroup> { }
}

namespace FirstFloor.ModernUI.Windows.Navigation
{
    public class FragmentNavigationEventArgs : EventArgs { }
    public class NavigationEventArgs : EventArgs { }
    public class NavigatingCancelEventArgs : EventArgs { }
}

namespace FirstFloor.ModernUI.Windows
{
    /// <summary>A page that wants to know when it is navigated to and from.</summary>
    public interface IContent
    {
        void OnFragmentNavigation(FragmentNavigationEventArgs e);
        void OnNavigatedFrom(NavigationEventArgs e);
        void OnNavigatedTo(NavigationEventArgs e);
        void OnNavigatingFrom(NavigatingCancelEventArgs e);
    }
}

namespace FirstFloor.ModernUI.Windows.Controls
{
    /// <summary>
    /// Shows the page that Source links to, loaded once and kept for later visits, and calls the
    /// IContent methods of the pages it leaves and opens.
    /// </summary>
    public class ModernFrame : ContentControl
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(Uri), typeof(ModernFrame), new PropertyMetadata(null, (d, e) => ((ModernFrame)d).Navigate((Uri)e.NewValue)));

        private readonly Dictionary<Uri, object> pages = new Dictionary<Uri, object>();

        public Uri Source
        {
            get { return (Uri)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        private void Navigate(Uri source)
        {
            if (Content is IContent from)
            {
                from.OnNavigatingFrom(new NavigatingCancelEventArgs());
                from.OnNavigatedFrom(new NavigationEventArgs());
            }
            if (source == null)
            {
                Content = null;
                return;
            }
            if (!pages.TryGetValue(source, out object content))
            {
                content = Application.LoadComponent(source);
                pages[source] = content;
            }
            Content = content;
            if (content is IContent to)
            {
                to.OnNavigatedTo(new NavigationEventArgs());
            }
        }
    }

    /// <summary>
    /// A list of links beside the page of the one chosen, the first at the start.
    /// </summary>
    public class ModernTab : DockPanel
    {
        private readonly ListBox list = new ListBox { DisplayMemberPath = nameof(Link.DisplayName), Width = 160 };
        private readonly ModernFrame frame = new ModernFrame();

        public LinkCollection Links { get; } = new LinkCollection();

        public ModernTab()
        {
            SetDock(list, Dock.Left);
            Children.Add(list);
            Children.Add(frame);
            list.ItemsSource = Links;
            list.SelectionChanged += (s, e) => frame.Source = (list.SelectedItem as Link)?.Source;
            Loaded += (s, e) => list.SelectedIndex = list.SelectedIndex < 0 && Links.Count > 0 ? 0 : list.SelectedIndex;
        }
    }

    /// <summary>
    /// A window with a plain menu: a menu item per link group, a sub-item per link. Setting
    /// ContentSource shows the linked page.
    /// </summary>
    public class ModernWindow : Window
    {
        public static readonly DependencyProperty ContentSourceProperty = DependencyProperty.Register(
            nameof(ContentSource), typeof(Uri), typeof(ModernWindow), new PropertyMetadata(null, (d, e) => ((ModernWindow)d).frame.Source = (Uri)e.NewValue));

        private readonly Menu menu = new Menu();
        private readonly ModernFrame frame = new ModernFrame();

        public LinkGroupCollection MenuLinkGroups { get; } = new LinkGroupCollection();

        public Uri ContentSource
        {
            get { return (Uri)GetValue(ContentSourceProperty); }
            set { SetValue(ContentSourceProperty, value); }
        }

        public ModernWindow()
        {
            var dock = new DockPanel();
            DockPanel.SetDock(menu, Dock.Top);
            dock.Children.Add(menu);
            dock.Children.Add(frame);
            Content = dock;
            MenuLinkGroups.CollectionChanged += (s, e) => BuildMenu();
            Loaded += (s, e) => BuildMenu();
        }

        private void BuildMenu()
        {
            menu.Items.Clear();
            foreach (LinkGroup group in MenuLinkGroups)
            {
                var groupItem = new MenuItem { Header = group.DisplayName };
                foreach (Link link in group.Links)
                {
                    var linkItem = new MenuItem { Header = link.DisplayName };
                    linkItem.Click += (s, e) => ContentSource = link.Source;
                    groupItem.Items.Add(linkItem);
                }
                menu.Items.Add(groupItem);
            }
        }
    }
}
