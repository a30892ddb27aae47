/*
 * Plays background music in response to "bgm_status" events. The bgm clips are shuffled once in
 * Start, then played in order with a five-second gap between tracks. Level 0 starts from
 * bgmHomepageIndex and other levels from bgmGamePlayIndex, and both of these stay 0 here.
 */
using UnityEngine;
using System.Collections;

public class MusicManger : MonoBehaviour {
    public AudioClip[] bgm;
    private static int bgmHomepageIndex = 0;
    private static int bgmGamePlayIndex = 0;
    private int bgmIndex = 0;
    private AudioSource bgmSource;

    void OnEnable() {
        GameEventHelper.dispatcher.addEventListener("bgm_status", PlayBGM);
    }

    // Use this for initialization
    void Start () {
        bgmIndex = Application.loadedLevel == 0 ? bgmHomepageIndex : bgmGamePlayIndex;
        RandomArray(bgm);
        bgmSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDisable() {
        GameEventHelper.dispatcher.removeEventListener("bgm_status", PlayBGM);
    }

    private void PlayBGM(GameEvent gameEvent)
    {
        // When isMusic is false, every command, including Play, only stops any track that is
        // playing.
        if (!GlobalVariable.isMusic) 
        {
            if (bgmSource.isPlaying)
            {
                bgmSource.Stop();
            }
            return;
        }
        switch (gameEvent.eventParams.ToString())
        {
            case "Play":
                StartCoroutine(LoopPlay());
                break;
            case "Pause":
                bgmSource.Pause();
                break;
            case "Stop":
                bgmSource.Stop();
                break;
            case "Replay":
                bgmSource.Play();
                break;
        }
    }

    /// <summary>
    /// Shuffles the array in place by swapping each slot i with a random slot from anywhere in the
    /// array, so the bgm field itself is reordered.
    /// </summary>
    private void RandomArray(AudioClip[] arr) 
    {
        System.Random random = new System.Random();
        int tempSeed = 0;
        AudioClip tempAudio = null;
        for (int i = 0; i < arr.Length; i++)
        {
            // The upper bound of Next is exclusive, so tempSeed falls in the range 0 to Length-1.
            tempSeed = random.Next(0, arr.Length);
            if (tempSeed != i) 
            {
                tempAudio = arr[i];
                arr[i] = arr[tempSeed];
                arr[tempSeed] = tempAudio;
            }
        }
    }

    private IEnumerator LoopPlay() 
    {
        bgmSource.clip = bgm[bgmIndex];
        bgmSource.Play();
        // Waits for the clip's length plus five seconds before moving on; for example, a
        // 120-second clip is followed by the next one after 125 seconds.
        yield return new WaitForSeconds(bgm[bgmIndex].length + 5.0f);
        bgmIndex++;
        // After the last shuffled clip, playback wraps back to the first.
        if (bgmIndex >= bgm.Length) 
        {
            bgmIndex = 0;
        }
        // A fresh coroutine is chained here instead of looping inside this one.
        StartCoroutine(LoopPlay());
    }

}
