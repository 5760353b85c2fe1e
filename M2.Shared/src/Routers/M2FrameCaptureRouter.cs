/*
 * Calling StatusChange raises the StatusChanged event with the given sender, and nothing happens
 * when there are no handlers.
 */
using System;
using M2.Interfaces.Run;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class M2FrameCaptureRouter : SingletonRefObject, IM2FrameCaptureChange
    {
        /// <summary>
        /// Generated once per instance and exposed by UniqueKey.
        /// </summary>
        private string _uniqueKey = Guid.NewGuid().ToString();

        public string UniqueKey
        {
            get { return _uniqueKey; }
        }

        public event Void_Object StatusChanged;

        public void StatusChange(object sender) => StatusChanged?.Invoke(sender);
    }
}
