/*
 * Plays music files from the app's persistent data folder, fetches more tracks from a web host,
 * and alternates playback between sibling objects named mus1 and mus2. Plays sets the file
 * extension by platform and starts a fade-in. It then has GetAudio rebuild the track list and pick
 * a random track number, and plays that file. Near the clip's end it fades out and starts Plays on
 * the sibling. DownloadTr saves new tracks and counts failures in numbertry until FullList stops
 * downloading. testConnect sets Yesc, which GetAudio uses to choose between downloading and
 * shutting down.
 */
using System;
using UnityEngine;

[Serializable]
public class mus : MonoBehaviour
{
    public float i = 0f;

    public float step = 0f;

    public string[] mList;

    /// <summary>
    /// One-based index into mList of the track Plays loads, where 0 means no track is chosen.
    /// </summary>
    public int numbert = 0;

    /// <summary>
    /// Counts skipped or failed downloads in a row. Once it exceeds 9, DownloadTr sets FullList,
    /// and a successful save resets it to 0.
    /// </summary>
    public int numbertry = 0;

    public bool oInit = false;

    public bool Yesc = false;

    public bool FullList = false;

    /// <summary>
    /// Extension used both to filter stored files and to build download names, so Plays must set it
    /// before GetAudio or DownloadTr read it.
    /// </summary>
    public string FormaT;

    public string[] mListT;

    public System.IO.DirectoryInfo info;

    public System.IO.FileInfo[] fileInfo;

    public int Xx = 0;

    public int Xx2 = 0;

    public string system;

    public virtual void Awake()
    {
        system = Application.platform.ToString();
    }

    public virtual System.Collections.IEnumerator FadeAudio(float timer, Fade fadeType)
    {
        float start = ((fadeType == Fade.In) ? (0f) : (1f));
        float end = ((fadeType == Fade.In) ? (1f) : (0f));
        i = 0f;
        // step is the share of the fade added per second of Time.deltaTime, so a timer of 5.4
        // gives a step of about 0.185.
        step = 1f / timer;

        while (i <= 1f)
        {
            i += step * Time.deltaTime;
            audio.volume = Mathf.Lerp(start, end, i);
            // Reaching silence stops the source and resets i, which ends a fade-out at once.
            if (audio.volume <= 0)
            {
                i = 0;
                audio.Stop();
                break;
            }

            yield return null;
            yield return null;
        }
    }

    public virtual System.Collections.IEnumerator testConnect()
    {
        print("test connection");
        WWW HtmlText = new WWW("http://music-host.example/");
        yield return HtmlText;
        if (HtmlText.isDone && HtmlText.bytesDownloaded > 0)
        {
            print("Yes connection");
            Yesc = true;
        }
        else
        {
            print("No connection");
            // On failure, numbertry is set above the limit of 9 that DownloadTr compares against,
            // and numbert is set to 1, the first entry of mList.
            numbertry = 90;
            numbert = 1;
            Yesc = false;
        }
    }

    public virtual System.Collections.IEnumerator Plays()
    {
        print(system);
        if (system != "Android")
        {
            FormaT = ".ogg";
        }
        else
        {
            FormaT = ".mp3";
        }

        print(FormaT);
        StartCoroutine(FadeAudio(5.4f, Fade.In));
        if (!oInit)
        {
            StartCoroutine(testConnect());
            oInit = true;
        }

        // StartCoroutine runs GetAudio up to its first yield, and with stored tracks that branch
        // never yields, so numbert is already chosen on the next line.
        StartCoroutine(GetAudio());
        print("=====play track keynumber is : " + numbert);
        if (numbert > 0)
        {
            if (mList.Length == 0)
            {
                numbertry++;
                yield break;
            }

            // numbert is one-based, so track 1 reads mList[0].
            string Trakus = mList[numbert - 1];
            string TheFile = ("file://" + Application.persistentDataPath + "/" + Trakus).ToString();
            WWW request2 = new WWW(TheFile);
            yield return request2;
            if (request2 != null)
            {
                audio.clip = request2.GetAudioClip(false, true);
                audio.Play();
                print("played track now: " + Trakus);
                // The wait is the clip length minus 4.4, times Time.timeScale, so a 180 second
                // clip at scale 1 waits 175.6 seconds before its 5.4 second fade-out.
                yield return new WaitForSeconds(Time.timeScale * (audio.clip.length - 4.4f));
                StartCoroutine(FadeAudio(5.4f, Fade.Out));
                // Each player starts the other by name under the same root, so playback alternates
                // between mus1 and mus2.
                if (gameObject.name == "mus1")
                {
                    StartCoroutine(((mus)transform.root.FindChild("mus2").GetComponent(typeof(mus))).Plays());
                }
                else
                {
                    StartCoroutine(((mus)transform.root.FindChild("mus1").GetComponent(typeof(mus))).Plays());
                }
            }
        }
        else
        {
            print("key number zero, retry download ");
            yield return null;
            StartCoroutine(GetAudio());
        }
    }

    public virtual System.Collections.IEnumerator DownloadTr(int X1)
    {
        if (FullList)
        {
            print("Was fullList, nothink download");
            yield break;
        }

        // Random.Range with int bounds gives 1 to 19, and this is the track number retried when X1
        // is skipped or fails.
        int numbero = UnityEngine.Random.Range(1, 20);
        print("keynumber for download " + X1);
        if (mList.Length > 0)
        {
            foreach (string track in mList)
            {
                // A track already on disk is not fetched again. Another random number is tried,
                // counting toward the limit.
                if (track == "mmix" + X1 + FormaT)
                {
                    print("track " + X1 + " exist, try dounload other");
                    numbertry++;
                    if (numbertry > 9)
                    {
                        FullList = true;
                        yield break;
                    }
                    StartCoroutine(DownloadTr(numbero));
                    yield break;
                }
            }
        }

        WWW request = new WWW("http://music-host.example/wp-content/tracks/mmix" + X1 + FormaT);
        yield return request;
        if (!String.IsNullOrEmpty(request.error))
        {
            numbertry++;
            print("dounload errooooor, retry other!!11 " + numbero + " and retrynumb " + numbertry);
            yield return new WaitForSeconds(0.5f);
            if (numbertry > 9)
            {
                print("no mus, play only downloaded");
                FullList = true;
                yield break;
            }

            StartCoroutine(DownloadTr(numbero));
        }
        else
        {
            // The saved name matches both the duplicate check above and GetAudio's extension
            // filter.
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/mmix" + X1 + FormaT, request.bytes);
            // mList still holds the list from before this save, so an empty list means this is the
            // first stored track and Plays is started for it.
            if (mList.Length == 0)
            {
                print("list was empty after download, try play track");
                StartCoroutine(Plays());
            }

            numbertry = 0;
        }
    }

    public virtual System.Collections.IEnumerator GetAudio()
    {
        mListT = new string[21];
        info = new System.IO.DirectoryInfo(Application.persistentDataPath);
        fileInfo = info.GetFiles();
        Xx = 0;
        Xx2 = 0;
        // Contains matches the extension anywhere in a file name. Xx counts the matches so that
        // mList can be sized exactly.
        foreach (System.IO.FileInfo file in fileInfo)
        {
            if (file.Name.Contains(FormaT))
            {
                mListT[Xx] = file.Name;
                Xx = Xx + 1;
            }
        }

        mList = new string[Xx];
        foreach (string name in mListT)
        {
            if (name != null && name.Contains(FormaT))
            {
                mList[Xx2] = name;
                Xx2 = Xx2 + 1;
            }
        }

        if (mList.Length > 0)
        {
            // Random.Range with int bounds excludes the maximum, so numbert runs from 1 to
            // Length and any stored track can be picked.
            numbert = UnityEngine.Random.Range(1, mList.Length + 1);
            print("track list getted and next track is " + numbert + " and list size: " + mList.Length);
        }
        else
        {
            // With nothing on disk, waits for the connection test, then either downloads or
            // disables this component and its AudioSource.
            yield return StartCoroutine(testConnect());
            if (Yesc)
            {
                yield return null;
                StartCoroutine(DownloadTr(UnityEngine.Random.Range(1, 20)));
            }
            else
            {
                numbert = 0;
                print("track list empty, end muss");
                Stops();
                enabled = false;
                ((AudioSource)gameObject.GetComponent(typeof(AudioSource))).enabled = false;
            }
        }

        // Each pass through here starts another download, so rebuilding the list also tries to
        // grow it, and DownloadTr returns at once once FullList is set.
        StartCoroutine(DownloadTr(UnityEngine.Random.Range(1, 20)));
    }

    /// <summary>
    /// Resets playback state and halts this component's coroutines, but leaves FullList, oInit and
    /// Yesc unchanged.
    /// </summary>
    public virtual void Stops()
    {
        audio.Stop();
        StopAllCoroutines();
        numbert = 0;
        numbertry = 0;
        i = 0;
        step = 0;
    }
}
