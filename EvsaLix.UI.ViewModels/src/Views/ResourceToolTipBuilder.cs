/*
 * Looks up tooltip texts in a ResourceManager by key plus a fixed suffix and prefers a
 * scenario-specific key. The header is found eagerly and decides whether a tooltip exists at all.
 * Description, explanation and accelerator gesture are each built from a delegate that finds and
 * expands its string only when it runs. Every found string passes through
 * ResourceStringExpander.Default.
 */
using System;
using System.Globalization;
using System.Resources;

namespace EvsaLix.UI.Views;

/// <summary>
/// Builds a <see cref="ContextualToolTip"/> out of a given <see cref="ResourceManager"/>.
/// </summary>
public class ResourceToolTipBuilder : IToolTipBuilder
{
    private const string HEADER_SUFFIX = "_ToolTipName";
    private const string DESCRIPTION_SUFFIX = "_ToolTipDescription";
    private const string EXPLANATION_SUFFIX = "_ToolTipExplanation";
    private const string ACCELERATOR_GESTURE_SUFFIX = "_AcceleratorGesture";
    private readonly ResourceManager _resourceManager;

    /// <summary>
    /// Initializes an instance of the <see cref="ResourceToolTipBuilder"/>.
    /// </summary>
    public ResourceToolTipBuilder(ResourceManager resourceManager) => _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));

    /// <inheritdoc />
    public ContextualToolTip Build(string key, string scenario)
    {
        string scenarioKey = null;

        // Example: key "Save" with scenario "Menu" gives scenarioKey "Save_Menu"; with a null
        // scenario only the plain keys are tried.
        if (scenario != null)
            scenarioKey = key + "_" + scenario;

        var name = FindResource(key, scenarioKey, HEADER_SUFFIX);

        // With no header resource there is no tooltip, even when the other parts exist.
        if (name == null)
            return null;

        return new ()
        {
            Header = new (() => ExpandResource(name)),
            Description = new (() => ExpandResource(FindResource(key, scenarioKey, DESCRIPTION_SUFFIX))),
            Explanation = new (() => ExpandResource(FindResource(key, scenarioKey, EXPLANATION_SUFFIX))),
            AcceleratorGesture = new (() => ExpandResource(FindResource(key, scenarioKey, ACCELERATOR_GESTURE_SUFFIX)))
        };
    }

    private static string ExpandResource(string resource) => EvsaLix.UI.ResourceStringExpander.Default.ExpandResourceString(resource);

    private string FindResource(string key, string scenarioKey, string suffix)
    {
        string localizedKey = null;

        // Tries scenarioKey + suffix first, e.g. "Save_Menu_ToolTipName", then falls back to
        // "Save_ToolTipName", giving null if neither exists; CurrentCulture is read when the
        // lookup runs, which for the deferred parts is when their delegate runs.
        if (scenarioKey != null)
            localizedKey = _resourceManager.GetString(scenarioKey + suffix, CultureInfo.CurrentCulture);

        return localizedKey ?? _resourceManager.GetString(key + suffix, CultureInfo.CurrentCulture);
    }
}
