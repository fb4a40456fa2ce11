/*
 * Data contract of seven string members, all DataMember; it lives in namespace FileSystem, not
 * CommonTool, so users must import that namespace.
 */
namespace FileSystem
{
    using System.Runtime.Serialization;
    using System;

    [DataContract]
    public class GPSUserEntity
    {
        [DataMember]
        public String fromUserId { get; set; }
        [DataMember]
        public String toUserId { get; set; }
        [DataMember]
        public String approveKbn { get; set; }
        [DataMember]
        public String posShareKbn { get; set; }
        [DataMember]
        public String openKbn { get; set; }
        [DataMember]
        public String userPic { get; set; }
        [DataMember]
        public String nickName { get; set; }
    }
}
