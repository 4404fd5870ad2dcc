/*
 * Defines a data contract with a Guid identifier and a text message; only the DataMember
 * properties are serialized, not the private fields behind them.
 */
using System;
using System.Runtime.Serialization;

namespace ALBEZOWebLogger.SyncService.Contract
{
    [DataContract]
    public class WCFServiceFault
    {
        private System.Guid faultID;

        private string faultMessage;

        [DataMember()]
        public System.Guid FaultID
        {
            get
            {
                return this.faultID;
            }
            set
            {
                this.faultID = value;
            }
        }

        /// <summary>
        /// May be null; nothing here requires a message.
        /// </summary>
        [DataMember()]
        public string FaultMessage
        {
            get
            {
                return this.faultMessage;
            }
            set
            {
                this.faultMessage = value;
            }
        }
    }
}
