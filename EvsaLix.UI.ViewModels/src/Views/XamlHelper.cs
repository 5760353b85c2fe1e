/*
 * Looks up data templates and styles, and merges resources, through either a given resource
 * dictionary or a framework element's resource lookup. A shared application-level instance wraps
 * the current application's resources, or an empty dictionary when there is no application.
 */
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.Views;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Threading;

public class XamlHelper : IDataTemplateProvider
{
    private readonly FrameworkElement _frameworkElement;

    public XamlHelper(ResourceDictionary dictionary)
    {
        Resources = dictionary;
    }

    public XamlHelper(FrameworkElement frameworkElement)
    {
        _frameworkElement = frameworkElement;
    }

    public ResourceDictionary? Resources { get; }

    public static XamlHelper ApplicationLevel => ApplicationLevelXamlHelper.Value;

    public DataTemplate? GetDataTemplate(object key)
    {
        // An instance built from a dictionary uses only that dictionary.
        if (Resources != null)
        {
            return Resources.GetDataTemplate(key);
        }

        // TryFindResource returns null when the key is missing, and the as cast yields null for a
        // resource of another type.
        return _frameworkElement?.TryFindResource(key) as DataTemplate;
    }

    public Style? GetStyle(object key)
    {
        if (Resources != null)
        {
            return Resources.GetStyle(key);
        }

        return _frameworkElement?.TryFindResource(key) as Style;
    }

    public static ResourceDictionary LoadResourceDictionary(Uri resourceUri)
    {
        return new SharedResourceDictionary
        {
            Source = resourceUri
        };
    }

    public void MergeResources(ResourceDictionary? resources)
    {
        // Each constructor sets only one source, so only one of these two merges takes effect.
        Resources?.MergeResources(resources);

        _frameworkElement?.Resources.MergeResources(resources);
    }

    /// <summary>
    /// Application.Current is read once, on first access. If no application exists then, the
    /// instance keeps an empty dictionary.
    /// </summary>
    private static readonly Lazy<XamlHelper> ApplicationLevelXamlHelper = new(() =>
    {
        var application = Application.Current;
        var resources = application?.Resources ?? new ResourceDictionary();

        return new XamlHelper(resources);
    });
}
