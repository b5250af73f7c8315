using System.Collections.Generic;
using GameServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Collects the game's requests and sends them to the server as one JSON batch at the end of the
/// frame they were added in, or at once through SendRequests.
/// </summary>
public class RequestQueue : MonoBehaviorSingleton<RequestQueue>
{
    /// <summary>
    /// Set during a game, so that a connection error does not interrupt play.
    /// </summary>
    public bool blockConnectionError;

    private List<RequestCommand> _pendingCommands = new List<RequestCommand>();

    /// <summary>
    /// Queues the command; sendImmediately sends the queue at once. showConnectionError false lets
    /// a failed send of this command pass unshown. The server stand-in always answers, so
    /// connection errors (and blockConnectionError) do not arise here.
    /// </summary>
    public void AddRequest(RequestCommand command, bool showConnectionError = true, bool sendImmediately = false)
    {
        _pendingCommands.Add(command);
        if (sendImmediately)
        {
            SendRequests();
        }
    }

    /// <summary>
    /// Sends every queued command in one batch, each as {"name": its class, "command": its fields}.
    /// The server's responses are empty, so nothing comes back to apply.
    /// </summary>
    public void SendRequests()
    {
        if (_pendingCommands.Count == 0)
        {
            return;
        }
        var batch = new JArray();
        foreach (var command in _pendingCommands)
        {
            var name = command.GetType().Name;
            var fields = JObject.FromObject(command);
            Debug.Log("request: " + name + " " + fields.ToString(Formatting.None));
            batch.Add(new JObject { { "name", name }, { "command", fields } });
        }
        _pendingCommands.Clear();
        Server.Send(batch.ToString(Formatting.None));
    }

    void LateUpdate()
    {
        SendRequests();
    }
}
