/*
 * Tests for the chat window. Key Y opens and closes it, and a line typed while it is open is found
 * in the masslog0 file after Application.Quit sends OnApplicationQuit. A line sent after LOGCLOSE
 * logs no exception. Names sent to the server by RPC are listed in playerList in the order they
 * were sent.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChatTests : Game
{
    static Chat Chat => GameObject.Find("netWorld").GetComponent<Chat>();

    [Fact]
    public void KeyYOpensTheWindowAndATypedLineIsSentAndLogged()
    {
        Do("frames 2", "key Y", "type hello");
        Assert.True(Chat.showChat);
        Do("key Y");
        Assert.False(Chat.showChat);
        Application.Quit();
        Assert.Contains("Anonymous  hello", File.ReadAllText(Path.Combine(folder, "masslog0")));
    }

    [Fact]
    public void AChatLineAfterTheLogIsClosedDoesNotThrow()
    {
        // Debug.log is one static list shared by every test, so only the entries added after this
        // count are checked.
        int logged = Debug.log.Count;
        Do("frames 2", "send netWorld LOGCLOSE", "key Y", "type", "type hello");
        Assert.DoesNotContain(Debug.log.Skip(logged), l => l.StartsWith("Exception"));
    }

    [Fact]
    public void EachReportedNameIsListedOnTheServer()
    {
        Do("send netWorld iStartHost", "frames 2");
        Chat.networkView.RPC("TellServerOurName", RPCMode.Server, "Ann");
        Chat.networkView.RPC("TellServerOurName", RPCMode.Server, "Bob");
        Assert.Equal(new[] { "Ann", "Bob" }, Chat.playerList.Cast<PlayerNode>().Select(n => n.playerName));
    }
}
