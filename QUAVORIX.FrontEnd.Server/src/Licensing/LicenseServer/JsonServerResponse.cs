using QUAVORIX.Serialization.JSONs;

namespace QUAVORIX.FrontEnd.Server.Licensing.LicenseServer
{
    /// <summary>
    /// The licence server's answer to one request: whether one arrived, its decoded JSON text and
    /// the error message of the server or of the transport.
    /// </summary>
    public class JsonServerResponse
    {
        private string _answer;
        private JsonObject _jsonAnswer;

        public bool AnswerReceived;
        public string ErrorMessage;

        public string Answer
        {
            get { return _answer; }
            set
            {
                _answer = value;
                _jsonAnswer = null;
            }
        }

        /// <summary>
        /// The answer parsed; an empty object when there is none.
        /// </summary>
        public JsonObject JsonAnswer
        {
            get { return _jsonAnswer ?? (_jsonAnswer = string.IsNullOrEmpty(_answer) ? new JsonObject() : JsonParser.Parse(_answer)); }
        }

        public bool IsError
        {
            get { return !string.IsNullOrEmpty(ErrorMessage); }
        }

        public override string ToString()
        {
            return AnswerReceived ? (IsError ? "error: " + ErrorMessage : _answer) : "no answer: " + ErrorMessage;
        }
    }
}
