/*
 * Bundles one frame of integer intensity data with its full dimensions, timestamp, data region and
 * optional display settings. It turns raw values into displayable intensities through the
 * adapter's translator. The public constructor checks the dimensions and requires an adapter,
 * while the private one builds the sentinel instance behind Empty.
 */
using System;
using System.Globalization;
using System.Windows;
using EvsaLix.Results.Translation;
using EvsaLix.UI.Adapters;

namespace EvsaLix.UI.BeamDisplay
{
    public sealed class BeamDisplayParameters
    {
        private readonly IBeamDisplayAdapter _adapter;
        private readonly int[]? _data;

        public BeamDisplayParameters(int[] data, int fullWidth, int fullHeight, DateTime timeStamp, IBeamDisplayAdapter adapter, Rect? dataRegion = null)
        {
            if (fullWidth < 0)
            {
                throw new ArgumentException("The full width cannot be less than 0", nameof(fullWidth));
            }

            if (fullHeight < 0)
            {
                throw new ArgumentException("The full height cannot be less than 0", nameof(fullHeight));
            }

            _data = data;
            _adapter = adapter ?? throw new ArgumentNullException(nameof(adapter));

            FullWidth = fullWidth;
            FullHeight = fullHeight;
            TimeStamp = timeStamp;
            // Without a region, the data is taken to cover the whole frame, so 640 x 480 gives a
            // rectangle at (0,0) of that size. Zero dimensions are accepted.
            DataRegion = dataRegion ?? new Rect(new System.Windows.Size(fullWidth, fullHeight));
        }

        private BeamDisplayParameters()
        {
            _data = null;
            FullWidth = -1;
            FullHeight = -1;
            TimeStamp = DateTime.MinValue;
            DataRegion = new Rect();
        }

        public int FullWidth { get; }

        public int FullHeight { get; }

        public DateTime TimeStamp { get; }

        public Rect DataRegion { get; }

        public int? MaxValue { get; set; }
        public int? MinValue { get; set; }
        public int? Offset { get; set; }
        public bool SkipColorPaletteFill { get; set; }
        public IResultValueTranslator? IntensityTranslator { get; set; }

        /// <summary>
        /// Only the private constructor sets the -1 sentinels, and the public one rejects negative
        /// sizes, so IsEmpty is true only for instances from Empty. Empty builds a new instance on
        /// each read, so test IsEmpty rather than comparing references.
        /// </summary>
        public bool IsEmpty => GetData() == null && FullWidth == -1 && FullHeight == -1 && TimeStamp == DateTime.MinValue;

        public static BeamDisplayParameters Empty => new BeamDisplayParameters();

        public int[]? GetData()
        {
            return _data;
        }

        public string StringifyIntensity(double intensity)
        {
            // Formats the value with the translator's default format in the current culture, then
            // appends a space and the units. The Empty instance has no adapter, so this method and
            // TranslateIntensity need a constructed instance.
            return intensity.ToString(_adapter.Translator.DefaultFormat, CultureInfo.CurrentCulture) + " " + _adapter.Translator.Units;
        }

        public double TranslateIntensity(int value)
        {
            return _adapter.Translator.Translate(value);
        }
    }
}
