/*
 * One file of a remote Dropbox folder, as DropBox.GetRemoteListFiles fills it.
 */
using System;

namespace ZaltaRen.AL
{
    public class REMOTE_FILES
    {
        public int id { get; set; }
        public string Nome { get; set; }
        public long Bytes { get; set; }
        public string Versione { get; set; }
        public DateTime ClientModified { get; set; }
        public DateTime ServerModified { get; set; }

        /// <summary>
        /// Dimensione leggibile del file
        /// </summary>
        public string Size { get { return DataConversion.GetSizeFileString(Bytes); } }
    }
}
