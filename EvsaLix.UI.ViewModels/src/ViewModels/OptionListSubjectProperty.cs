/*
 * Wraps a SubjectProperty holding one value and links it to a fixed list of option descriptors, so
 * each descriptor's selection state follows the current value. Each value change, and once at
 * construction, finds the first descriptor whose Option equals the value, clears the selection on
 * all others, marks that one selected and records it as SelectedOption. Each descriptor points
 * back to this object as its Group, and its Select or Deselect calls become value pushes. Disposal
 * detaches the descriptors from this group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using EvsaLix.Extensions;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class OptionListSubjectProperty<TProperty> : DisposableBase, IOptionDescriptorGroup, ISubjectProperty<TProperty>, ISubjectProperty<OptionDescriptor<TProperty>>
    {
        private readonly Lazy<ReactiveCommand<OptionDescriptor<TProperty>, Unit>> _lazyDescriptorCommand;
        private readonly Lazy<ReactiveCommand<TProperty, Unit>> _lazyOptionCommand;
        private readonly SubjectProperty<TProperty> _property;

        public OptionListSubjectProperty(ViewModelBase viewModel, Lazy<string> propertyName, IReadOnlyList<OptionDescriptor<TProperty>> options, ISubject<TProperty> valueSubject, Func<TProperty, TProperty, bool>? equalityComparer = null)
        {
            Options = options ?? throw new ArgumentNullException(nameof(options));
            // Lets each descriptor call back into Select and Deselect through
            // IOptionDescriptorGroup.
            options.ForEach(o => o.Group = this);

            _property = new SubjectProperty<TProperty>(viewModel, propertyName, valueSubject, equalityComparer)
                .DisposeWith(this);

            _property.ObservePropertyChange(nameof(_property.Value))
                .StartWith(Unit.Default)
                .Subscribe(_ =>
                {
                    var selectedDescriptor = _property.Value;
                    // Gives null when no option matches, for example after a default value is
                    // pushed; then every descriptor is deselected and SelectedOption becomes null.
                    var listDescriptor = Options.FirstOrDefault(o => Equals(o.Option, selectedDescriptor));

                    // Other options are cleared before the match is selected, so at most one stays
                    // marked.
                    Options
                        .Where(o => o.Equals(listDescriptor) == false)
                        .ForEach(o => o.SetSelectionState(false));

                    listDescriptor?.SetSelectionState(true);
                    SelectedOption = listDescriptor;
                })
                .DisposeWith(this);

            Disposable.Create(() =>
            {
                // Clears the back-reference, so these descriptors no longer route selection to
                // this disposed group.
                options.ForEach(o => o.Group = null);
            })
                .DisposeWith(this);

            // Each command is created on first access and is then disposed together with this
            // object.
            _lazyDescriptorCommand = new Lazy<ReactiveCommand<OptionDescriptor<TProperty>, Unit>>(() => ReactiveCommand.Create<OptionDescriptor<TProperty>>(PushValue).DisposeWith(this));
            _lazyOptionCommand = new Lazy<ReactiveCommand<TProperty, Unit>>(() => ReactiveCommand.Create<TProperty>(PushValue).DisposeWith(this));
        }

        public IReadOnlyList<OptionDescriptor<TProperty>> Options { get; }

        public OptionDescriptor<TProperty>? SelectedOption { get; private set; }

        public ReactiveCommand<TProperty, Unit> SelectValueCommand => _lazyOptionCommand.Value;

        void IOptionDescriptorGroup.Deselect(IGroupedOptionDescriptor descriptor)
        {
            Deselect(descriptor);
        }

        void IOptionDescriptorGroup.Select(IGroupedOptionDescriptor descriptor)
        {
            Select(descriptor);
        }

        public void PushValue(OptionDescriptor<TProperty>? value)
        {
            // A null descriptor pushes default(TProperty), for example null for a reference type
            // or 0 for int, which clears the selection.
            PushValue(value is null ? default! : value.Option);
        }

        OptionDescriptor<TProperty>? ISubjectProperty<OptionDescriptor<TProperty>>.Value { get; }

        ICommand ISubjectProperty<OptionDescriptor<TProperty>>.SelectValueCommand => _lazyDescriptorCommand.Value;

        public TProperty Value => _property.Value;

        ICommand ISubjectProperty<TProperty>.SelectValueCommand => SelectValueCommand;

        public IObservable<Exception> Errored => _property.Errored;

        public void PushValue(TProperty value)
        {
            _property.PushValue(value);
        }

        /// <summary>
        /// Clears the value only when the descriptor belongs to Options and is the current
        /// selection; deselecting any other descriptor does nothing.
        /// </summary>
        private void Deselect(IGroupedOptionDescriptor descriptor)
        {
            var d = Options.FirstOrDefault(o => o.Equals(descriptor));

            if (d == null)
            {
                return;
            }

            if (!Equals(SelectedOption, descriptor))
            {
                return;
            }

            PushValue(null);
        }

        /// <summary>
        /// Descriptors not found in Options are ignored; for a match, the list's own instance is
        /// pushed, not the argument.
        /// </summary>
        private void Select(IGroupedOptionDescriptor descriptor)
        {
            var d = Options.FirstOrDefault(o => o.Equals(descriptor));

            if (d == null)
            {
                return;
            }

            PushValue(d);
        }
    }
}
