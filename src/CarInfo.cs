/*
 * Holds one racer's car model, skin index and display name, and picks random values for whichever
 * of model and skin the constructor is not given. `UnityEngine.Random.Range` with ints excludes
 * its upper bound, so a random model is cast from 0 to 5 and a random skin is 0 to 3.
 */
#pragma warning disable 0168

using System;
using UnityEngine;

[Serializable]
public class CarInfo
{
    public CarModel model;
    public int skin;
    public string name;
    
    public CarInfo()
    {
        model = (CarModel)UnityEngine.Random.Range(0, 6);
        skin = UnityEngine.Random.Range(0, 4);
    }
    
    public CarInfo(CarModel model)
    {
        this.model = model;
        skin = UnityEngine.Random.Range(0, 4);
    }
    
    public CarInfo(CarModel model, int skin)
    {
        this.model = model;
        // Out-of-range skins are pulled to the nearest valid one, e.g. 7 becomes 3 and -2 becomes
        // 0.
        this.skin = Mathf.Clamp(skin, 0, 3);
    }
    
    /// <summary>
    /// Draws one of five outcomes. 0 to 3 map to four named models and 4 keeps the Tsunami default,
    /// so each of the five models has a one-in-five chance.
    /// </summary>
    public static CarInfo GetRandomUpToMidTier()
    {
        var model = CarModel.Tsunami;
        var num = UnityEngine.Random.Range(0, 5);
        switch(num)
        {
            case 0: model = CarModel.Bullet; break;
            case 1: model = CarModel.Blaze; break;
            case 2: model = CarModel.Sunstorm; break;
            case 3: model = CarModel.Vice; break;
        }
        
        return new CarInfo(model);
    }
}
