/*
 * Defines the message record carried through AppMessages: what kind of log it belongs to
 * (MessageType), where in a job's life it was raised (ActionType), and job, client, config,
 * naming-scheme, time and colour details. The default constructor gives every field a defined
 * starting value. The copy constructor builds a new message that points to the same config,
 * scheme, date and colour objects as the source.
 */
using DraviTix.Models;
using Newtonsoft.Json;

namespace DraviTix.Classes
{
    class myMessage
    {
        /// <summary>
        /// Only the first two members have explicit values; pdfpreviewLog, previewLog and none
        /// continue the sequence as 2, 3 and 4.
        /// </summary>
        public enum MessageType
        {
            ppfLog = 0,
            pdfLog = 1,
            pdfpreviewLog,
            previewLog,
            none
        }

        /// <summary>
        /// Every member has an explicit number; Delete is 6, placed after none.
        /// </summary>
        public enum ActionType
        {
            Start = 0,
            EndServer = 1,
            EndClient = 2,
            EndError = 3,
            Running = 4,
            none = 5,
            Delete = 6
        }

        public RgbColors rgb_colors { get; set; } = new RgbColors();

        /// <summary>
        /// rgb_colors is already set by its property initializer before this body runs. The body
        /// sets strings to empty rather than null, and leaves config and scheme null.
        /// </summary>
        public myMessage()
        {
            messageType = MessageType.ppfLog;
            id = string.Empty;
            job_name = string.Empty;
            config = null;
            scheme = null;
            message = string.Empty;
            actionType = ActionType.none;
            date_time = new myDateTime();
            client_name = string.Empty;
            client_ip = string.Empty;

        }

        /// <summary>
        /// The rgb_colors initializer runs first and creates a new RgbColors, which is then
        /// replaced by the source's. A null argument throws NullReferenceException on the first
        /// read.
        /// </summary>
        public myMessage(myMessage _mm)
        {
            messageType = _mm.messageType;
            id = _mm.id;
            job_name = _mm.job_name;
            config = _mm.config;
            scheme = _mm.scheme;
            message = _mm.message;
            actionType = _mm.actionType;
            date_time = _mm.date_time;
            rgb_colors = _mm.rgb_colors;
            client_name = _mm.client_name;
            client_ip = _mm.client_ip;
        }

        public MessageType messageType { get; set; }
        public string id { get; set; }
        public string job_name { get; set; }
        public Models.Config config { get; set; }
        public JobNameScheme scheme { get; set; }

        public string message { get; set; }
        public ActionType actionType { get; set; }
        public myDateTime date_time { get; set; }
        public string client_name { get; set; }
        public string client_ip { get; set; }

    }
}
