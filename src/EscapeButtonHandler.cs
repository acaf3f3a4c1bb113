/*
 * Routes the hardware back key to whatever registered most recently. EscapeButtonHandler.Init
 * creates one persistent EscapeButtonListener and subscribes to its EscapeEvent, which the
 * listener fires from Update on each Escape key-down. Handlers push themselves with Register and
 * leave with Deregister; the newest item receives the press, and with nothing registered the
 * application quits.
 */
using UnityEngine;
using System.Collections.Generic;

//Central processor for native 'back' button, should only exist one per game
public static class EscapeButtonHandler
{
    /// <summary>
    /// Used as a stack whose last element is the top; Register does not check for duplicates.
    /// </summary>
    public static List<IEscapeBackable> backStack = new List<IEscapeBackable>();

    public static void Init()
    {
        EscapeButtonListener.Create();
        EscapeButtonListener.EscapeEvent += EscapePressed;
    }


    static void EscapePressed()
    {
        if (backStack.Count > 0)
        {
            int top = backStack.Count - 1; 
            backStack[top].EscapeButtonAction();
        }
        else
        {
            Application.Quit();

        }
    }
    public static void Register(IEscapeBackable item)
    {
        backStack.Add(item);
    }
    public static void Deregister(IEscapeBackable item)
    {
        // List.Remove takes out only the first matching entry, so an item registered twice stays
        // in the list once.
        if (backStack.Contains(item))
            backStack.Remove(item);
    }
    public static void Reset()
    {
        backStack.Clear();
    }
}

//Lightweight service object that generates Unity-specific event for 'Back' button being pressed

public class EscapeButtonListener : MonoBehaviour
{
    public static bool created = false;

    public static event EventExtensions.EventDelegate EscapeEvent;

    public static void Create()
    {
        if (!created)
        {
            // On iPhone no listener is created and created stays false, so EscapeEvent never fires
            // on that platform.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                GameObject go = new GameObject("EscapeListener");
                go.transform.parent = PersistentAnchor.Get();
                go.AddComponent<EscapeButtonListener>();
                created = true;
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EventExtensions.EventExtensions.Fire(EscapeEvent);
        }
    }

}
