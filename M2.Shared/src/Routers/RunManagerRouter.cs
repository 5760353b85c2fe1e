/*
 * Relays run-manager notifications: code that knows of a change calls one of the methods, which
 * raises the matching event for every attached handler, such as the observables in
 * RouterExtensions. Senders pass through unchanged, so handlers read the actual state from them.
 */
using System;
using M2.Interfaces.Run;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;


namespace M2.Shared.Routers
{
    public class RunManagerRouter : SingletonRefObject, IRunManagerChange, IServerChange, IUniqueKey
    {
        public event Void_Void RunFinished;
        public event Void_Void FrameAdded;
        public event Void_Object ModeChanged;
        public event Void_Object MethodChanged;
        public event Void_Object SettingsChanged;
        public event Void_Object StatusChanged;
        public event Void_Bool IsCapturingAdditionalFrameChanged;

        public void FrameAdd()
        {
            // With no subscribers the null-conditional call does nothing; handlers run
            // synchronously in attach order, and one that throws stops the rest and propagates to
            // the caller.
            FrameAdded?.Invoke();
        }

        public void ModeChange(object sender)
        {
            ModeChanged?.Invoke(sender);
        }

        public void MethodChange(object sender)
        {
            MethodChanged?.Invoke(sender);
        }

        public void SettingsChange(object sender)
        {
            SettingsChanged?.Invoke(sender);
        }

        public void StatusChange(object sender)
        {
            StatusChanged?.Invoke(sender);
        }

        public void RunFinish()
        {
            RunFinished?.Invoke();
        }

        public void IsCapturingAdditionalFrameChange(bool isCapturing)
        {
            IsCapturingAdditionalFrameChanged?.Invoke(isCapturing);
        }

        #region properties

        public string UniqueKey { get; } = Guid.NewGuid().ToString();

        #endregion properties
    }
}
