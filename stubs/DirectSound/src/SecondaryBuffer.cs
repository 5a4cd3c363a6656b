// Stand-in for the managed DirectSound sound buffers, which can't be had here: a buffer reads
// the RIFF/WAVE header of its file for real but plays silently; its play position advances
// with wall-clock time at the file's average byte rate.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Microsoft.DirectX.DirectSound
{
    public enum BufferPlayFlags
    {
        Default = 0,
        Looping = 1
    }

    /// <summary>The ends of the range that SecondaryBuffer.Pan takes.</summary>
    public enum Pan
    {
        Left = -10000,
        Right = 10000
    }

    public class BufferDescription
    {
        public bool GlobalFocus { get; set; }
        public bool ControlVolume { get; set; }
        public bool ControlPan { get; set; }
    }

    public struct BufferCaps
    {
        /// <summary>Length of the sound data in bytes.</summary>
        public int BufferBytes { get; internal set; }
    }

    public struct WaveFormat
    {
        public int AverageBytesPerSecond { get; internal set; }
    }

    public struct BufferStatus
    {
        public bool Playing { get; internal set; }
    }

    public class Buffer : IDisposable
    {
        public bool Disposed { get; private set; }

        public virtual void Dispose()
        {
            Disposed = true;
        }
    }

    public class SecondaryBuffer : Buffer
    {
        private readonly int length;
        private readonly int blockAlign;
        private readonly int bytesPerSecond;
        private bool playing;
        private bool looping;
        private int startPosition;     // position when play last started, or where it stopped
        private long startTimestamp;   // Stopwatch time of that start

        /// <summary>Reads the format and data length of a RIFF/WAVE file.</summary>
        public SecondaryBuffer(string fileName, BufferDescription description, Device device)
        {
            using (var reader = new BinaryReader(File.OpenRead(fileName)))
            {
                Stream stream = reader.BaseStream;
                if (ReadId(reader) != "RIFF")
                    throw new InvalidDataException("Not a RIFF file: " + fileName);
                reader.ReadUInt32();
                if (ReadId(reader) != "WAVE")
                    throw new InvalidDataException("Not a WAVE file: " + fileName);

                bool haveFormat = false;
                while (stream.Length - stream.Position >= 8)
                {
                    string id = ReadId(reader);
                    long size = reader.ReadUInt32();
                    long next = stream.Position + size + (size & 1);
                    if (id == "fmt ")
                    {
                        reader.ReadUInt16();                  // format tag
                        reader.ReadUInt16();                  // channels
                        reader.ReadUInt32();                  // samples per second
                        bytesPerSecond = (int)reader.ReadUInt32();
                        blockAlign = reader.ReadUInt16();
                        haveFormat = true;
                    }
                    else if (id == "data")
                    {
                        if (!haveFormat || bytesPerSecond <= 0 || blockAlign <= 0)
                            throw new InvalidDataException("No usable format before the data: " + fileName);
                        // A data chunk that claims more than the file holds is cut to what is there.
                        long available = Math.Min(size, stream.Length - stream.Position);
                        length = (int)(available - available % blockAlign);
                        return;
                    }
                    stream.Position = next;
                }
                throw new InvalidDataException("No data chunk: " + fileName);
            }
        }

        private static string ReadId(BinaryReader reader)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(4));
        }

        public int Volume { get; set; }

        public int Pan { get; set; }

        public BufferCaps Caps
        {
            get { return new BufferCaps { BufferBytes = length }; }
        }

        public WaveFormat Format
        {
            get { return new WaveFormat { AverageBytesPerSecond = bytesPerSecond }; }
        }

        public BufferStatus Status
        {
            get
            {
                Position();
                return new BufferStatus { Playing = playing };
            }
        }

        /// <summary>Starts (or resumes) from the current position.</summary>
        public void Play(int priority, BufferPlayFlags flags)
        {
            startPosition = Position();
            startTimestamp = Stopwatch.GetTimestamp();
            looping = flags == BufferPlayFlags.Looping;
            playing = length > 0;
        }

        /// <summary>Stops and keeps the position, so that Play resumes there.</summary>
        public void Stop()
        {
            startPosition = Position();
            playing = false;
        }

        public void SetCurrentPosition(int newPosition)
        {
            newPosition = Math.Max(0, Math.Min(newPosition, length));
            startPosition = newPosition - newPosition % blockAlign;
            startTimestamp = Stopwatch.GetTimestamp();
        }

        public void GetCurrentPosition(out int currentPlayPosition, out int currentWritePosition)
        {
            currentPlayPosition = currentWritePosition = Position();
        }

        public override void Dispose()
        {
            playing = false;
            base.Dispose();
        }

        // The play position: the start position plus the time played since, at the average byte
        // rate. Past the end a looping buffer wraps; a non-looping one stops, back at the start.
        private int Position()
        {
            if (!playing)
                return startPosition;
            double seconds = (double)(Stopwatch.GetTimestamp() - startTimestamp) / Stopwatch.Frequency;
            long position = startPosition + (long)(seconds * bytesPerSecond);
            if (position >= length)
            {
                if (!looping)
                {
                    playing = false;
                    startPosition = 0;
                    return 0;
                }
                position %= length;
            }
            return (int)(position - position % blockAlign);
        }
    }
}
