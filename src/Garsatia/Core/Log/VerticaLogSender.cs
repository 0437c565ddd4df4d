// Vertica analytics senders: each writes the event types it handles to
// the log instead of posting them to the statistics server.
using System.Linq;

namespace Garsatia.Core.Log
{
    public class VerticaLogSender : IUserLogSender
    {
        private readonly string _name;
        private readonly UserEventType[] _types;

        /// <param name="types">The event types this sender takes; null means every type.</param>
        public VerticaLogSender(string name, params UserEventType[] types)
        {
            _name = name;
            _types = types;
        }

        public void SendUserEvent(UserEventType _evtType, string _data, float? _value = null, params string[] _params)
        {
            if (_types != null && !_types.Contains(_evtType))
                return;
            DebugLogs.D.Log("Vertica", string.Format("{0}: {1} {2} {3} [{4}]", _name, _evtType, _data,
                _value, string.Join(", ", _params ?? new string[0])));
        }
    }
}
