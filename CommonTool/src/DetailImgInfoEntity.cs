/*
 * Data contract whose twelve members are all strings marked DataMember; numeric-looking members
 * such as orderBy and showNo are text, so an ordinal sort on them puts "10" before "9".
 */
namespace CommonTool
{
    using System.Runtime.Serialization;
    using System;

    [DataContract]
    public class DetailImgInfoEntity
    {
        [DataMember]
        public String countryCd { get; set; }
        [DataMember]
        public String bookCd { get; set; }
        [DataMember]
        public String sectionBang { get; set; }
        [DataMember]
        public String snBang { get; set; }
        [DataMember]
        public String orderBy { get; set; }
        [DataMember]
        public String content { get; set; }
        [DataMember]
        public String flgIsImg { get; set; }
        [DataMember]
        public String title { get; set; }
        [DataMember]
        public String audioPath { get; set; }
        [DataMember]
        public String answer { get; set; }
        [DataMember]
        public String showNo { get; set; }
        [DataMember]
        public String autoSoundKbn { get; set; }
    }
}
