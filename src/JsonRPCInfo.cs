/*
 * Plain data holder for one JSON-RPC call: version, method, id and parameters.
 */
using System.Collections.Generic;

namespace TelvaTo
{
    internal class JsonRPCInfo
    {
        public string jsonrpc;
        public string method;
        public string id;
        public List<string> parameters;
    }

}
