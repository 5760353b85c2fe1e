using System;

namespace EvsaLix.UI.Wizard
{
    #region Interface

    /// <summary>
    /// Defines a sequence builder that allows you to switch between wizard views.
    /// </summary>
    /// <remarks>
    /// This is similar to a state machine, but we allow a change of sequence builder at any point to change the current state.
    /// </remarks>
    public interface IWizardSequencer
    {
        /// <summary>
        /// The previous wizard sequencer.
        /// </summary>
        IWizardSequencer PreviousSequencer { get; }

        /// <summary>
        /// The type of the start page.
        /// </summary>
        Type SequenceType { get; }

        /// <summary>
        /// Retrieve the next sequencer based on the previous instance.
        /// </summary>
        IWizardSequencer GetNextSequencer(object previousInstance);
    }

    #endregion
}
