/*
 * Caches the file details read for each file path, together with the file's size and last-write
 * time at the moment the entry was made. Find hands back an entry only while that path's file
 * still has the same size and write time, so a caller can reuse the cached details and skip
 * reading the file again. Add swaps in a new snapshot for a path, and PurgeMissingFiles drops
 * entries whose path is absent from a given list. The public parameterless constructors let a
 * serializer rebuild instances.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RenveLix
{
    [System.Serializable]
    public class FileIndexCache
    {

        /// <summary>
        /// Find and PurgeMissingFiles treat a null list the same as an empty one.
        /// </summary>
        public List<FileIndexItem> FileIndex { get; set; }

        public FileIndexCache()
        {
            FileIndex = new List<FileIndexItem>();
        }

        /// <summary>
        /// This matches on Path and on the file's current length and last-write time. The file
        /// must exist, since FileInfo.Length throws otherwise.
        /// </summary>
        public FileIndexItem Find(string path)
        {
            if (FileIndex == null || FileIndex.Count == 0)
                return null;

            // Building a fresh item reads the file's size and write time from disk now, so the
            // comparison below is made against the stored snapshot.
            var thisPathIndexItem = new FileIndexItem(path);
            return FileIndex.Find(item => item.Path == path && item == thisPathIndexItem);
        }

        public void Add(string path, List<XMLFunc.XmlFunctions.FileDetails> fileDetails)
        {
            // The size and write time are read when Add runs, so later Find calls compare against
            // the file as it was at that moment.
            var indexItem = new FileIndexItem(path)
            {
                FileDetails = fileDetails.ToArray()
            };

            // Update existing item.
            var existingIndex = FileIndex.Find(item => item.Path == path);
            // Only the first entry with this path is removed, and the new entry is appended at the
            // end of the list.
            if (existingIndex != null)
                FileIndex.Remove(existingIndex);

            FileIndex.Add(indexItem);
        }

        public void PurgeMissingFiles(List<string> paths)
        {
            if (FileIndex == null || FileIndex.Count == 0)
                return;

            var removeIndexItems = new List<FileIndexItem>();

            foreach (FileIndexItem cacheItem in FileIndex)
            {
                // Paths are matched as exact, case-sensitive strings, and an entry survives only
                // if its path appears in the list.
                var foundPath = paths.Find(path => path == cacheItem.Path);
                if (foundPath == null)
                    removeIndexItems.Add(cacheItem);
            }

            // Removal waits until after the loop because removing from a List while a foreach is
            // enumerating it throws InvalidOperationException.
            removeIndexItems.ForEach(cacheItem => FileIndex.Remove(cacheItem));
        }

        public class FileIndexItem
        {
            public string Path;
            public long Length;
            public DateTime Changed;
            public XMLFunc.XmlFunctions.FileDetails[] FileDetails;

            public FileIndexItem() { }
            public FileIndexItem(string path)
            {
                Path = path;
                FileInfo f = new FileInfo(path);
                Changed = f.LastWriteTime;
                Length = f.Length;
            }

            /// <summary>
            /// Equality ignores Path and FileDetails; with Find's Path match, an unchanged size and
            /// write time mean the cached details are reused.
            /// </summary>
            public override bool Equals(object obj)
            {
                // An object counts as equal only if its runtime type is exactly FileIndexItem.
                if (obj == null || !GetType().Equals(obj.GetType()))
                {
                    return false;
                }
                FileIndexItem p = (FileIndexItem)obj;
                // Example: an entry cached at 1024 bytes and a write time T is rewritten to 1024
                // bytes at time T2, so Changed differs, this returns false, and Find returns null.
                return (Length == p.Length) && (Changed == p.Changed);
            }

            public static bool operator ==(FileIndexItem x, FileIndexItem y)
            {
                // Two nulls compare equal, a null and an item do not, and a non-null x passes a
                // null y to Equals, which returns false.
                if (ReferenceEquals(x, null))
                    return ReferenceEquals(y, null);

                return (x.Equals(y));
            }

            public static bool operator !=(FileIndexItem x, FileIndexItem y)
            {
                return !(x == y);
            }
        }
    }
}
