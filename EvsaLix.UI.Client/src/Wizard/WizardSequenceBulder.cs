using System;
using System.Collections.Generic;

namespace EvsaLix.UI.Wizard;

/// <summary>
/// Wizard sequence builder that builds a chain of sequencers.
/// </summary>
/// <typeparam name="T">The type of the TPage.</typeparam>
public class WizardSequenceBulder<T> : IWizardSequencer,
    IWizardSequenceBuilder<T> where T : WizardPageViewModel
{
    /// <summary>
    /// Set by ThenGoTo; a second call replaces the first target.
    /// </summary>
    private IWizardSequencer? _goToSequencer;
    /// <summary>
    /// Conditional branches, kept in the order they were added.
    /// </summary>
    private readonly List<WizardChoosingPair<T>> _choosingPairs = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="WizardSequenceBulder{T}" /> class.
    /// </summary>
    /// <param name="previousSequencer">The previous sequencer.</param>
    public WizardSequenceBulder(IWizardSequencer previousSequencer)
    {
        PreviousSequencer = previousSequencer;
    }

    #region IWizardSequenceBuilder<TPage> Members

    /// <summary>
    /// Thens the go to if.
    /// </summary>
    /// <typeparam name="TU">The type of the U.</typeparam>
    /// <param name="predicate">The predicate.</param>
    /// <param name="innerSequenceBuilder">The inner sequence builder.</param>
    /// <exception cref="System.ArgumentNullException">predicate</exception>
    public IWizardSequenceBuilder<T> ThenGoToIf<TU>(Func<T, bool> predicate,
        Action<IWizardSequenceBuilder<TU>>? innerSequenceBuilder)
        where TU : WizardPageViewModel
    {
        if (predicate == null)
        {
            throw new ArgumentNullException(nameof(predicate));
        }

        // The inner builder points back to this one as its previous sequencer, so a branch can be
        // traced back.
        var sequenceBulder = new WizardSequenceBulder<TU>(this);
        innerSequenceBuilder?.Invoke(sequenceBulder);
        // Each ThenGoToIf adds a new branch; the predicate is checked again in the pair
        // constructor.
        _choosingPairs.Add(new WizardChoosingPair<T>(predicate, sequenceBulder));

        // Returns this builder rather than the inner one, so further branches can be chained on
        // the same page.
        return this;
    }

    /// <summary>
    /// Thens the go to if.
    /// </summary>
    /// <typeparam name="TU">The type of the U.</typeparam>
    /// <param name="predicate">The predicate.</param>
    public IWizardSequenceBuilder<T> ThenGoToIf<TU>(Func<T, bool> predicate)
        where TU : WizardPageViewModel
    {
        return ThenGoToIf<TU>(predicate, null);
    }

    /// <summary>
    /// Thens the then go to.
    /// </summary>
    /// <typeparam name="TU">The type of the U.</typeparam>
    public IWizardSequenceBuilder<TU> ThenGoTo<TU>()
        where TU : WizardPageViewModel
    {
        var sequenceBulder = new WizardSequenceBulder<TU>(this);
        _goToSequencer = sequenceBulder;
        // Returns the new builder, so the chain continues from the target page.
        return sequenceBulder;
    }

    #endregion

    public IWizardSequencer PreviousSequencer { get; }

    public Type SequenceType => typeof(T);

    /// <summary>
    /// The first branch whose predicate matches wins. If none matches, or the instance is not a T,
    /// the unconditional target is used, and that may be null.
    /// </summary>
    public IWizardSequencer? GetNextSequencer(object previousInstance)
    {
        // A null or differently typed instance skips the branches.
        if (_choosingPairs.Count > 0 && previousInstance is T pageInstance)
        {
            foreach (var choosePair in _choosingPairs)
            {
                if (choosePair.Matches(pageInstance))
                    return choosePair.NextSequencer;
            }
        }

        return _goToSequencer;
    }

    /// <summary>
    /// Pair of function and wizzard page sequencer
    /// </summary>
    /// <typeparam name="TPage"></typeparam>
    private readonly struct WizardChoosingPair<TPage> where TPage : WizardPageViewModel
    {
        private readonly Func<TPage, bool> _predicate;

        /// <summary>
        /// Sequencer to be enacted once predicate evaluates
        /// </summary>
        public IWizardSequencer NextSequencer { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardChoosingPair{TPage}" /> struct.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        /// <param name="nextSequencer">The next sequencer.</param>
        /// <exception cref="System.ArgumentNullException">
        /// predicate
        /// or
        /// nextSequencer
        /// </exception>
        public WizardChoosingPair(Func<TPage, bool> predicate, IWizardSequencer nextSequencer)
        {
            _predicate = predicate ?? throw new ArgumentNullException(nameof(predicate));
            NextSequencer = nextSequencer ?? throw new ArgumentNullException(nameof(nextSequencer));
        }

        public bool Matches(TPage instance)
        {
            // A null instance never matches, so the predicate is never called with null.
            if (instance == null)
                return false;

            if (_predicate(instance))
                return true;

            return false;
        }
    }
}
