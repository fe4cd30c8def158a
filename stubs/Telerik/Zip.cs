// Stand-in for Telerik.WinControls.Zip (Telerik UI for WinForms), handing the work on to DotNetZip.
// Entries are encrypted with PKZIP (ZipCrypto) when a password is set; none gives a plain zip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;

namespace Telerik.WinControls.Zip
{
    public enum ZipArchiveMode { Read, Create, Update }

    public class CompressionSettings { }

    public class DefaultEncryptionSettings
    {
        public string Password { get; set; }
    }

    public class ZipArchive : IDisposable
    {
        readonly Stream stream;
        readonly bool leaveOpen;
        readonly ZipFile source;
        internal readonly ZipArchiveMode Mode;
        internal readonly string Password;
        internal readonly List<ZipArchiveEntry> entries = new List<ZipArchiveEntry>();

        /// <summary>
        /// In this stub the entryNameEncoding and compressionSettings arguments are ignored, so
        /// entry names and compression follow DotNetZip's defaults, whereas Telerik's ZipArchive
        /// applies the given encoding to entry names and the given settings to compression.
        /// </summary>
        public ZipArchive(Stream stream, ZipArchiveMode mode, bool leaveOpen, Encoding entryNameEncoding, CompressionSettings compressionSettings, DefaultEncryptionSettings encryptionSettings)
        {
            this.stream = stream;
            this.leaveOpen = leaveOpen;
            Mode = mode;
            Password = string.IsNullOrEmpty(encryptionSettings?.Password) ? null : encryptionSettings.Password;
            if (mode == ZipArchiveMode.Create) return;
            source = ZipFile.Read(stream);
            entries.AddRange(source.Entries.Where(e => !e.IsDirectory).Select(e => new ZipArchiveEntry(this, e.FileName, e)));
        }

        public IEnumerable<ZipArchiveEntry> Entries => entries.ToList();

        public ZipArchiveEntry GetEntry(string entryName) => entries.FirstOrDefault(e => e.Name == entryName);

        public ZipArchiveEntry CreateEntry(string entryName)
        {
            var entry = new ZipArchiveEntry(this, entryName, null);
            entries.Add(entry);
            return entry;
        }

        public void Dispose()
        {
            if (Mode != ZipArchiveMode.Read)
            {
                var contents = entries.Select(e => new { e.Name, Data = e.GetData() }).ToList();
                using (var zip = new ZipFile())
                {
                    zip.Password = Password;
                    foreach (var c in contents) zip.AddEntry(c.Name, c.Data);
                    if (Mode == ZipArchiveMode.Update)
                    {
                        stream.Position = 0;
                        stream.SetLength(0);
                    }
                    zip.Save(stream);
                }
            }
            source?.Dispose();
            if (!leaveOpen) stream.Dispose();
        }
    }

    public class ZipArchiveEntry : IDisposable
    {
        readonly ZipArchive archive;
        readonly ZipEntry source;
        MemoryStream data;

        internal ZipArchiveEntry(ZipArchive archive, string name, ZipEntry source)
        {
            this.archive = archive;
            this.source = source;
            Name = name;
        }

        public string Name { get; }

        public Stream Open()
        {
            if (archive.Mode == ZipArchiveMode.Read) return source.OpenReader(archive.Password);
            if (data == null)
            {
                data = new MemoryStream();
                source?.ExtractWithPassword(data, archive.Password);
                data.Position = 0;
            }
            return data;
        }

        internal byte[] GetData()
        {
            if (data == null) Open();
            return data.ToArray();
        }

        public void Delete() => archive.entries.Remove(this);

        public void Dispose() { }
    }
}
