using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;
using DynamicData;
using DynamicData.Aggregation;
using DynamicData.Binding;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels.Ribbon
{
    /// <summary>
    /// View model for the ribbon page
    /// </summary>
    public class RibbonPageViewModel : RibbonPageItemViewModel, IRibbonPage
    {
        //Observable collection backers
        private readonly SourceCache<IRibbonPageGroup, string> _groupsSource;
        private readonly IRibbon _ribbon;

        //Property change tracking fields
        private string _caption;
        private bool _hideIfNoGroupsAreVisible;
        private bool _isDefault;
        private string _keyTip;
        private RibbonCategoryViewModel _parentCategory;
        private IDataTemplateProvider _uiTemplate;

        //Readonly properties
        private readonly ReadOnlyProperty<bool> _hasVisibleGroups;
        private readonly ReadOnlyObservableCollection<IRibbonPageGroup> _userConfigurableGroups;
        private readonly ReadOnlyObservableCollection<IRibbonPageGroup> _sortedGroups;
        private readonly ReadOnlyProperty<bool> _hasUserConfigurableGroups;

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="ribbon">The parent ribbon</param>
        /// <param name="name">The page name</param>
        public RibbonPageViewModel(RibbonViewModel ribbon, string name)
            : base(ribbon, name)
        {
            _ribbon = ribbon;

            IsVisible = true;
            IsEnabled = true;
            HideIfNoGroupsAreVisible = true;

            //Collections
            _groupsSource = new SourceCache<IRibbonPageGroup, string>(i => i.Name).DisposeWith(this);
            // Groups are keyed by name, and this view re-sorts whenever any group's SortOrder
            // changes; binding happens on the UI scheduler because the bound collection feeds the
            // view.
            _groupsSource.Connect()
                         .AutoRefresh(x => x.SortOrder)
                         .Sort(SortExpressionComparer<IRibbonPageGroup>.Ascending(c => c.SortOrder))
                         .ObserveOnUIScheduler()
                         .Bind(out _sortedGroups)
                         .Subscribe()
                         .DisposeWith(this);

            // Counts groups whose ActualIsVisible is true and re-evaluates when that flag changes
            // on any group; starts as false until the first count arrives.
            _hasVisibleGroups = _groupsSource.Connect()
                                            .AutoRefresh(x => x.ActualIsVisible)
                                            .Filter(x => x.ActualIsVisible)
                                            .Count()
                                            .Select(c => c > 0)
                                            .AsReadOnlyProperty(this, nameof(HasVisibleGroups), false)
                                            .DisposeWith(this);

            // Same sorting as Groups, restricted to groups that allow preferred visibility;
            // AutoRefresh re-applies the filter when a group toggles that flag.
            _groupsSource.Connect()
                         .AutoRefresh(x => x.AllowPreferredVisibility)
                         .Filter(x => x.AllowPreferredVisibility)
                         .Sort(SortExpressionComparer<IRibbonPageGroup>.Ascending(c => c.SortOrder))
                         .ObserveOnUIScheduler()
                         .Bind(out _userConfigurableGroups)
                         .Subscribe()
                         .DisposeWith(this);

            _hasUserConfigurableGroups = _groupsSource.Connect()
                                            .AutoRefresh(x => x.AllowPreferredVisibility)
                                            .Filter(x => x.AllowPreferredVisibility)
                                            .Count()
                                            .Select(c => c > 0)
                                            .AsReadOnlyProperty(this, nameof(HasUserConfigurableGroups), false)
                                            .DisposeWith(this);

            //Property dependencies
            AddPropertyUpdateNotificationPair(nameof(HasVisibleGroups), nameof(IsVisible));
            // ActualIsVisible depends on HasVisibleGroups and HideIfNoGroupsAreVisible through
            // IsVisible, so these pairs chain notifications until ActualIsVisible updates and the
            // deselect handler below runs.
            AddPropertyUpdateNotificationPair(nameof(HideIfNoGroupsAreVisible), nameof(IsVisible));
            AddPropertyUpdateNotificationPair(nameof(IsVisible), nameof(ActualIsVisible));

            //When page is hidden, deselect it
            this.WhenAnyValue(x => x.ActualIsVisible)
                .Subscribe(
                    _ =>
                    {
                        // A page that becomes hidden, for example because its last visible group
                        // disappears, must not stay selected in the ribbon.
                        if (!ActualIsVisible)
                        {
                            DeselectPage();
                        }
                    })
                .DisposeWith(this);

            //Add dispose handler
            Disposable.Create(
                          () =>
                          {
                              // Groups are disposed with the page; ToList takes a snapshot because
                              // each disposal triggers RemoveGroup, which changes the collection
                              // during the loop.
                              _sortedGroups.ToList().ForEach(g => g.Dispose());
                          }
                      )
                      .DisposeWith(this);
        }

        IReadOnlyList<IRibbonPageGroup> IRibbonPage.Groups => _sortedGroups;

        /// <inheritdoc />
        public ReadOnlyObservableCollection<IRibbonPageGroup> Groups => _sortedGroups;

        IReadOnlyList<IRibbonPageGroup> IRibbonPage.UserConfigurableGroups => _userConfigurableGroups;

        /// <inheritdoc />
        public ReadOnlyObservableCollection<IRibbonPageGroup> UserConfigurableGroups => _userConfigurableGroups;

        IRibbonCategory IRibbonPage.ParentCategory
        {
            get => ParentCategory;
            // A category that is not a RibbonCategoryViewModel is stored as null.
            set => ParentCategory = value as RibbonCategoryViewModel;
        }

        /// <inheritdoc />
        public RibbonCategoryViewModel ParentCategory
        {
            get => _parentCategory;
            set => this.UpdateProperty(ref _parentCategory, value);
        }

        /// <summary>
        /// Determines if this page is currently selected
        /// </summary>
        public bool IsSelected => _ribbon.SelectedPage == this;

        /// <inheritdoc />
        public bool IsDefault
        {
            get => _isDefault;
            set => this.UpdateProperty(ref _isDefault, value);
        }

        /// <inheritdoc />
        public string Caption
        {
            get => _caption;
            set => this.UpdateProperty(ref _caption, value);
        }

        /// <summary>
        /// If true, this <see cref="IsVisible"/> will be set to false if there are no visible ribbon groups
        /// </summary>
        public bool HideIfNoGroupsAreVisible
        {
            get => _hideIfNoGroupsAreVisible;
            set => this.UpdateProperty(ref _hideIfNoGroupsAreVisible, value);
        }

        /// <inheritdoc />
        public bool HasUserConfigurableGroups => _hasUserConfigurableGroups.Value;

        /// <summary>
        /// True if there are visible groups found in <see cref="Groups"/>
        /// </summary>
        public bool HasVisibleGroups => _hasVisibleGroups.Value;

        /// <summary>
        /// True when <see cref="IsVisible"/> is true and one of the pages groups is visible if <see cref="HideIfNoGroupsAreVisible"/> is true.
        /// </summary>
        public bool ActualIsVisible => IsVisible && (!HideIfNoGroupsAreVisible || HasVisibleGroups);

        public string KeyTip
        {
            get => _keyTip;
            set => this.UpdateProperty(ref _keyTip, value);
        }

        /// <summary>
        /// The data template provider for this control
        /// </summary>
        public IDataTemplateProvider UITemplate
        {
            get => _uiTemplate;
            set => this.UpdateProperty(ref _uiTemplate, value);
        }

        /// <summary>
        /// Adds a group to the page
        /// </summary>
        /// <param name="group">The group to add</param>
        public void AddGroup(IRibbonPageGroup group)
        {
            // A disposed group would never fire WhenDisposed again, so it could never be removed;
            // it is rejected up front.
            if (group.IsDisposed)
            {
                throw new ArgumentException("The group is disposed", nameof(group));
            }

            _groupsSource.Edit(s =>
            {
                // AddOrUpdate replaces any existing group with the same name instead of adding a
                // duplicate.
                s.AddOrUpdate(group);

                if (group is IRibbonPageGroupViewModelParentable parentable)
                {
                    parentable.ParentPage = this;
                }

                // Removes the group from the page automatically once it is disposed. A
                // subscription is added on each call, so adding the same group again stacks
                // subscriptions until the page is disposed.
                group.WhenDisposed().Subscribe(_ => RemoveGroup(group)).DisposeWith(this);
            });
        }

        /// <summary>
        /// If this page is selected, it is deselected
        /// </summary>
        public void DeselectPage()
        {
            // Only clears the ribbon selection when it points at this page, so another page's
            // selection is never touched.
            if (IsSelected)
            {
                _ribbon.SelectedPage = null;
            }
        }

        /// <summary>
        /// Makes this page the default page for the ribbon
        /// </summary>
        public void MakeDefault()
        {
            IsDefault = true;
        }

        /// <summary>
        /// Removes the specified group from the page
        /// </summary>
        /// <param name="group">The group to remove</param>
        public void RemoveGroup(IRibbonPageGroup group)
        {
            // Removal is by name, so it takes out whichever group currently holds that key;
            // removing an absent group is a no-op for the cache but still clears ParentPage.
            _groupsSource.Edit(s => s.RemoveKey(group.Name));

            if (group is IRibbonPageGroupViewModelParentable groupParentage)
            {
                groupParentage.ParentPage = null;
            }
        }

        /// <summary>
        /// Selects this page if visible
        /// </summary>
        public void SelectPage()
        {
            // Hidden pages cannot be selected; the call then does nothing.
            if (ActualIsVisible)
            {
                _ribbon.SelectedPage = this;
            }
        }
    }
}
