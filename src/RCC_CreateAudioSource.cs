/*
 * Builds a child GameObject holding a configured AudioSource under the given object, grouped below
 * an "All Audio Sources" child, and can add a high-pass filter to such a source.
 */
using UnityEngine;


//<summary>
//Creates new temporary audio sources to play oneshot sounds in runtime or keep sounds independent as RCC Player changes vehicle ingame.
//</summary>
public class RCC_CreateAudioSource : MonoBehaviour {

    //Creating the Audio Source
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished) {

        GameObject audioSourceContainer = new GameObject(audioName);
        audioSourceContainer.AddComponent<AudioSource>();
        AudioSource asrc = audioSourceContainer.GetComponent<AudioSource>();

        // Copying the pose before parenting places the container exactly at the owner's position
        // and rotation.
        asrc.transform.position = go.transform.position;
        asrc.transform.rotation = go.transform.rotation;
        asrc.transform.parent = go.transform;
        asrc.minDistance = minDistance;
        asrc.maxDistance = maxDistance;
        asrc.volume = volume;
        asrc.clip = audioClip;
        asrc.loop = loop;
        asrc.dopplerLevel = 0f;

        // Both distances at zero make a fully 2D, non-positional sound; any other pair makes it
        // fully 3D.
        if (minDistance == 0 && maxDistance == 0)
            asrc.spatialBlend = 0f;
        else
            asrc.spatialBlend = 1f;

        if (playNow) {
            asrc.playOnAwake = true;
            asrc.Play();
        } else {
            asrc.playOnAwake = false;
        }

        if (destroyAfterFinished) {

            // With a clip, the container lives for one clip length, e.g. 2.5 seconds; without one
            // it is removed right away.
            if (audioClip)
                Object.Destroy(audioSourceContainer, audioClip.length);
            else
                Object.Destroy(audioSourceContainer);

        }

        // Only direct children are searched; the group is made on first use and reused later, and
        // both branches keep the owner's position.
        if (go.transform.FindChild("All Audio Sources")) {
            audioSourceContainer.transform.SetParent(go.transform.FindChild("All Audio Sources"));
        } else {
            GameObject aac = new GameObject("All Audio Sources");
            aac.transform.SetParent(go.transform, false);
            audioSourceContainer.transform.SetParent(aac.transform, false);
        }

        return asrc;

    }

    public static void NewHighPassFilter(AudioSource source, float freq, int level) {

        AudioHighPassFilter highFilter = source.gameObject.AddComponent<AudioHighPassFilter>();
        highFilter.cutoffFrequency = freq;
        // The integer level is used as the resonance Q.
        highFilter.highpassResonanceQ = level;

    }

}
