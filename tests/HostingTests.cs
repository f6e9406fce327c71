/*
 * Each test drives the game through Do command strings, first hosting with iStartHost and waiting
 * frames, then checks the network state, the master-server host list and the objects found in the
 * scene. Later tests go on from hosting to list hosts, join one, choose a map or leave, and read
 * static Server fields for the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Host, list, join, choose a map, leave.</summary>
public class HostingTests : Game
{
    [Fact]
    public void HostingRegistersTheHostAndOpensTheMenuMap()
    {
        Do("send netWorld iStartHost", "frames 10");
        Assert.True(Network.isServer);
        // Single fails on an empty list or on more than one entry, so this also checks that the
        // host registers exactly once, under the default name.
        Assert.Equal("Anonymous", MasterServer.PollHostList().Single().gameName);
        Assert.True(GameObject.Find("L0(Clone)").transform.Find("Maslyatnya45"));
        Assert.Equal(4f, Get<MainCamera>("Camera(Clone)").transform.position.z);
        // The menu map uses a perspective camera; a played map switches to orthographic, as
        // AMapButtonStartsItsMapUnlessLocked checks.
        Assert.False(Camera.main.orthographic);
    }

    [Fact]
    public void TheHostListShowsEachHostAndASecondCallRemovesIt()
    {
        Do("send netWorld iStartHost", "frames 10", "send netWorld iConnectMServ", "frames 1");
        Assert.Equal("Anonymous _ 127.0.0.1 _ 10002", Get<TextMesh>("B_ConnectT").text);
        // A second iConnectMServ call while the list is shown removes the host buttons instead of
        // listing them again.
        Do("send netWorld iConnectMServ", "frames 1");
        Assert.False(GameObject.Find("B_Connect(Clone)"));
        // A third call lists the hosts again, and a click on the background panel then closes the
        // list.
        Do("send netWorld iConnectMServ", "frames 1", "click B_conObackgr(Clone)");
        Assert.False(GameObject.Find("B_conObackgr(Clone)"));
    }

    [Fact]
    public void JoiningAListedGameFailsWithNoGameServerHere()
    {
        Do("send netWorld iStartHost", "frames 10", "send netWorld iConnectMServ", "frames 1", "click B_Connect(Clone)", "frames 20");
        // Every GUIhB text is gathered so the asserts don't depend on which object holds each
        // message or on their order.
        var texts = Object.FindObjectsOfType(typeof(GUIhB)).Select(g => ((GUIhB)g).GetComponent<TextMesh>().text).ToArray();
        Assert.Contains("try connect to: 127.0.0.1 : 10002", texts);
        Assert.Contains("Connection failed.", texts);
    }

    [Fact]
    public void AMapButtonStartsItsMapUnlessLocked()
    {
        Do("send netWorld iStartHost", "frames 10");
        // mDisActive marks Maslyatnya2 as locked, so the click below must leave LEVEL at 0, the
        // menu map.
        Assert.True(Get<Buttons>("Maslyatnya2").mDisActive);
        Assert.Equal(GameObject.Find("Maslyatnya1").transform.position.x, Camera.main.transform.position.x, 3);
        Do("click Maslyatnya2", "frames 5");
        Assert.Equal(0, Server.LEVEL);
        Do("click Maslyatnya1", "frames 60");
        Assert.Equal(1, Server.LEVEL);
        Assert.True(GameObject.Find("L1(Clone)"));
        Assert.Equal(59, Server.SPAWNTIMER);
        Assert.Equal((2, 1, 500), (Server.WAVEm, Server.cAvalB, Server.OILtemp)); // Maslyatnya1's saved values
        Assert.True(Camera.main.orthographic);
    }

    [Fact]
    public void LeavingUnregistersTheHostClosesTheLogAndGoesBackToTheStart()
    {
        Do("send netWorld iStartHost", "frames 10", "click Maslyatnya1", "frames 10");
        // The Chat is kept so the last assert can show that leaving replaces netWorld's Chat with
        // a new one.
        var oldChat = Get<Chat>("netWorld");
        Do("send netWorld iDisConnect", "frames 2");
        Assert.Empty(MasterServer.PollHostList());
        Assert.False(Network.isServer);
        // The log masslog0 is read from the test's folder once leaving has closed it, and it must
        // hold the chat help line.
        Assert.Contains("Press Y to open-close", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "masslog0")));
        Assert.False(GameObject.Find("L1(Clone)"));
        Assert.NotSame(oldChat, Get<Chat>("netWorld"));
    }
}
