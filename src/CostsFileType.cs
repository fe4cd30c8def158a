using System;
using System.Collections.Generic;

namespace RenveLix
{
    public class CostsFileType
    {
        public Dictionary<string, decimal> costs = new Dictionary<string, decimal>();
        public string Error;

        public CostsFileType() { }
        public CostsFileType(string path) { }
        public CostsFileType(byte[] data) { }

        public bool IsValid() => Error == null && costs.Count > 0;
        public bool IsValidDates() => true;
        public void Refresh(string path, bool dbRemote) { }
        public void WriteEncryptedFile(string path) { }
    }
}
