/*
 * Reads the format fields of a WAV file from fixed byte offsets, which assume the canonical
 * 44-byte header layout. It keeps the raw bytes. GetDataWithoutMeta returns the header plus
 * DataSize audio bytes and drops any trailing chunks.
 */
using NAudio.Wave;
using System;


namespace RenveLix
{
    public class WAVFile : IDisposable
    {
        public byte[] ByteData;
        public WaveFormatEncoding AudioFormat;
        public short Channels;
        public int SampleRate;
        public int BitsPerSample;
        public int DataSize;

        public WAVFile()
        { }

        public WAVFile(byte[] ByteData)
        {
            this.ByteData = ByteData;
            // Offsets 20, 22, 24, 34 and 40 hold the format tag, channels, sample rate, bits per
            // sample and data-chunk length.
            AudioFormat = (WaveFormatEncoding)BitConverter.ToUInt16(ByteData, 20);
            Channels = BitConverter.ToInt16(ByteData, 22);
            SampleRate = BitConverter.ToInt32(ByteData, 24);
            BitsPerSample = BitConverter.ToInt16(ByteData, 34);
            DataSize = BitConverter.ToInt32(ByteData, 40);
        }

        public byte[] GetDataWithoutMeta()
        {
            byte[] result = new byte[DataSize + 44];
            // Array.Copy throws if ByteData is shorter than 44 + DataSize.
            Array.Copy(ByteData, result, DataSize + 44);
            return result;
        }

        public void Dispose()
        {
            ByteData = null;
        }
    }
}
