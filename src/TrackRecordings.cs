/*
 * Holds recorded laps as TextAssets per car model and returns the text of one picked at random,
 * avoiding recently used picks. GetRandomForCar selects the array for the model, and
 * GetRandomNotUsed chooses from it, remembering names in a short queue shared by all models on
 * this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrackRecordings : MonoBehaviour
{
    public TextAsset[] bullet;
    public TextAsset[] blaze;
    public TextAsset[] r18;
    public TextAsset[] sunstorm;
    public TextAsset[] tsunami;
    public TextAsset[] vice;

    /// <summary>
    /// Names of the last three recordings handed out, compared by asset name.
    /// </summary>
    Queue<string> lastUsedNames = new Queue<string>();

    public string GetRandomForCar(CarModel model) 
    {
        TextAsset[] selection = null;

        switch (model)
        {
            case CarModel.Blaze:
                selection = blaze;
                break;
                case CarModel.Bullet:
                selection = bullet;
                break;
                case CarModel.R18:
                selection = r18;
                break;
                case CarModel.Sunstorm:
                selection = sunstorm;
                break;
                case CarModel.Tsunami:
                selection = tsunami;
                break;
                case CarModel.Vice:
                selection = vice;
                break;
        }

        if (selection == null)
        {
            return string.Empty;
        }

        return GetRandomNotUsed(selection).text;
    }

    public TextAsset GetRandomNotUsed(TextAsset[] carRecords)
    {
        TextAsset retVal;
        // Redraws while the pick is among the recent names. If the array has no more entries than
        // the queue, a repeat is accepted so the loop can end: with 3 entries and 3 remembered
        // names, the first pick is returned.
        while (true)
        {
            retVal = carRecords.GetRandom();
            if (!lastUsedNames.Contains(retVal.name))
                break;

            if (carRecords.Length <= lastUsedNames.Count)
                break;
        }

        lastUsedNames.Enqueue(retVal.name);

        // The cap keeps only the latest three names.
        if (lastUsedNames.Count > 3)
        {
            lastUsedNames.Dequeue();
        }

        return retVal;
    }
}
