using System;
using System.Collections.Generic;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Provides a view item that displays a list of options of which one can be selected.
    /// </summary>
    public class OptionListViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until SetOptions runs when the parameterless constructor is used.
        /// </summary>
        private IList<string> _options;
        private string _selectedOption;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionListViewModel"/> class.
        /// </summary>
        public OptionListViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionListViewModel"/> class.
        /// </summary>
        /// <param name="options">The list of options from which one option can be selected.</param>
        public OptionListViewModel(IList<string> options) => SetOptions(options);

        /// <summary>
        /// Gets the <see cref="IList{String}"/> representing the possible options.
        /// </summary>
        public IList<string> Options => _options;

        /// <summary>
        /// Gets or sets the <see cref="String"/> representing the selected option.
        /// </summary>
        public string SelectedOption
        {
            get => _selectedOption;
            set
            {
                // A null value is ignored, so once set the selection can never be cleared back to
                // null.
                if (value == _selectedOption || value == null)
                {
                    return;
                }

                _selectedOption = value;
                // Notification is raised only for a real change, so subscribers never see the same
                // value twice in a row.
                NotifyOfPropertyChange(nameof(SelectedOption));
            }
        }

        /// <summary>
        /// Sets the <see cref="Options"/> available for selection.
        /// </summary>
        /// <param name="options">The <see cref="IList{String}"/> of options.</param>
        /// <exception cref="ArgumentNullException"><paramref name="options"/> is <see langword="null"/>.</exception>
        public void SetOptions(IList<string> options) => _options = options ?? throw new ArgumentNullException(nameof(options));
    }
}
