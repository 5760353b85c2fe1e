// Stands in for DevExpress (DevExpress.Xpf.Core): compile-level replacement with the members the
// project calls, over plain WPF types.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Core
{
    [Flags]
    public enum ControlBoxButtons
    {
        Close = 1,
        MaximizeRestore = 2,
        Minimize = 4
    }

    public class ThemedWindow : Window
    {
        public static readonly DependencyProperty ControlBoxButtonSetProperty = DependencyProperty.Register(nameof(ControlBoxButtonSet), typeof(ControlBoxButtons), typeof(ThemedWindow),
            new PropertyMetadata(ControlBoxButtons.Close | ControlBoxButtons.MaximizeRestore | ControlBoxButtons.Minimize));

        public ControlBoxButtons ControlBoxButtonSet
        {
            get => (ControlBoxButtons)GetValue(ControlBoxButtonSetProperty);
            set => SetValue(ControlBoxButtonSetProperty, value);
        }
    }

    public class SplashScreenWindow : Window
    {
    }

    public enum InputBlockMode
    {
        None
    }

    /// <summary>
    /// Shows the window the factory builds, with the view model as its DataContext.
    /// </summary>
    public sealed class SplashScreenManager
    {
        private readonly Func<Window> _createSplashScreen;
        private readonly object _viewModel;
        private Window _window;

        private SplashScreenManager(Func<Window> createSplashScreen, object viewModel)
        {
            _createSplashScreen = createSplashScreen;
            _viewModel = viewModel;
        }

        public static SplashScreenManager Create(Func<Window> createSplashScreen, DXSplashScreenViewModel viewModel) => new SplashScreenManager(createSplashScreen, viewModel);

        /// <summary>
        /// trackOwnerPosition, inputBlock and timeout are ignored in this stub, whereas DevExpress
        /// applies them.
        /// </summary>
        public void Show(Window owner, WindowStartupLocation startupLocation, bool trackOwnerPosition, InputBlockMode inputBlock, int timeout)
        {
            _window = _createSplashScreen();
            _window.DataContext = _viewModel;
            _window.Owner = owner;
            _window.WindowStartupLocation = startupLocation;
            _window.Show();
        }

        public void Close() => _window?.Close();
    }

    public class SplashScreenResourcesBehavior : Mvvm.UI.Interactivity.Behavior<Window>
    {
    }

    public class Theme
    {
        private static readonly List<Theme> RegisteredThemes = new List<Theme>();

        /// <summary>
        /// This stub drops fullName and category, which DevExpress keeps on the theme.
        /// </summary>
        public Theme(string name, string fullName, string category)
        {
            Name = name;
        }

        public string Name { get; }

        public string AssemblyName { get; set; }

        public static bool CachePaletteThemes { get; set; }

        public static IReadOnlyList<Theme> Themes => RegisteredThemes;

        public static void RegisterTheme(Theme theme) => RegisteredThemes.Add(theme);

        /// <summary>
        /// The palette theme is named after the palette followed by the base theme.
        /// </summary>
        public static Theme CreateTheme(ThemePaletteBase palette, Theme baseTheme) =>
            new Theme(palette.Name + baseTheme.Name, null, null) { AssemblyName = baseTheme.AssemblyName };
    }

    public abstract class ThemePaletteBase
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        protected ThemePaletteBase(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public IReadOnlyDictionary<string, Color> Colors => _colors;

        public void SetColor(string name, Color color) => _colors[name] = color;
    }

    public class ThemePalette : ThemePaletteBase
    {
        public ThemePalette(string name) : base(name)
        {
        }

        /// <summary>
        /// Starts with a copy of the colours of the palette it is based on.
        /// </summary>
        public ThemePalette(string name, ThemePaletteBase basePalette) : base(name)
        {
            foreach (var color in basePalette.Colors)
            {
                SetColor(color.Key, color.Value);
            }
        }
    }

    public static class ApplicationThemeHelper
    {
        public static string ApplicationThemeName { get; set; }
    }

    public static class CompatibilitySettings
    {
        public static bool UseLightweightBarItems { get; set; }
    }

    public class SuperTip : FrameworkContentElement
    {
        public ObservableCollection<SuperTipItemBase> Items { get; } = new ObservableCollection<SuperTipItemBase>();
    }

    public abstract class SuperTipItemBase : FrameworkContentElement
    {
    }

    public class SuperTipItem : SuperTipItemBase
    {
        public object Content { get; set; }
    }

    public class SuperTipHeaderItem : SuperTipItem
    {
    }

    public class SuperTipItemSeparator : SuperTipItemBase
    {
    }

    public class SuperTipControl : Control
    {
        public SuperTip SuperTip { get; set; }
    }

    public interface IWorkspaceManager
    {
    }

    public static class WorkspaceManager
    {
        public static readonly DependencyProperty WorkspaceManagerProperty = DependencyProperty.RegisterAttached("WorkspaceManager", typeof(IWorkspaceManager), typeof(WorkspaceManager),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static IWorkspaceManager GetWorkspaceManager(DependencyObject obj) => (IWorkspaceManager)obj.GetValue(WorkspaceManagerProperty);
    }
}
