namespace EvsaLix.UI.Views;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

/// <summary>
/// Defines the <see cref="ContextualToolTip" />.
/// </summary>
public sealed class ContextualToolTip : INotifyPropertyChanged
{
    /// <summary>
    /// Process-wide cache shared by all callers; entries are never removed here.
    /// </summary>
    private static readonly Dictionary<object, ContextualToolTip> ToolTips =
        new();

    /// <summary>
    /// Guards both the cache and the builder list.
    /// </summary>
    private static readonly object Gate = new();

    private static readonly List<IToolTipBuilder> ToolTipBuilders = [];

    private Lazy<string> _acceleratorGesture;

    private Lazy<string> _description;

    private Lazy<string> _explanation;

    private Lazy<string> _header;

    /// <summary>
    /// Gets or sets the <see cref="Header" />.
    /// </summary>
    public Lazy<string> Header
    {
        get => this._header;
        set
        {
            // Compares Lazy references, so a new Lazy with the same text still raises
            // PropertyChanged.
            if (value == this._header)
            {
                return;
            }

            this._header = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets or sets the <see cref="Description" />.
    /// </summary>
    public Lazy<string> Description
    {
        get => this._description;
        set
        {
            if (value == this._description)
            {
                return;
            }

            this._description = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets or sets the <see cref="Explanation" />.
    /// </summary>
    public Lazy<string> Explanation
    {
        get => this._explanation;
        set
        {
            if (value == this._explanation)
            {
                return;
            }

            this._explanation = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets or sets the <see cref="AcceleratorGesture" />.
    /// </summary>
    public Lazy<string> AcceleratorGesture
    {
        get => this._acceleratorGesture;
        set
        {
            if (value == this._acceleratorGesture)
            {
                return;
            }

            this._acceleratorGesture = value;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Builds the tool tip.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="scenario">The scenario.</param>
    /// <returns>The contextual tool tip.</returns>
    public static ContextualToolTip BuildToolTip(string key, string scenario)
    {
        ContextualToolTip toolTip = null;
        // Example: key "Save" with scenario "Menu" gives "SaveMenu", and a null scenario leaves
        // the key alone. If both are null, the dictionary lookup throws.
        var combinedKey = key;
        if (scenario != null)
        {
            combinedKey += scenario;
        }

        lock (Gate)
        {
            // Builders run while the lock is held, so they must not wait on another thread that
            // takes it.
            if (!ToolTips.ContainsKey(combinedKey))
            {
                // Ask the builders if they can supply a tool tip.
                foreach (var builder in ToolTipBuilders.Where(builder => builder != null))
                {
                    // Builders are asked in registration order, and the first non-null result
                    // wins.
                    toolTip = builder.Build(key, scenario);
                    if (toolTip != null)
                    {
                        break; // Builders are responsible for their tool tips.
                    }
                }

                // Null is cached too, so a builder registered later is never asked for this key.
                ToolTips.Add(combinedKey, toolTip);
            }
            else
            {
                toolTip = ToolTips[combinedKey];
            }
        }

        return toolTip;
    }

    /// <summary>
    /// Registers the tool tip builder for resolving contextual tool tips.
    /// </summary>
    /// <param name="builder">The builder.</param>
    public static void RegisterToolTipBuilder(IToolTipBuilder builder)
    {
        lock (Gate)
        {
            // Duplicate registrations are ignored. A null builder is stored but skipped when
            // building.
            if (!ToolTipBuilders.Contains(builder))
            {
                ToolTipBuilders.Add(builder);
            }
        }
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Unregisters the tool tip builder.
    /// </summary>
    /// <param name="builder">The builder.</param>
    internal static void UnRegisterToolTipBuilder(IToolTipBuilder builder)
    {
        lock (Gate)
        {
            if (ToolTipBuilders.Contains(builder))
            {
                // Tool tips this builder already produced stay cached.
                ToolTipBuilders.Remove(builder);
            }
        }
    }

    /// <summary>
    /// Called when [property changed].
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
