/*
 * Immutable snapshot of one frame: size, offset, timestamp and data array. HasData is stored as
 * passed rather than derived from the data, and GetData returns the array given to the
 * constructor.
 */
using System;

namespace EvsaLix.UI.BeamDisplay
{
    public class FrameDisplay
    {
        private readonly int[] _data;

        public FrameDisplay(int width, int height, bool hasData, int offset, DateTime timeStamp, int[] data)
        {
            Width = width;
            Height = height;
            HasData = hasData;
            TimeStamp = timeStamp;
            _data = data;
            Offset = offset;
        }

        public int Width { get; }
        public int Height { get; }

        public bool HasData { get; }

        public DateTime TimeStamp { get; }

        public int Offset { get; }

        public int[] GetData()
        {
            return _data;
        }
    }
}
