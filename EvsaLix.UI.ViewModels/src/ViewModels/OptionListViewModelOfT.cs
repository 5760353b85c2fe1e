using System;
using System.Linq;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Provides a view item that displays a list of specific types of options of which one can be selected.
    /// </summary>
    /// <typeparam name="T">The <see cref="System.Type"/> of the options to display.</typeparam>
    public abstract class OptionListViewModel<T> : OptionListViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OptionListViewModel{T}"/> class.
        /// </summary>
        protected OptionListViewModel() => AddDisposable(
                                  this.WhenAnyValue(x => x.SelectedOption)
                                      .Subscribe(v =>
                                      {
                                          if (v != null)
                                          {
                                              HandleChangedOption(GetTypedOptionFromString(v));
                                          }
                                      }));

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionListViewModel{T}"/> class.
        /// </summary>
        /// <param name="options">The <see cref="T"/> values available for selection.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="options"/> is <see langword="null"/>.</exception>
        protected OptionListViewModel(params T[] options)
            : this() => SetOptions(options.Select(GetStringForTypedOption).ToList());

        /// <summary>
        /// Converts a <see cref="T"/> to a <see cref="System.String"/> for display and value storage.
        /// </summary>
        /// <param name="option">The option.</param>
        /// <returns>The converted value.</returns>
        protected abstract string GetStringForTypedOption(T option);

        /// <summary>
        /// Converts a <see cref="string"/> value to a <see cref="T"/>.
        /// </summary>
        /// <param name="option">The option.</param>
        /// <returns>The converted value.</returns>
        protected abstract T GetTypedOptionFromString(string option);

        /// <summary>
        /// Called by the <see cref="OptionListViewModel{T}"/> when a new option is selected.
        /// </summary>
        /// <param name="option">The value of the selected option.</param>
        protected abstract void HandleChangedOption(T option);
    }
}
