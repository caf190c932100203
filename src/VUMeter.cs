using UnityEngine;



public class VUMeter: MonoBehaviour

{

    public float currentLevel;



    void Start()

    {

    }



    void Update()

    {

    }



    /*

	 * Whenever audio data is produced in the game, Unity automatically calls this method with that data as the <audioData> argument.

	 * The level of each value in the array corresponds to the volume of sound being produced by that component.

	 */

    void OnAudioFilterRead(float[] audioData, int channels)

    {

        // The controller keeps a copy, so this component's audio output is left unchanged.
        VUController.AddAudioSourceData(audioData);

    }

}
