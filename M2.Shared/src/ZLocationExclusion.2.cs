/*
 * Filters frames, keeping only those whose z-location, rounded to precision decimals, matches none
 * of the excluded z-locations rounded the same way.
 */
using System;
using System.Collections.Generic;
using M2.Interfaces;

namespace M2.Shared
{
	public static class ZLocationExclusion
	{
		public static IList<IM2Frame> GetIncludedFrames(IEnumerable<IM2Frame> allFrames, IList<double> excludedZLocations,int precision = 3)
		{
			IList<IM2Frame> includedFrames = new List<IM2Frame>();
			foreach (IM2Frame frame in allFrames)
			{
				bool zLocationShouldBeIncluded = false;
				double currentZLocation = Math.Round(frame.ZLocation.Value, precision);
				foreach (double excludedZLocation in excludedZLocations)
				{
					// Double.Epsilon is the smallest positive double, so the rounded values must
					// be equal: with precision 3, 1.2344 and 1.2341 both become 1.234 and match,
					// and that frame is left out.
					if (Math.Abs(currentZLocation - Math.Round(excludedZLocation, precision)) <= Double.Epsilon )
					{
						zLocationShouldBeIncluded = true;
						break;
					}
				}

				if (zLocationShouldBeIncluded == false)
				{
					includedFrames.Add(frame);
				}
			}
			return includedFrames;
		}
	}
}
