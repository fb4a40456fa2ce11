/*
 * Serializable shape pairing a user ID and a MaxCount value with BookMastInfoEntity records.
 */
using System.Collections.Generic;

namespace FileSystem
{
    public class JsonBookContent
    {
        public string UserID { get; set; }
        public int MaxCount { get; set; }
        public List<BookMastInfoEntity> Rireki { get; set; }
    }
}
