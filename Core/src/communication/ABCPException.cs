using System;

namespace Core.solmeren.communication
{
    public class ABCPException:ApplicationException
    {
        private ABCPReply.STATUS_CODE _status;
        private string _msg;

        public ABCPReply.STATUS_CODE Status
        {
            get { return _status; }
        }

        public string Msg
        {
            get { return _msg; }
        }
        public ABCPException(ABCPReply.STATUS_CODE status, string msg)
        {
            _status = status;
            _msg = msg;
        }
    }
}
