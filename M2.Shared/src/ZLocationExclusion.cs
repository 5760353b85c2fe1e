/*
 * Returns, in input order, each frame whose ZLocation, rounded to the given number of decimals,
 * matches none of the excluded locations rounded the same way.
 */
using System;
using System.Collections.Generic;
using M2.Interfaces;

namespace M2.Shared
{
    public static class ZLocationExclusion
    {
        public static IList<IM2Frame> GetIncludedFrames(IEnumerable<IM2Frame> allFrames, IList<double> excludedZLocations, int precision = 3)
        {
            IList<IM2Frame> included = new List<IM2Frame>();

            foreach (var frame in allFrames)
            {
                bool isExcluded = false;
                var location = Math.Round(frame.ZLocation.Value, precision);
                foreach (var excluded in excludedZLocations)
                {
                    var excludedLocationRounded = Math.Round(excluded, precision);
                    // double.Epsilon is the smallest positive double, so this is in effect exact
                    // equality after rounding; at precision 3, 1.2344 and 1.2341 both round to
                    // 1.234 and match.
                    if (Math.Abs(location - excludedLocationRounded) <= double.Epsilon)
                    {
                        isExcluded = true;
                        break;
                    }
                }

                if (!isExcluded)
                    included.Add(frame);
            }

            return included;
        }
    }
}
