/*
 * Carries a state dictionary to be loaded, plus an error list that starts empty and a CancelLoad
 * flag that starts false, for recipients to fill in.
 */
using System;
using System.Collections.Generic;
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration
{
    public class StateLoadRequest
    {
        public StateLoadRequest(IPersistentStateDictionary state)
        {
            State = state ?? throw new ArgumentNullException(nameof(state));

            Errors = new List<string>();
        }

        public bool CancelLoad { get; set; }

        public IList<string> Errors { get; }

        public IPersistentStateDictionary State { get; }
    }
}
