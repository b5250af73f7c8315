// Stand-in for the game's server (not rebuilt): it keeps each batch of commands it receives,
// answers every command with an empty response, hands over the player's account (account.json
// beside this assembly) and answers leaderboards empty. It never grants or unlocks anything.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// One command as the server received it: its name and its fields as JSON.
    /// </summary>
    public class ReceivedRequest
    {
        public string name;

        public string json;
    }

    /// <summary>
    /// The server's endpoints.
    /// </summary>
    public static class Server
    {
        /// <summary>
        /// Every command received so far, oldest first.
        /// </summary>
        public static List<ReceivedRequest> Requests = new List<ReceivedRequest>();

        /// <summary>
        /// Takes a batch, a JSON array of {"name": command name, "command": its fields}, and
        /// answers a JSON array with one empty response per command.
        /// </summary>
        public static string Send(string batchJson)
        {
            var responses = new JArray();
            foreach (JObject request in JArray.Parse(batchJson))
            {
                Requests.Add(new ReceivedRequest { name = (string)request["name"], json = request["command"].ToString(Newtonsoft.Json.Formatting.None) });
                responses.Add(new JObject());
            }
            return responses.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// The signed-in player's account as JSON, read from account.json.
        /// </summary>
        public static string Login()
        {
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer", "account.json"));
        }

        /// <summary>
        /// The leaderboards as JSON; the stand-in has none.
        /// </summary>
        public static string Leaderboards()
        {
            return "{}";
        }
    }
}
