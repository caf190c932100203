using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public class VUController: MonoBehaviour

{

    public float decibelLevelMeter;



    // The array of audio data received from the VUMeter script of the whole game will be appended to this list.

    private static List<float[]> systemSamples;



    // The volume of the loudest the system produced.

    private static float highestLevel;

    // Audio components hand in their buffers on the audio threads, so the list is only read, added to or replaced under this lock.
    private static readonly object samplesLock = new object();



    void Start()

    {

        // Created here; AddAudioSourceData fails if called before this Start runs.
        systemSamples = new List<float[]>();

        highestLevel = 0;

        decibelLevelMeter = 0;

        StartCoroutine("LevelUpdater");

    }



    void Update()

    {

    }



    /*

	 * The audio data received from the VUMeters of the systems of the game will be combined into one array of values.

	 * The <audioData> argument will become this combined array.

	 * The level of each value in the array corresponds to the volume of sound being produced by the whole system.

	 */

    void OnAudioFilterRead(float[] audioData, int channels)

    {

        int length = 0;



        length = audioData.Length;



        lock(samplesLock)

        {

        foreach(float[] sample in systemSamples)

        {

            for(int i = 0; i < sample.Length; i++)

            {

                // Samples past this buffer's length are dropped.
                if(i < length)

                {

                    audioData[i] += sample[i];



                    if(audioData[i] > 1)

                    {

                        audioData[i] = 1;

                    }

                    if(audioData[i] < -1)

                    {

                        audioData[i] = -1;

                    }



                    if(Mathf.Abs(audioData[i]) > highestLevel)

                    {

                        highestLevel = Mathf.Abs(audioData[i]);

                    }

                }

            }

        }



        // A new list after each merge means every queued buffer is added once.
        systemSamples = new List<float[]>();

        }

    }



    public static void AddAudioSourceData(float[] dataFromSource)

    {

        float[] samples = new float[dataFromSource.Length];

        // Copied so later writes to the caller's buffer leave the queue unchanged.
        System.Array.Copy(dataFromSource, samples, dataFromSource.Length);

        lock(samplesLock)

        {

            systemSamples.Add(samples);

        }

    }



    private IEnumerator LevelUpdater()

    {

        float levelInDecibels = 0;

        while(true)

        {

            // 0.5 gives about -6 dB, 1 gives 0 dB, and silence (0) gives negative infinity.
            levelInDecibels = 20 * Mathf.Log(highestLevel, 10);

             decibelLevelMeter = levelInDecibels;

            // Reset so each reading covers only the last 0.2 seconds.
            highestLevel = 0;

            yield return new WaitForSeconds(0.2f);

        }

    }





}
