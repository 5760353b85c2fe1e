/*
 * Plain EventArgs payload that holds one percentage as a double, stored without range checks.
 */
using System;

namespace EvsaLix.Rasl
{
    public class AttenuatorPercentageEventArgs : EventArgs
    {
        public AttenuatorPercentageEventArgs(double percentage)
        {
            Percentage = percentage;
        }

        public double Percentage { get; }
    }
}
