/*
 * Turns a server-sent, pipe-separated client list into ClientInfo objects that each hold one user
 * id; ClientNetSession passes it the string read from a client-list reply.
 */
using System;
using System.Collections.Generic;

namespace ClientCore {
    public class ClientInfo {
        public string userId;

        public ClientInfo() { }

        public static List<ClientInfo> parseList(string s) {
            if (s == null) {
                return null;
            }
            if (s == "") {
                return null;
            }
            List<ClientInfo> values = new List<ClientInfo>();

            // For "3|u1|u2|u3" the split gives four tokens: token 0 is the count, and the loop
            // below starts at 1, so three entries are built, one per id.
            string[] tokens = s.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            int numClients = int.Parse(tokens[0]);
            for (int i = 1; i < tokens.Length; i++) {
                ClientInfo clientInfo = new ClientInfo();
                clientInfo.userId = tokens[i];
                values.Add(clientInfo);
            }
            return values;
        }

    }
}
