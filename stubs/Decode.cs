// Stand-in for the host program's Decode library: the base class that the host loads decoder
// plug-ins through, with only the members that the plug-in uses.
using System.Collections.Generic;
using Utils;
namespace Decode
{
    public abstract class AbstractDecoder
    {
        // Run messages that the host shows after a decode.
        public List<string> msgs = new List<string>();
        public bool isSuccess = true;
        // How the host received the input: as a file, or over FTP.
        public CommunicateWay DecodeMethod;

        public abstract List<string> Decode(string data);
        public abstract bool IsComplete(string data);
    }
}
