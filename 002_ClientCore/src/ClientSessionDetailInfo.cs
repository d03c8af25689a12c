/*
 * Parses one session's details from a colon-separated string "id:players" or "id:players:data",
 * returning null for null or empty input.
 */
using System;


namespace ClientCore {
    public class ClientSessionDetailInfo {
        public string sessionId;
        public int numPlayers;
        public string data;

        public ClientSessionDetailInfo() {
        }

        public static ClientSessionDetailInfo parse(string s) {
            if (s == null) {
                return null;
            }
            if (s == "") {
                return null;
            }

            ClientSessionDetailInfo detailInfo = new ClientSessionDetailInfo();

            // For "s1:4:extra" this gives sessionId "s1", numPlayers 4 and data "extra"; with
            // "s1:4:a:b", data keeps only "a", the text up to the next colon.
            string[] tokens = s.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            detailInfo.sessionId = tokens[0];
            detailInfo.numPlayers = int.Parse(tokens[1]);
            if (tokens.Length > 2) {
                detailInfo.data = tokens[2];
            }
            return detailInfo;
        }


    }
}
