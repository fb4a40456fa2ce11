/*
 * Data contracts for serialized exchange: a detail record, a section summary, feedback with its
 * answers, help entries, location readings, and a return envelope that nests a MessageEntity and a
 * BaseContext. Only members marked DataMember take part in data contract serialization, and every
 * member here is marked. JsonReturnEntity is the one type that composes others, so serializing it
 * also writes its message and context. Dates and times travel as strings, not DateTime, so no
 * format is enforced here.
 */
namespace CommonTool
{
    using System.Runtime.Serialization;
    using System;

    /// <summary>
    /// All fourteen members are strings, flag-like ones such as paySts included;
    /// SectionDetailEntity below carries only five of them: countryCd, bookCd, sectionBang, snTitle
    /// and bookPic.
    /// </summary>
    [DataContract]
    public class DetailInfoEntity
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
        public String snTitle { get; set; }
        [DataMember]
        public String bookPic { get; set; }
        [DataMember]
        public String paySts { get; set; }
        [DataMember]
        public String content { get; set; }
        [DataMember]
        public String audioUmu { get; set; }
        [DataMember]
        public String audioPath { get; set; }
        [DataMember]
        public String autoPalySts { get; set; }
        [DataMember]
        public String videoUmu { get; set; }
        [DataMember]
        public String videoPath { get; set; }
        [DataMember]
        public String bookViewKbn { get; set; }
    }
    /// <summary>
    /// messageEntity and ctx are nested contracts that stay null when not set, so check them before
    /// reading messageText or userID.
    /// </summary>
    [DataContract]
    public class JsonReturnEntity
    {
        [DataMember]
        public String datetime { get; set; }
        [DataMember]
        public MessageEntity messageEntity { get; set; }
        [DataMember]
        public String result { get; set; }
        [DataMember]
        public BaseContext ctx { get; set; }
    }
    [DataContract]
    public class MessageEntity
    {
        [DataMember]
        public String messageID { get; set; }
        [DataMember]
        public String messageText { get; set; }
    }
    /// <summary>
    /// feedbackNo and ansCount are int and read 0 when not set; FeedbackAnsEntity repeats an int
    /// feedbackNo and adds an int snBang of its own.
    /// </summary>
    [DataContract]
    public class FeedbackEntity
    {
        [DataMember]
        public int feedbackNo { get; set; }
        [DataMember]
        public String lang { get; set; }
        [DataMember]
        public String userId { get; set; }
        [DataMember]
        public String openKbn { get; set; }
        [DataMember]
        public String groupKbn { get; set; }
        [DataMember]
        public String groupKbnMei { get; set; }
        [DataMember]
        public String title { get; set; }
        [DataMember]
        public String content { get; set; }
        [DataMember]
        public int ansCount { get; set; }
        [DataMember]
        public String updateDt { get; set; }
    }
    [DataContract]
    public class FeedbackAnsEntity
    {
        [DataMember]
        public int feedbackNo { get; set; }
        [DataMember]
        public int snBang { get; set; }
        [DataMember]
        public String userId { get; set; }
        [DataMember]
        public String content { get; set; }
        [DataMember]
        public String ansKbn { get; set; }
        [DataMember]
        public String updateDt { get; set; }
    }
    [DataContract]
    public class HelpEntity
    {
        [DataMember]
        public int snBang { get; set; }
        [DataMember]
        public String title { get; set; }
        [DataMember]
        public String content { get; set; }
    }
    /// <summary>
    /// Mixes string and int members: ticketID, seqNo, flags, clientIp and countryCd are int, unlike
    /// the string countryCd of the detail entities, so moving a value between them needs a
    /// conversion.
    /// </summary>
    [DataContract]
    public class BaseContext
    {
        [DataMember]
        public int ticketID { get; set; }
        [DataMember]
        public String convID { get; set; }
        [DataMember]
        public String userID { get; set; }
        [DataMember]
        public String password { get; set; }
        [DataMember]
        public String authKbn { get; set; }
        [DataMember]
        public String compID { get; set; }
        [DataMember]
        public String version { get; set; }
        [DataMember]
        public String applID { get; set; }
        [DataMember]
        public String download { get; set; }
        [DataMember]
        public String location { get; set; }
        [DataMember]
        public String lang { get; set; }
        [DataMember]
        public int seqNo { get; set; }
        [DataMember]
        public int flags { get; set; }
        [DataMember]
        public int clientIp { get; set; }
        [DataMember]
        public int countryCd { get; set; }
    }
    /**
     * 位置情報クラス
     */
    [DataContract]
    public class LocationEntity
    {
        /// <summary>
        /// Position and motion values are doubles, while datetime stays a string like the other
        /// entities' timestamps.
        /// </summary>
        [DataMember]
        public double altitude { get; set; }
        [DataMember]
        public double longitude { get; set; }
        [DataMember]
        public double latitude { get; set; }
        [DataMember]
        public double course { get; set; }
        [DataMember]
        public double speed { get; set; }
        [DataMember]
        public String datetime { get; set; }
    }
    [DataContract]
    public class SectionDetailEntity
    {
        [DataMember]
        public String countryCd { get; set; }
        [DataMember]
        public String bookCd { get; set; }
        [DataMember]
        public String sectionBang { get; set; }
        [DataMember]
        public String snTitle { get; set; }
        [DataMember]
        public String bookPic { get; set; }
    }
}
