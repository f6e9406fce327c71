/*
 * The tests write tracks into the persistent data folder, relaunch, and then watch the two players
 * mus1 and mus2, which take turns playing and hand over with a fade.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MusicTests : Game
{
    static mus Player(string name) => GameObject.Find(name).GetComponent<mus>();

    static void Store(params string[] tracks)
    {
        // 320000 bytes make a 20 second track for the stand-in's clip.
        foreach (string t in tracks) File.WriteAllBytes(Path.Combine(Application.persistentDataPath, t), new byte[320000]);
    }

    [Fact]
    public void WithNothingStoredThePlayerStopsAndStoredTracksPlayInTurn()
    {
        Do("frames 5");
        // With nothing stored, either the player or its audio source ends up disabled.
        Assert.False(Player("mus1").enabled || Player("mus1").audio.enabled);

        Store("mmix1.ogg");
        Host.Launch(folder);
        Do("frames 2");
        AudioSource one = Player("mus1").audio, two = Player("mus2").audio;
        Assert.Equal(("mmix1.ogg", true, false), (one.clip.name, one.isPlaying, two.isPlaying));
        // The frame counts are set against the 20 second track: mus2 starts while mus1 fades, then
        // mus1 stops, then it plays again.
        Do("frames 800");
        Assert.True(two.isPlaying && one.volume < 1f);
        Do("frames 600");
        Assert.False(one.isPlaying);
        Do("frames 400");
        Assert.True(one.isPlaying);
    }

    [Fact]
    public void TheLastStoredTrackCanBePicked()
    {
        Store("mmix1.ogg", "mmix2.ogg");
        // The pick is random, so thirty tries make it very likely that track 2 turns up at least
        // once.
        int[] picked = Enumerable.Range(0, 30).Select(_ => { Do("send mus1 GetAudio"); return Player("mus1").numbert; }).ToArray();
        Assert.Contains(2, picked);
    }

    [Fact]
    public void WithEveryTrackStoredNoDownloadIsTriedAndTheMusicPlays()
    {
        // With tracks 1 to 19 all stored, the player sets FullList and plays at once.
        Store(Enumerable.Range(1, 19).Select(n => "mmix" + n + ".ogg").ToArray());
        Host.Launch(folder);
        Do("frames 2");
        Assert.True(Player("mus1").FullList && Player("mus1").audio.isPlaying);
    }
}
