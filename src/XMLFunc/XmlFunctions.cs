/*
 * Defines the XML-serializable index of files: a root list of records, each holding a hash, file
 * name, notes, creation date, metadata, base64 thumbnail and project name. Setting File derives
 * Title, and setting Thumb decodes the base64 text into a Bitmap the record owns, so XmlSerializer
 * rebuilds both when it fills a record through the parameterless constructor. A record can carry
 * several project names for display and search, and disposing the index disposes every record's
 * bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace RenveLix.XMLFunc
{
    public static class XmlFunctions
    {

        /// <summary>
        /// Serialized with root element FileDetailsList; Dispose releases each record's thumbnail
        /// bitmap and then empties the list.
        /// </summary>
        [Serializable]
        [XmlRoot("FileDetailsList")]
        public class xmlIndex : IDisposable
        {
            public List<FileDetails> filelist;

            public xmlIndex()
            {
                filelist = new List<FileDetails>();
            }

            public void Dispose()
            {
                for (int i = filelist.Count - 1; i >= 0; i--)
                {
                    filelist[i].Dispose();
                }
                filelist.Clear();
            }
        }

        [Serializable]
        public class FileDetails : IDisposable
        {
            public string FileType;
            private string _File;
            public string ProjectName, HID;
            private string _Thumb;
            private Bitmap _ThumbBitmap;
            public uint hash;
            /// <summary>
            /// Not serialized; it stays empty until AppendDuplicateProjectName is first called,
            /// after which it holds the original ProjectName plus every appended name.
            /// </summary>
            [XmlIgnore]
            public List<string> DuplicateProjectNames = new List<string>();
            public FileDetails(uint hash, string fileName, string ThumbBitmap, string mtadata, DateTime saveDate, string Notes, string Extension, ushort HCID)
            {
                this.hash = hash;
                File = fileName;
                Metadata = mtadata;
                Thumb = ThumbBitmap;
                CreatedDate = saveDate;
                this.Notes = Notes;
                FileType = Extension;
                // HCID is written as at least three upper-case hex digits, e.g. 26 becomes "01A".
                HID = HCID.ToString("X3");
                ProjectName = "";
            }

            public FileDetails() { }

            public bool HasMultipleProjectNames() => DuplicateProjectNames.Count > 0;

            public void AppendDuplicateProjectName(string NewProjectName)
            {
                // The first extra name also copies the current ProjectName in, so after one call
                // the list holds two names and HasMultipleProjectNames becomes true.
                if (!HasMultipleProjectNames()) DuplicateProjectNames.Add(ProjectName);
                DuplicateProjectNames.Add(NewProjectName);
            }

            private string AdjustProjectNameForDisplay(string NormalProjectName)
            {
                // Takes the file name without extension, pads it to 12 characters and keeps the
                // first 10; e.g. "DNA-ABCDEFGH.bin" gives "DNA-ABCDEF", which the DNA- rule cuts
                // to "DNA-ABCDE". Short names keep trailing spaces, so "AB" becomes "AB" plus
                // eight spaces.
                string newName = Path.GetFileNameWithoutExtension(NormalProjectName).PadRight(12).Remove(10);
                if (newName.StartsWith("DNA-")) newName = newName.Remove(9);
                if (newName.StartsWith("M5M")) newName = newName.Remove(7);
                return newName;
            }

            public string[] GetTrimmedProjectNames() => HasMultipleProjectNames() ? DuplicateProjectNames.Select(p => AdjustProjectNameForDisplay(p)).ToArray() : new string[] { AdjustProjectNameForDisplay(ProjectName) };

            public string GetProjectNameString() => HasMultipleProjectNames() ? string.Join(", ", GetTrimmedProjectNames()) : AdjustProjectNameForDisplay(ProjectName);

            public bool IsPrerelease()
            {
                // True only for a non-empty name that starts with the Utilities prerelease prefix;
                // IsPublic checks the public prefix the same way.
                return !string.IsNullOrEmpty(ProjectName) && ProjectName.StartsWith(Utilities.FolderPrerelease);
            }
            public bool IsPublic()
            {
                return !string.IsNullOrEmpty(ProjectName) && ProjectName.StartsWith(Utilities.FolderPublic);
            }
            public string SearchText { get; set; }

            public bool HasTextMatch(string SearchString)
            {
                // A null or empty search matches everything. Otherwise the joined text is
                // upper-cased but SearchString is not, so a search containing lower-case letters
                // never matches; all duplicate names are searched when present, else ProjectName.
                if (string.IsNullOrEmpty(SearchString))
                    return true;
                else if ((File + Notes + SearchText + (DuplicateProjectNames?.Count > 0 ? string.Concat(DuplicateProjectNames) : ProjectName)).ToUpper().Contains(SearchString))
                    return true;
                return false;
            }
            /// <summary>
            /// Title is the text before the first dot, e.g. "scan.v2.bin" gives "scan"; without a
            /// dot it is the whole name.
            /// </summary>
            public string File { get { return _File; } set { _File = value; if (value.Contains(".")) { Title = value.Substring(0, value.IndexOf(".")); } else { Title = value; } } }

            [XmlIgnore]
            public string Title { get; private set; }

            public string Metadata { get; set; }
            public string Notes { get; set; }

            public DateTime CreatedDate { get; set; }

            [XmlIgnore]
            public bool Exists { get; set; }

            /// <summary>
            /// Copying the decoded image into a new Bitmap lets the stream close while the bitmap
            /// stays usable; a null or empty value clears the bitmap.
            /// </summary>
            public string Thumb { get { return _Thumb; } set { _Thumb = value; if (_Thumb != null && !string.IsNullOrEmpty(_Thumb)) { using (var ms = new MemoryStream(Convert.FromBase64String(_Thumb))) using (var img = Image.FromStream(ms)) { _ThumbBitmap = new Bitmap(img); } } else { _ThumbBitmap = null; } } }

            [XmlIgnore]
            public Bitmap ThumbnailBitmap { get { return _ThumbBitmap; } }

            /// <summary>
            /// Releases only the thumbnail bitmap decoded from Thumb.
            /// </summary>
            public void Dispose()
            {
                _ThumbBitmap?.Dispose();
            }
        }
    }
}
