/*
 * Car selection screen that shows one car from `carDetails` at a time. `SelectCar` hides the
 * previous model, shows the new one, fills in its name and stat bars, restores its saved skin and
 * refreshes the unlock/select buttons. Skin choices are written into
 * `PlayerData.lastPlayerCarSkinNums` in memory and reach storage when Select or Back calls
 * `PlayerData.Save`. Select stores a new race setup in `Global.raceData` with the chosen car and
 * three opponents. While enabled, the pane listens for premium unlocks and the escape button, and
 * it unsubscribes from both when disabled.
 */
using UnityEngine;

public class CarSelectPane : Pane, IEscapeBackable
{
    public CarDetails[] carDetails;

    public TextMesh carNameDisplay;

    public CarStatsDisplay carStatsDisplay;

    public GameObject unlockButton;

    public GameObject selectButton;

    /// <summary>
    /// Index into both `carDetails` and `PlayerData.lastPlayerCarSkinNums`. `SelectCar` hides the
    /// model at this index before switching, so it must always hold a valid car number.
    /// </summary>
    private int currentCarNum;

    private int currentSkinNum;

    public Renderer[] skinButtonRenderers;

    /// <summary>
    /// The skin button currently drawn as selected. `SetSkin` switches it back to the unselected
    /// material before highlighting the next one.
    /// </summary>
    public Renderer currentSkinButtonRenderer;

	public Material skinButtonSelectedMat;

	public Material skinButtonUnselectedMat;
    
    public void Init()
    {
        
    }

    void OnEnable()
    {
        // If premium is bought while this pane is open, `RefreshLock` runs again and the button
        // state updates without reselecting the car.
        PlayerData.PremiumUnlockedEvent += RefreshLock;
        EscapeButtonHandler.Register(this);
    }

    void OnDisable()
    {
        PlayerData.PremiumUnlockedEvent -= RefreshLock;
        EscapeButtonHandler.Deregister(this);
    }

    public override void Toggle(bool enable)
    {
        base.Toggle(enable);

        if (enable)
        {
            // Each time the pane opens it shows the car that was last raced with.
            SelectCar(PlayerData.lastPlayedCarNum);
        }
    }

    private void SelectCar(int carNum)
    {
        // Hides the model at the old index first. On the first call that index is 0, so car 0 is
        // hidden and shown again if it is also the target.
        carDetails[currentCarNum].model.SetActive(false);
        var currentCar = carDetails[carNum];
        currentCar.model.SetActive(true);
        carNameDisplay.text = currentCar.carName;
        carStatsDisplay.SetStats(currentCar.speedStat, currentCar.accelStat, currentCar.handlingStat);

        currentCarNum = carNum;

        // Each car keeps its own saved skin index, so switching cars restores that car's skin.
        SetSkin(PlayerData.lastPlayerCarSkinNums[carNum]);
        
        RefreshLock();
    }

    private void RefreshLock()
    {
        if (PlayerData.IsCarUnlocked(currentCarNum))
        {
            unlockButton.SetActive(false);
            selectButton.SetActive(true);
        }
        else
        {
            unlockButton.SetActive(true);
            selectButton.SetActive(false);
        }
    }

    /// <summary>
    /// `skinNum` indexes both the car's `skins` array and `skinButtonRenderers`, so it must be
    /// valid for both. This method only changes what is shown; `ChangeSkinAction` also records the
    /// choice.
    /// </summary>
    public void SetSkin(int skinNum)
    {
        var currentCar = carDetails[currentCarNum];
        currentCar.mat.mainTexture = currentCar.skins[skinNum];

        // Unity's object truth test, which is false before any button has been highlighted.
        if (currentSkinButtonRenderer)
        {
            currentSkinButtonRenderer.material = skinButtonUnselectedMat;
        }

        currentSkinButtonRenderer = skinButtonRenderers[skinNum];
        currentSkinButtonRenderer.material = skinButtonSelectedMat;
    }

    public void ChangeSkinAction(int skinNum)
    {
        SetSkin(skinNum);
        // Only the in-memory array changes here. The value reaches storage when `SelectAction` or
        // `BackAction` calls `PlayerData.Save`.
        PlayerData.lastPlayerCarSkinNums[currentCarNum] = skinNum;
    }

    void CarLeftAction()
    {
        // Wraps around: going left from car 0 selects the last car.
        if (currentCarNum <= 0)
        {
            SelectCar(carDetails.Length - 1);
        }
        else
        {
            SelectCar(currentCarNum - 1);
        }
    }

    public void SetNextSkinAction()
    {
        var skinNum = PlayerData.lastPlayerCarSkinNums[currentCarNum];
        // Cycles through skins 0 to 3, e.g. 2 goes to 3 and 3 wraps to 0.
        if (skinNum == 3)
        {
            skinNum = 0;
        }
        else
        {
            skinNum++;
        }

        ChangeSkinAction(skinNum);
    }

    void CarRightAction()
    {
        // Wraps around: going right from the last car selects car 0.
        if (currentCarNum >= carDetails.Length - 1)
        {
            SelectCar(0);
        }
        else
        {
            SelectCar(currentCarNum + 1);
        }
    }

    void SelectAction()
    {
        // The model type comes from the car object's `Car` component, and the skin from this car's
        // saved index. The race gets three opponents.
        Global.raceData = new RaceData(new CarInfo(carDetails[currentCarNum].GetComponent<Car>().type, PlayerData.lastPlayerCarSkinNums[currentCarNum]), 3);
        PlayerData.lastPlayedCarNum = currentCarNum;
        PlayerData.Save();

        MenuController.instance.ContinueFromCarSelect();
    }

    void UnlockAction()
    {
        MenuController.instance.ShowStore();
    }

    void BackAction()
    {
        MenuController.instance.BackFromCarSelect();
        // Saving on Back keeps skin changes made on this screen.
        PlayerData.Save();
    }

    public void EscapeButtonAction()
    {
        BackAction();
    }
}
