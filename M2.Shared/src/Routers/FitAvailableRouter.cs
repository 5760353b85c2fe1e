/*
 * FitAvailable passes its bool straight to the FitAvailableChange handlers, with no sender object,
 * and does nothing when none are attached.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class FitAvailableRouter : SingletonRefObject, ICurveFitAvailable
    {
        /// <summary>
        /// Generated once at construction and returned by UniqueKey.
        /// </summary>
        private string _uniqueKey = Guid.NewGuid().ToString();

        public event Void_Bool FitAvailableChange;

        public void FitAvailable(bool available)
        {
            FitAvailableChange?.Invoke(available);
        }
        public string UniqueKey => _uniqueKey;
    }
}
