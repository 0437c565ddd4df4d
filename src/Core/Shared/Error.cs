/*
 * Data record for an error with its position, message, code and type. ToString puts them on one
 * line, with column before line.
 */
using Common.Models;
using Parsing;

namespace CoreShared
{
    public class Error : INotifyingEntity
    {
        public int Line { get; set; }
        public int Column { get; set; }
        public string Message { get; set; }
        public ErrorCode ErrorCode { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ErrorCode:{1}; column:{2} line:{3}", Message, ErrorCode, Column, Line);
        }
    }
}
